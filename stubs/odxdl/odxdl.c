/*
 * Stand-in for the engine's native library odxdl.dll (loaded by Mono as libodxdl.so), which
 * can't be had here. It holds only the entry points the project reaches: path translate,
 * status blocks in the OA layout, the Nth item of a SQL select list, base64, and the licence
 * entry points, which always refuse: this stand-in grants, validates and generates no licence.
 */
#include <ctype.h>
#include <stdarg.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* The OA status block (010 OdxOA.Status): 4264 bytes. */
typedef struct {
    int error, warn, info, count, bufflen, instance, cursor, transaction, cpu, elapsed;
    int data[32];
    char buffer[256], native_error[256], location[256], context[256];
    char msgs[8][256];
    char reserved[1024];
} oastatus;

enum { ERR_ARGUMENT = 1, ERR_TOO_SMALL = 2, ERR_NOT_FOUND = 3, ERR_INVALID = 4,
       ERR_LICENSE_REQUEST = 10241, ERR_LICENSE_VALIDATION = 10247, ERR_LICENSE_TRANSFER = 10257 };

static int fail(oastatus *st, int error, const char *fmt, ...)
{
    if (st) {
        va_list ap;
        st->error = error;
        va_start(ap, fmt);
        vsnprintf(st->buffer, sizeof st->buffer, fmt, ap);
        va_end(ap);
        snprintf(st->location, sizeof st->location, "odxdl stand-in");
    }
    return error;
}

static void clear(oastatus *st) { if (st) memset(st, 0, sizeof *st); }

void *dl_status_new(void) { return calloc(1, sizeof(oastatus)); }
void dl_status_delete(void *st) { free(st); }
void dl_status_copy_to_oastatus(oastatus *target, const oastatus *src) { memcpy(target, src, sizeof *target); }
void dl_status_copy_from_oastatus(oastatus *target, const oastatus *src) { memcpy(target, src, sizeof *target); }

/* Rewrites a file spec in place as a path usable here: blanks and line ends trimmed,
   %VAR%, ${VAR} and $VAR expanded from the environment, backslashes turned into slashes. */
int dl_translate(char *buf, int size, oastatus *st)
{
    clear(st);
    if (!buf || size <= 0) return fail(st, ERR_ARGUMENT, "no file spec");
    char out[4096], name[256];
    const char *p = buf, *end = buf + strlen(buf);
    size_t n = 0;
    while (isspace((unsigned char)*p)) p++;
    while (end > p && isspace((unsigned char)end[-1])) end--;
    while (p < end) {
        const char *v = NULL;
        size_t len = 0;
        if (*p == '%' && memchr(p + 1, '%', end - p - 1)) {
            len = (const char *)memchr(p + 1, '%', end - p - 1) - p - 1; v = p + 1; p += len + 2;
        } else if (p[0] == '$' && p[1] == '{' && memchr(p, '}', end - p)) {
            len = (const char *)memchr(p, '}', end - p) - p - 2; v = p + 2; p += len + 3;
        } else if (*p == '$' && (isalpha((unsigned char)p[1]) || p[1] == '_')) {
            for (v = ++p; p < end && (isalnum((unsigned char)*p) || *p == '_'); p++) len++;
        }
        if (v) {
            if (len >= sizeof name) return fail(st, ERR_ARGUMENT, "variable name too long");
            memcpy(name, v, len); name[len] = 0;
            const char *value = getenv(name);
            if (!value) return fail(st, ERR_NOT_FOUND, "environment variable %s is not defined", name);
            for (; *value && n < sizeof out; value++) out[n++] = *value == '\\' ? '/' : *value;
        } else if (n < sizeof out) {
            out[n++] = *p == '\\' ? '/' : *p;
            p++;
        } else p++;
    }
    if (n >= (size_t)size || n >= sizeof out) {
        if (st) st->info = (int)n;
        return fail(st, ERR_TOO_SMALL, "translated file spec longer than %d", size - 1);
    }
    memcpy(buf, out, n);
    buf[n] = 0;
    return 0;
}

static int word_at(const char *p, const char *word)
{
    size_t n = strlen(word);
    return strncasecmp(p, word, n) == 0 && !isalnum((unsigned char)p[n]) && p[n] != '_';
}

static const char *skip_blanks(const char *p) { while (isspace((unsigned char)*p)) p++; return p; }

/* Copies into buf the text of select-list item n (from 0) of sql, without an "AS alias".
   A buffer too small returns non-zero with the length needed in status.info. */
int dl_node_select_item(const char *sql, const char *options, oastatus *st, int n, int size, char *buf)
{
    clear(st);
    const char *p = skip_blanks(sql ? sql : "");
    if (!word_at(p, "select")) return fail(st, ERR_INVALID, "not a SELECT statement");
    p = skip_blanks(p + 6);
    for (;;) {
        if (word_at(p, "distinct") || word_at(p, "all")) p = skip_blanks(p + (tolower(*p) == 'd' ? 8 : 3));
        else if (word_at(p, "top") || word_at(p, "skip")) {
            p = skip_blanks(p + (tolower(*p) == 't' ? 3 : 4));
            while (isdigit((unsigned char)*p)) p++;
            p = skip_blanks(p);
        } else break;
    }
    for (int item = 0; *p; item++) {
        const char *start = p, *alias = NULL;
        int depth = 0;
        char quote = 0;
        for (; *p; p++) {
            if (quote) { if (*p == quote) quote = 0; continue; }
            if (*p == '\'' || *p == '"') quote = *p;
            else if (*p == '(' || *p == '[') depth++;
            else if (*p == ')' || *p == ']') depth--;
            else if (depth == 0 && (*p == ',' || (isspace((unsigned char)p[-1]) && word_at(p, "from")))) break;
            else if (depth == 0 && isspace((unsigned char)p[-1]) && word_at(p, "as")) alias = p;
        }
        if (item == n) {
            const char *end = alias ? alias : p;
            while (end > start && isspace((unsigned char)end[-1])) end--;
            int len = (int)(end - start);
            if (len == 0) break;
            if (len + 1 > size) {
                if (st) st->info = len;
                return fail(st, ERR_TOO_SMALL, "select item %d needs a buffer of %d", n, len + 1);
            }
            memcpy(buf, start, len);
            buf[len] = 0;
            return 0;
        }
        if (*p != ',') break;
        p = skip_blanks(p + 1);
    }
    return fail(st, ERR_NOT_FOUND, "select item %d not found", n);
}

static const char b64[] = "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789+/";

int dl_base64_encode(const unsigned char *in, int n, oastatus *st, int max, char *out, int *outSize)
{
    clear(st);
    int need = 4 * ((n + 2) / 3), k = 0;
    *outSize = 0;
    if (need + 1 > max) {
        if (st) st->info = need;
        return fail(st, ERR_TOO_SMALL, "base64 output needs %d characters", need + 1);
    }
    for (int i = 0; i < n; i += 3) {
        unsigned v = in[i] << 16 | (i + 1 < n ? in[i + 1] << 8 : 0) | (i + 2 < n ? in[i + 2] : 0);
        out[k++] = b64[v >> 18 & 63];
        out[k++] = b64[v >> 12 & 63];
        out[k++] = i + 1 < n ? b64[v >> 6 & 63] : '=';
        out[k++] = i + 2 < n ? b64[v & 63] : '=';
    }
    out[k] = 0;
    *outSize = k;
    return 0;
}

int dl_base64_decode(const char *in, int n, oastatus *st, int max, unsigned char *out, int *outSize)
{
    clear(st);
    unsigned v = 0;
    int bits = 0, k = 0, pad = 0;
    *outSize = 0;
    for (int i = 0; i < n && in[i]; i++) {
        const char *c = strchr(b64, in[i]);
        if (isspace((unsigned char)in[i])) continue;
        if (in[i] == '=') { pad++; continue; }
        if (!c || pad) return fail(st, ERR_INVALID, "invalid base64 character at %d", i);
        v = v << 6 | (unsigned)(c - b64);
        if ((bits += 6) >= 8) {
            if (k >= max) return fail(st, ERR_TOO_SMALL, "base64 output larger than %d bytes", max);
            bits -= 8;
            out[k++] = (unsigned char)(v >> bits);
        }
    }
    *outSize = k;
    return 0;
}

/* Licence entry points: there is no licence server here, so every call is refused. */
static int refuse(oastatus *st, int error)
{
    clear(st);
    return fail(st, error, "licensing is not available");
}

int dl_license_web_request(const void *in, int n, oastatus *st, void *request, int *requestId)
{ *requestId = 0; return refuse(st, ERR_LICENSE_REQUEST); }

int dl_license_web_validate(const void *in, int n, oastatus *st, int max, void *out, int *outSize)
{ *outSize = 0; return refuse(st, ERR_LICENSE_VALIDATION); }

int dl_license_web_transfer(const void *in, int n, oastatus *st, void *transfer, int *licenseId)
{ *licenseId = 0; return refuse(st, ERR_LICENSE_TRANSFER); }

int dl_license_request_delete(int requestId, oastatus *st) { return refuse(st, ERR_LICENSE_REQUEST); }

int dl_license_transfer_delete(int licenseId, oastatus *st) { return refuse(st, ERR_LICENSE_TRANSFER); }

int dl_license_generate(const char *in, char *licenseCode, oastatus *st)
{ if (licenseCode) *licenseCode = 0; return refuse(st, ERR_LICENSE_VALIDATION); }
