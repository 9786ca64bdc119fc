/*
 * Stand-in for the engine's native library odxoa.dll (loaded by Mono as libodxoa.so), which
 * can't be had here. It holds only the entry points the project reaches: the message text of
 * a status block (oaerror) and the version records of a program's banner (CLoaversion and its
 * array helpers). The product fields name this stand-in, the OS fields come from uname, and
 * the licensee is always "Unavailable": no licence is held here.
 */
#include <pwd.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/utsname.h>
#include <unistd.h>

/* The OA status block (010 OdxOA.Status): 4264 bytes. */
typedef struct {
    int error, warn, info, count, bufflen, instance, cursor, transaction, cpu, elapsed;
    int data[32];
    char buffer[256], native_error[256], location[256], context[256];
    char msgs[8][256];
    char reserved[1024];
} oastatus;

/* One version record (010 OdxOA.Version): 340 bytes. */
typedef struct {
    char tag[16];
    char product[64];
    int version_no;
    char version[256];
} oaversion;

#define PRODUCT "Welnetix stand-in"
#define VERSION "5.4.5.1"
#define VERSION_NO 5451

/* Writes "error N: <buffer> (<native_error>)" into buf, at most MAXLEN=n characters. */
char *oaerror(const oastatus *st, const char *options, char *buf)
{
    const char *m = options ? strstr(options, "MAXLEN=") : NULL;
    int max = m ? atoi(m + 7) : 255;
    if (st->error == 0)
        snprintf(buf, max + 1, "no error");
    else if (st->native_error[0])
        snprintf(buf, max + 1, "error %d: %s (%s)", st->error, st->buffer, st->native_error);
    else
        snprintf(buf, max + 1, "error %d: %s", st->error, st->buffer);
    return buf;
}

oaversion *new_oaVersion(oaversion *versions, int count)
{
    versions = realloc(versions, count * sizeof *versions);
    if (versions) memset(versions, 0, count * sizeof *versions);
    return versions;
}

void destroy_oaVersion(oaversion *versions) { free(versions); }

int oaVersion_SizeOf(void) { return sizeof(oaversion); }

/* Fills one record per field named in options (WELNETIX, OS, NODENAME, LOGIN, LICENSEE), in
   their order, up to count records; *version gets the product's version text. */
int CLoaversion(int nameStyle, const char *options, oastatus *st, char **version, int count, oaversion *versions)
{
    struct utsname u;
    struct passwd *pw = getpwuid(geteuid());
    char fields[1024];
    int i = 0;
    memset(st, 0, sizeof *st);
    uname(&u);
    snprintf(fields, sizeof fields, "%s", options ? options : "");
    for (char *f = strtok(fields, " ,"); f && i < count; f = strtok(NULL, " ,"), i++) {
        oaversion *v = &versions[i];
        memset(v, 0, sizeof *v);
        snprintf(v->tag, sizeof v->tag, "%s", f);
        snprintf(v->product, sizeof v->product, PRODUCT);
        v->version_no = VERSION_NO;
        if (!strcasecmp(f, "WELNETIX"))
            snprintf(v->version, sizeof v->version, "%s %s", PRODUCT, VERSION);
        else if (!strcasecmp(f, "OS"))
            snprintf(v->version, sizeof v->version, "%s %s", u.sysname, u.release);
        else if (!strcasecmp(f, "NODENAME"))
            snprintf(v->version, sizeof v->version, "%s", u.nodename);
        else if (!strcasecmp(f, "LOGIN"))
            snprintf(v->version, sizeof v->version, "%s", pw ? pw->pw_name : "");
        else if (!strcasecmp(f, "LICENSEE"))
            snprintf(v->version, sizeof v->version, "Unavailable");
        else {
            st->error = 1;
            snprintf(st->buffer, sizeof st->buffer, "unknown version field %s", f);
            return st->error;
        }
    }
    if (version) *version = strdup(PRODUCT " " VERSION);
    return 0;
}
