/*
 * Stand-in for the Welnetix engine's ODBC driver (the engine itself can't be had; see README "Stand-ins").
 * A unixODBC driver registered as "Welnetix" (the driver manager finds it as "WELNETIX" too). The connection
 * string names an environment file: ENV=[host:port]<file>&<options>, FILESPEC=<file>, or DSN=/FILEDSN= whose
 * FILESPEC= names it. With [host:port] the server stand-in must be listening there (TCP; only this machine is
 * served). The environment's first database node <physical> names its data: DSN=<name> whose Database= (odbc.ini)
 * is a SQLite file, or a SQLite file path
 * (relative to the environment file). Ordinary SQL runs on that data with SQLite; the engine's own statements
 * ($VERSIONS, $environment_xml, SET, RECONNECT, top/skip, EXPORT, system tables ...) are answered from the
 * environment file, the data and this driver's state; $ + create statements write an environment file. It grants
 * no licence: $VERSIONS reports LIC_TYPE "none".
 */
#define _GNU_SOURCE
#include <sql.h>
#include <sqlext.h>
#include <odbcinst.h>
#include <sqlite3.h>
#include <stdio.h>
#include <stdarg.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>
#include <time.h>
#include <unistd.h>
#include <fcntl.h>
#include <errno.h>
#include <poll.h>
#include <pthread.h>
#include <setjmp.h>
#include <sys/stat.h>
#include <sys/socket.h>
#include <sys/time.h>
#include <netinet/in.h>
#include <arpa/inet.h>

#define DEFAULT_PORT 7555
#define E_SQL 10000          /* U2710: statement failed */
#define E_FILE 10117         /* U2785: file not found */
#define E_TIMEOUT 10165      /* U27B5: timeout occurred */
#define E_CONNECT 17808      /* U4590: connection failed */
#define E_DROPPED 17816      /* U4598: connection to the server lost */
#define MAXSTMTNO 64

typedef struct { char state[6]; int native; char msg[1024]; int set; } Diag;
typedef struct { char *p; int len; } Cell;                 /* p == NULL: SQL NULL */
typedef struct { SQLSMALLINT ctype; SQLPOINTER ptr; SQLLEN len; SQLLEN *ind; } Bind;

typedef struct { Diag d; int odbcver; } Env;

typedef struct Dbc {
    Diag d; sqlite3 *db; int sock, id, envid;
    char envfile[1024], datafile[1024], host[256], lastsql[4096];
    int port; long lastrows; double lastelapsed;
    char *stmtsql[MAXSTMTNO];                               /* translated SQL per $STMT_NUMBER */
    char settings[1024];
    volatile int cancelled;                                 /* SQLCancel during the running statement */
} Dbc;

typedef struct {
    Diag d; Dbc *dbc; int ncols, nrows, row;
    char **names; SQLSMALLINT *types; int *sizes; Cell *cells;
    SQLLEN rowcount; int gdcol, gdoff;
    Bind *params; int nparams;
} Stmt;

/* Driver state shared by the connections of this process: what the $CURRENT_*, $PAST_* and $ENVIRONMENTS
 * system tables show. */
typedef struct { int id, envid, open, port; char host[256], state[16], sql[1024], type[16];
                 time_t start, last; long retrieved; double elapsed, stmtstart; } ConnInfo;
typedef struct { int id, connid; char type[64], state[16]; time_t start; double elapsed; } TaskInfo;
typedef struct { int taskid; char object[256], state[16]; time_t start; long rows, keywords; double elapsed; } DetailInfo;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static ConnInfo conns[512]; static int nconns;
static char envs[256][1024]; static int nenvs;
static TaskInfo tasks[256]; static int ntasks;
static DetailInfo details[2048]; static int ndetails;

/* ---------------------------------------------------------------- helpers */

static void diag(Diag *d, int native, const char *fmt, ...)
    __attribute__((format(printf, 3, 4)));
static void diag(Diag *d, int native, const char *fmt, ...)
{
    va_list ap; char text[900];
    va_start(ap, fmt); vsnprintf(text, sizeof text, fmt, ap); va_end(ap);
    d->set = 1; d->native = native;
    snprintf(d->state, sizeof d->state, "U%04X", native);
    snprintf(d->msg, sizeof d->msg, "[Welnetix][ODBC] %s", text);
}

static double now(void) { struct timeval tv; gettimeofday(&tv, NULL); return tv.tv_sec + tv.tv_usec / 1e6; }

static ConnInfo *conninfo(int id) { for (int i = 0; i < nconns; i++) if (conns[i].id == id) return &conns[i]; return NULL; }

static void copystr(SQLCHAR *out, SQLSMALLINT max, SQLSMALLINT *outlen, const char *s)
{
    int n = (int)strlen(s);
    if (outlen) *outlen = (SQLSMALLINT)n;
    if (out && max > 0) { int c = n < max - 1 ? n : max - 1; memcpy(out, s, c); out[c] = 0; }
}

static char *instr(const char *s, SQLINTEGER len)
{
    if (!s) return strdup("");
    if (len == SQL_NTS) len = (SQLINTEGER)strlen(s);
    char *r = malloc(len + 1); memcpy(r, s, len); r[len] = 0; return r;
}

static int startsi(const char *s, const char *w) { return strncasecmp(s, w, strlen(w)) == 0; }

static char *trim(char *s)
{
    while (isspace((unsigned char)*s)) s++;
    char *e = s + strlen(s);
    while (e > s && (isspace((unsigned char)e[-1]) || e[-1] == ';')) *--e = 0;
    return s;
}

/* Simple growable string. */
typedef struct { char *p; size_t n, cap; } Str;
static void sadd(Str *s, const char *t, size_t n)
{
    if (s->n + n + 1 > s->cap) { s->cap = (s->n + n + 1) * 2; s->p = realloc(s->p, s->cap); }
    memcpy(s->p + s->n, t, n); s->n += n; s->p[s->n] = 0;
}
static void sputs(Str *s, const char *t) { sadd(s, t, strlen(t)); }
static void sfmt(Str *s, const char *fmt, ...)
{
    va_list ap; char *t;
    va_start(ap, fmt);
    if (vasprintf(&t, fmt, ap) >= 0) { sputs(s, t); free(t); }
    va_end(ap);
}
static int readfile(const char *path, Str *o)
{
    FILE *f = fopen(path, "r"); char b[4096]; size_t k;
    while (f && (k = fread(b, 1, sizeof b, f)) > 0) sadd(o, b, k);
    if (f) fclose(f);
    return f ? 0 : -1;
}

/* Runs SQL on the connection's database, ignoring rows. */
static int run(Dbc *c, const char *sql) { return sqlite3_exec(c->db, sql, NULL, NULL, NULL); }

/* Inserts one row of text values (NULL pointer = SQL NULL) into a table. */
static void insertrow(Dbc *c, const char *table, int n, const char **v)
{
    Str q = {0}; char buf[128];
    snprintf(buf, sizeof buf, "insert into \"%s\" values(", table); sputs(&q, buf);
    for (int i = 0; i < n; i++) sputs(&q, i ? ",?" : "?");
    sputs(&q, ")");
    sqlite3_stmt *st;
    if (sqlite3_prepare_v2(c->db, q.p, -1, &st, NULL) == SQLITE_OK) {
        for (int i = 0; i < n; i++) if (v[i]) sqlite3_bind_text(st, i + 1, v[i], -1, SQLITE_TRANSIENT);
        sqlite3_step(st); sqlite3_finalize(st);
    }
    free(q.p);
}

static void fmttime(char *buf, time_t t) { struct tm tm; localtime_r(&t, &tm); strftime(buf, 32, "%Y-%m-%d %H:%M:%S", &tm); }

/* ---------------------------------------------------------------- system tables */

#define CONNCOLS "\"$CONNECTIONID\" integer,\"$CLIENT_CONNECTIONID\" integer,\"$ENVIRONMENTID\" integer,\"$TYPE\" varchar," \
    "\"$ROLE\" varchar,\"$PID\" integer,\"$CLIENT_PID\" integer,\"$CLIENT_HOST\" varchar,\"$HOST\" varchar,\"$PORT\" integer," \
    "\"$NODE\" varchar,\"$STATE\" varchar,\"$START_TIME\" timestamp,\"$LAST_ACTIVITY\" timestamp"
#define TASKCOLS "\"$TASKID\" integer,\"$CONNECTIONID\" integer,\"$TASK_TYPE\" varchar,\"$SQL_STATEMENT\" varchar," \
    "\"$RETRIEVED\" integer,\"$ELAPSED\" double,\"$CPU\" double,\"$STATE\" varchar,\"$ERROR\" integer," \
    "\"$START_TIME\" timestamp,\"$LAST_ACTIVITY\" timestamp"
#define DETAILCOLS "\"$TASKID\" integer,\"$OBJECT\" varchar,\"$STATE\" varchar,\"$START_TIME\" timestamp," \
    "\"$ROWS_PROCESSED\" integer,\"$KEYWORDS_PROCESSED\" integer,\"$ELAPSED\" double"
static const char *systables =
    "create temp table \"$ENVIRONMENT_XML\"(\"$LINE\" varchar);"
    "create temp table \"$WELNETIX\"(\"$DUMMY\" integer);"
    "insert into \"$WELNETIX\" values(1);"
    "create temp table \"$VERSIONS\"(\"$TAG\" varchar,\"$PRODUCT\" varchar,\"$VERSION\" integer,\"$INFO\" varchar);"
    "create temp table \"$USAGES\"(\"$LIST\" varchar,\"$USAGE\" varchar);"
    "create temp table \"$EXPLAIN_PLAN_SUMMARY\"(\"$COUNT_IS_RELIABLE\" integer,\"$EXPECTED_COUNT\" integer);"
    "create temp table \"$ENVIRONMENTS\"(\"$ENVIRONMENTID\" integer,\"$FILENAME\" varchar);"
    "create temp table \"$CURRENT_CONNECTIONS\"(" CONNCOLS ");"
    "create temp table \"$PAST_CONNECTIONS\"(" CONNCOLS ");"
    "create temp table \"$CURRENT_STATEMENTS\"(\"$STATEMENTID\" integer,\"$CONNECTIONID\" integer,"
    "\"$SQL_STATEMENT\" varchar,\"$RETRIEVED\" integer,\"$ELAPSED\" double,\"$CPU\" double,\"$STATE\" varchar,"
    "\"$STATEMENT_TYPE\" varchar,\"$ERROR\" integer,\"$START_TIME\" timestamp,\"$LAST_ACTIVITY\" timestamp);"
    "create temp table \"$CURRENT_TASKS\"(" TASKCOLS ");"
    "create temp table \"$PAST_TASKS\"(" TASKCOLS ");"
    "create temp table \"$CURRENT_TASK_DETAILS\"(" DETAILCOLS ");"
    "create temp table \"$PAST_TASK_DETAILS\"(" DETAILCOLS ");";

/* Refills the state tables from this process's connections, environments and tasks. */
static void refresh(Dbc *c)
{
    char pid[16], cid[16], eid[16], port[16], st[32], la[32], rows[32], el[32], tid[16], kw[32];
    snprintf(pid, sizeof pid, "%d", (int)getpid());
    run(c, "delete from \"$ENVIRONMENTS\";delete from \"$CURRENT_CONNECTIONS\";delete from \"$PAST_CONNECTIONS\";"
           "delete from \"$CURRENT_STATEMENTS\";delete from \"$CURRENT_TASKS\";delete from \"$PAST_TASKS\";"
           "delete from \"$CURRENT_TASK_DETAILS\";delete from \"$PAST_TASK_DETAILS\";");
    pthread_mutex_lock(&lock);
    for (int i = 0; i < nenvs; i++) {
        char q[1100]; snprintf(eid, sizeof eid, "%d", i + 1); snprintf(q, sizeof q, "\"%s\"", envs[i]);
        const char *v[] = { eid, q }; insertrow(c, "$ENVIRONMENTS", 2, v);
    }
    for (int i = 0; i < nconns; i++) {
        ConnInfo *k = &conns[i];
        snprintf(cid, sizeof cid, "%d", k->id); snprintf(eid, sizeof eid, "%d", k->envid);
        snprintf(port, sizeof port, "%d", k->port); fmttime(st, k->start); fmttime(la, k->last);
        const char *v[] = { cid, "0", eid, k->type, "", pid, pid, k->host, k->host, port, "", k->state, st, la };
        insertrow(c, k->open ? "$CURRENT_CONNECTIONS" : "$PAST_CONNECTIONS", 14, v);
        if (k->open && k->sql[0]) {
            snprintf(rows, sizeof rows, "%ld", k->retrieved);
            snprintf(el, sizeof el, "%.3f", k->stmtstart ? now() - k->stmtstart : k->elapsed);
            const char *s[] = { cid, cid, k->sql, rows, el, el, k->stmtstart ? "Executing" : "Completed",
                                "SELECT", "0", st, la };
            insertrow(c, "$CURRENT_STATEMENTS", 11, s);
        }
    }
    for (int i = 0; i < ntasks; i++) {
        TaskInfo *t = &tasks[i];
        ConnInfo *k = conninfo(t->connid);
        snprintf(tid, sizeof tid, "%d", t->id); snprintf(cid, sizeof cid, "%d", t->connid);
        snprintf(el, sizeof el, "%.3f", t->elapsed); fmttime(st, t->start);
        int past = !k || !k->open || strcmp(t->state, "Completed") == 0;
        const char *v[] = { tid, cid, t->type, t->type, "0", el, el, t->state, "0", st, st };
        insertrow(c, past ? "$PAST_TASKS" : "$CURRENT_TASKS", 11, v);
        for (int j = 0; j < ndetails; j++) {
            DetailInfo *d = &details[j];
            if (d->taskid != t->id) continue;
            snprintf(rows, sizeof rows, "%ld", d->rows); snprintf(kw, sizeof kw, "%ld", d->keywords);
            snprintf(el, sizeof el, "%.3f", d->elapsed); fmttime(st, d->start);
            const char *w[] = { tid, d->object, d->state, st, rows, kw, el };
            insertrow(c, past ? "$PAST_TASK_DETAILS" : "$CURRENT_TASK_DETAILS", 7, w);
        }
    }
    pthread_mutex_unlock(&lock);
}

/* $VERSIONS: the stand-in's own versions, the machine's cores, and no licence. */
static void fillversions(Dbc *c)
{
    char cores[16]; snprintf(cores, sizeof cores, "%ld", sysconf(_SC_NPROCESSORS_ONLN));
    const char *rows[][4] = {
        { "SERVER", "Welnetix server stand-in", "1", "stubs/welnetix-server" },
        { "DRIVER", "Welnetix ODBC driver stand-in", "1", "stubs/welnetix-odbc" },
        { "LIC_TYPE", "Licence", "0", "none" },
        { "LICENSEE", "Licence", "0", "none" },
        { "TOTAL_CORES", "Cores", cores, "" } };
    for (int i = 0; i < 5; i++) insertrow(c, "$VERSIONS", 4, rows[i]);
}

/* ---------------------------------------------------------------- environment */

static void slashes(char *s) { for (; *s; s++) if (*s == '\\') *s = '/'; }

/* %VAR% in a file spec expanded from the environment, as the engine's path translate (dl_translate) does. */
static void expandvars(char *s, int n)
{
    char out[1024], name[256]; int o = 0;
    for (const char *p = s, *e, *v; *p && o < (int)sizeof out - 1; ) {
        if (*p == '%' && (e = strchr(p + 1, '%')) && snprintf(name, sizeof name, "%.*s", (int)(e - p - 1), p + 1) > 0 && (v = getenv(name))) {
            o += snprintf(out + o, sizeof out - o, "%s", v); p = e + 1;
        } else out[o++] = *p++;
    }
    out[o < (int)sizeof out ? o : (int)sizeof out - 1] = 0; snprintf(s, n, "%s", out);
}

/* Value of KEY in a DSN's odbc.ini section, or in a FILEDSN file. */
static void dsnvalue(const char *dsn, int filedsn, const char *key, char *out, int n)
{
    out[0] = 0;
    if (!filedsn) { SQLGetPrivateProfileString(dsn, key, "", out, n, "odbc.ini"); return; }
    FILE *f = fopen(dsn, "r"); char line[1200];
    if (!f) return;
    while (fgets(line, sizeof line, f)) {
        char *t = trim(line);
        if (startsi(t, key) && t[strlen(key)] == '=') { snprintf(out, n, "%s", trim(t + strlen(key) + 1)); break; }
    }
    fclose(f);
}

/* Text of the first <tag> after the first "after" in xml. */
static int firsttext(const char *xml, const char *after, const char *tag, char *out, int n)
{
    const char *a = xml ? strstr(xml, after) : NULL, *t = a ? strstr(a, tag) : NULL;
    out[0] = 0;
    if (!t) return 0;
    t += strlen(tag);
    snprintf(out, n, "%.*s", (int)(strchr(t, '<') ? strchr(t, '<') - t : 0), t);
    for (char *e; (e = strstr(out, "&amp;")); ) memmove(e + 1, e + 5, strlen(e + 5) + 1);
    return 1;
}

/* A database node's physical: DSN=<name> (its Database= in odbc.ini), FILEDSN=<file>, or a SQLite file path. */
static int datapath(const char *val, const char *dir, char *data, int n)
{
    if (startsi(val, "DSN=")) dsnvalue(val + 4, 0, "Database", data, n);
    else if (startsi(val, "FILEDSN=")) dsnvalue(val + 8, 1, "Database", data, n);
    else if (val[0] == '/' || !dir) snprintf(data, n, "%s", val);
    else snprintf(data, n, "%s/%s", dir, val);
    slashes(data);
    return data[0] && access(data, R_OK) == 0 ? 0 : -1;
}

/* The number of an environment file among those this process has opened or created: 1, 2, ... */
static int envnumber(const char *file)
{
    int id = 0;
    pthread_mutex_lock(&lock);
    for (int i = 0; i < nenvs; i++) if (strcmp(envs[i], file) == 0) id = i + 1;
    if (!id && nenvs < 256) { snprintf(envs[nenvs], 1024, "%s", file); id = ++nenvs; }
    pthread_mutex_unlock(&lock);
    return id;
}

/* Opens the environment file: its lines, its id, and the SQLite data its first database node names. */
static int openenv(Dbc *c, const char *file)
{
    char path[1024], data[1024] = "";
    snprintf(path, sizeof path, "%s", file); slashes(path);
    run(c, "delete from \"$ENVIRONMENT_XML\"");
    c->envfile[0] = 0; c->envid = 0;
    if (strcasecmp(path, "welnetix") == 0) return 0;          /* the monitor: no environment file */
    FILE *f = fopen(path, "r");
    if (!f) { diag(&c->d, E_FILE, "Environment file \"%s\" not found", file); return -1; }
    char *real = realpath(path, NULL); snprintf(c->envfile, sizeof c->envfile, "%s", real); free(real);
    Str xml = {0}; char line[8192];
    run(c, "begin");
    while (fgets(line, sizeof line - 1, f)) {
        if (!xml.n && !memcmp(line, "\xEF\xBB\xBF", 3)) memmove(line, line + 3, strlen(line + 3) + 1);   /* a UTF-8 BOM is no text */
        sputs(&xml, line);
        strcpy(line + strcspn(line, "\r\n"), "\n");     /* each line keeps its end, so the lines join into the file */
        const char *v[] = { line }; insertrow(c, "$ENVIRONMENT_XML", 1, v);
    }
    run(c, "commit");
    fclose(f);
    char val[1024];
    if (firsttext(xml.p, "<databases", "<physical>", val, sizeof val)) {
        char dir[1024]; snprintf(dir, sizeof dir, "%s", c->envfile); *strrchr(dir, '/') = 0;
        if (datapath(val, dir, data, sizeof data) != 0) {
            diag(&c->d, E_FILE, "Data \"%s\" of environment \"%s\" not found", val, file); free(xml.p); return -1;
        }
    }
    free(xml.p);
    if (c->datafile[0]) { run(c, "detach database data"); c->datafile[0] = 0; }
    if (data[0]) {
        sqlite3_stmt *st; char q[] = "attach database ? as data";
        sqlite3_prepare_v2(c->db, q, -1, &st, NULL); sqlite3_bind_text(st, 1, data, -1, SQLITE_STATIC);
        int rc = sqlite3_step(st); sqlite3_finalize(st);
        if (rc != SQLITE_DONE) { diag(&c->d, E_FILE, "Cannot open data \"%s\": %s", data, sqlite3_errmsg(c->db)); return -1; }
        snprintf(c->datafile, sizeof c->datafile, "%s", data);
    }
    c->envid = envnumber(c->envfile);
    pthread_mutex_lock(&lock);
    ConnInfo *k = conninfo(c->id); if (k) k->envid = c->envid;
    pthread_mutex_unlock(&lock);
    return 0;
}

/* A cancel that comes before the statement's steps run stops it too (sqlite3_interrupt alone would miss it). */
static int cancelcheck(void *c) { return ((Dbc *)c)->cancelled; }

/* $retrieve_file('<file>', 'blob(n)'|'clob(n)'): the first n bytes of a file as a blob or as text. */
static void retrievefile(sqlite3_context *x, int argc, sqlite3_value **v)
{
    char f[1024]; const char *kind = (const char *)sqlite3_value_text(v[1]);
    snprintf(f, sizeof f, "%s", sqlite3_value_text(v[0]) ? (const char *)sqlite3_value_text(v[0]) : ""); slashes(f);
    long n = kind && strchr(kind, '(') ? atol(strchr(kind, '(') + 1) : 0;
    FILE *in = fopen(f, "rb");
    if (!in) { char m[1100]; snprintf(m, sizeof m, "File \"%s\" not found", f); sqlite3_result_error(x, m, -1); return; }
    char *buf = malloc(n + 1); long got = (long)fread(buf, 1, n, in); fclose(in);
    if (kind && startsi(kind, "blob")) sqlite3_result_blob(x, buf, (int)got, free);
    else { buf[got] = 0; sqlite3_result_text(x, buf, (int)got, free); }
}

/* [host:port]: only this machine is served; the server stand-in must be listening there. */
static int reachserver(Dbc *c, const char *host, int port)
{
    char me[256] = ""; gethostname(me, sizeof me);
    if (strcasecmp(host, me) && strcasecmp(host, "localhost") && strcmp(host, "127.0.0.1")) {
        diag(&c->d, E_CONNECT, "Connection failed: host %s port %d is not reachable", host, port); return -1;
    }
    struct sockaddr_in a = { .sin_family = AF_INET, .sin_port = htons(port) };
    a.sin_addr.s_addr = htonl(INADDR_LOOPBACK);
    int s = socket(AF_INET, SOCK_STREAM | SOCK_CLOEXEC, 0);
    if (s < 0 || connect(s, (struct sockaddr *)&a, sizeof a) != 0) {
        if (s >= 0) close(s);
        diag(&c->d, E_CONNECT, "Connection failed: Welnetix is not running on %s port %d", host, port); return -1;
    }
    c->sock = s;
    return 0;
}

/* A server that went away drops the connection. */
static int serverlost(Dbc *c)
{
    if (c->sock < 0) return 0;
    struct pollfd p = { c->sock, POLLIN, 0 }; char b;
    if (poll(&p, 1, 0) > 0 && recv(c->sock, &b, 1, MSG_PEEK | MSG_DONTWAIT) <= 0) {
        diag(&c->d, E_DROPPED, "Connection to the server on port %d was lost", c->port); return 1;
    }
    return 0;
}

/* ---------------------------------------------------------------- results */

static void freeresult(Stmt *s)
{
    for (int i = 0; i < s->ncols * s->nrows; i++) free(s->cells[i].p);
    for (int i = 0; i < s->ncols; i++) free(s->names[i]);
    free(s->cells); free(s->names); free(s->types); free(s->sizes);
    s->cells = NULL; s->names = NULL; s->types = NULL; s->sizes = NULL;
    s->ncols = s->nrows = 0; s->row = -1; s->rowcount = -1; s->gdcol = -1;
}

static SQLSMALLINT decltype2sql(const char *t)
{
    if (!t) return 0;
    if (strcasestr(t, "BIGINT")) return SQL_BIGINT;
    if (strcasestr(t, "INT")) return SQL_INTEGER;
    if (strcasestr(t, "CHAR") || strcasestr(t, "TEXT") || strcasestr(t, "CLOB")) return SQL_VARCHAR;
    if (strcasestr(t, "REAL") || strcasestr(t, "DOUB") || strcasestr(t, "FLOA") || strcasestr(t, "NUM") ||
        strcasestr(t, "DEC")) return SQL_DOUBLE;
    if (strcasestr(t, "TIME")) return SQL_TYPE_TIMESTAMP;
    if (strcasestr(t, "DATE")) return SQL_TYPE_DATE;
    if (strcasestr(t, "BLOB")) return SQL_VARBINARY;
    return 0;
}

/* Runs one SQLite statement and keeps all its rows with their column metadata. */
static int query(Stmt *s, const char *sql)
{
    Dbc *c = s->dbc; sqlite3_stmt *st; const char *tail;
    freeresult(s);
    if (sqlite3_prepare_v2(c->db, sql, -1, &st, &tail) != SQLITE_OK) {
        diag(&s->d, E_SQL, "%s", sqlite3_errmsg(c->db)); return -1;
    }
    for (int i = 0; i < s->nparams; i++) {
        Bind *b = &s->params[i]; int k = i + 1;
        SQLLEN n = b->ind ? *b->ind : b->len;
        if (!b->ptr || n == SQL_NULL_DATA) { sqlite3_bind_null(st, k); continue; }
        switch (b->ctype) {
        case SQL_C_CHAR: sqlite3_bind_text(st, k, b->ptr, n == SQL_NTS ? -1 : (int)n, SQLITE_TRANSIENT); break;
        case SQL_C_WCHAR: {
            SQLWCHAR *w = b->ptr; int m = 0;
            if (n == SQL_NTS) { while (w[m]) m++; } else m = (int)(n / 2);
            sqlite3_bind_text16(st, k, w, m * 2, SQLITE_TRANSIENT); break; }
        case SQL_C_SLONG: case SQL_C_LONG: case SQL_C_ULONG: sqlite3_bind_int(st, k, *(SQLINTEGER *)b->ptr); break;
        case SQL_C_SSHORT: case SQL_C_SHORT: sqlite3_bind_int(st, k, *(SQLSMALLINT *)b->ptr); break;
        case SQL_C_BIT: case SQL_C_TINYINT: case SQL_C_UTINYINT: case SQL_C_STINYINT:
            sqlite3_bind_int(st, k, *(unsigned char *)b->ptr); break;
        case SQL_C_SBIGINT: case SQL_C_UBIGINT: sqlite3_bind_int64(st, k, *(SQLBIGINT *)b->ptr); break;
        case SQL_C_DOUBLE: sqlite3_bind_double(st, k, *(SQLDOUBLE *)b->ptr); break;
        case SQL_C_FLOAT: sqlite3_bind_double(st, k, *(SQLREAL *)b->ptr); break;
        case SQL_C_TYPE_TIMESTAMP: case SQL_C_TIMESTAMP: {
            SQL_TIMESTAMP_STRUCT *t = b->ptr; char v[32];
            snprintf(v, sizeof v, "%04d-%02d-%02d %02d:%02d:%02d", t->year, t->month, t->day, t->hour, t->minute, t->second);
            sqlite3_bind_text(st, k, v, -1, SQLITE_TRANSIENT); break; }
        case SQL_C_TYPE_DATE: case SQL_C_DATE: {
            SQL_DATE_STRUCT *t = b->ptr; char v[16];
            snprintf(v, sizeof v, "%04d-%02d-%02d", t->year, t->month, t->day);
            sqlite3_bind_text(st, k, v, -1, SQLITE_TRANSIENT); break; }
        default: sqlite3_bind_blob(st, k, b->ptr, (int)n, SQLITE_TRANSIENT);
        }
    }
    int n = sqlite3_column_count(st), cap = 0, rc;
    s->ncols = n;
    s->names = calloc(n + 1, sizeof(char *)); s->types = calloc(n + 1, sizeof(SQLSMALLINT));
    s->sizes = calloc(n + 1, sizeof(int));
    for (int i = 0; i < n; i++) { s->names[i] = strdup(sqlite3_column_name(st, i)); s->types[i] = decltype2sql(sqlite3_column_decltype(st, i)); }
    int *seen = calloc(n + 1, sizeof(int));               /* storage classes met, for columns without a declared type */
    while ((rc = sqlite3_step(st)) == SQLITE_ROW) {
        if ((s->nrows + 1) * n > cap) { cap = (s->nrows + 1) * n * 2; s->cells = realloc(s->cells, cap * sizeof(Cell)); }
        for (int i = 0; i < n; i++) {
            Cell *x = &s->cells[s->nrows * n + i]; int t = sqlite3_column_type(st, i);
            x->p = NULL; x->len = 0;
            if (t == SQLITE_NULL) continue;
            if (t == SQLITE_INTEGER) { sqlite3_int64 v = sqlite3_column_int64(st, i); seen[i] |= (v > 2147483647LL || v < -2147483648LL) ? 2 : 1; }
            else seen[i] |= t == SQLITE_FLOAT ? 4 : t == SQLITE_BLOB ? 16 : 8;
            const void *p = t == SQLITE_BLOB ? sqlite3_column_blob(st, i) : (const void *)sqlite3_column_text(st, i);
            x->len = sqlite3_column_bytes(st, i);
            x->p = malloc(x->len + 1); memcpy(x->p, p, x->len); x->p[x->len] = 0;
            if (x->len > s->sizes[i]) s->sizes[i] = x->len;
        }
        s->nrows++;
    }
    if (rc != SQLITE_DONE) { diag(&s->d, E_SQL, "%s", sqlite3_errmsg(c->db)); sqlite3_finalize(st); free(seen); freeresult(s); return -1; }
    for (int i = 0; i < n; i++) {
        if (s->types[i]) continue;
        int m = seen[i];
        s->types[i] = m & 8 ? SQL_VARCHAR : m & 16 ? SQL_VARBINARY : m & 4 ? SQL_DOUBLE : m & 2 ? SQL_BIGINT : m & 1 ? SQL_INTEGER : SQL_VARCHAR;
    }
    free(seen);
    s->rowcount = n ? -1 : sqlite3_changes(c->db);
    sqlite3_finalize(st);
    return 0;
}

/* A one-column result made of text lines. */
static void lines(Stmt *s, const char *name, char **v, int n)
{
    freeresult(s);
    s->ncols = 1; s->nrows = n;
    s->names = calloc(1, sizeof(char *)); s->names[0] = strdup(name);
    s->types = calloc(1, sizeof(SQLSMALLINT)); s->types[0] = SQL_VARCHAR;
    s->sizes = calloc(1, sizeof(int)); s->cells = calloc(n + 1, sizeof(Cell));
    for (int i = 0; i < n; i++) { s->cells[i].p = v[i]; s->cells[i].len = (int)strlen(v[i]); if (s->cells[i].len > s->sizes[0]) s->sizes[0] = s->cells[i].len; }
}

/* ---------------------------------------------------------------- engine SQL */

typedef struct { int stmtno, distinct, del; char opts[512]; } WithOpts;

/* Skips a quoted literal or identifier starting at p; returns the position after it. */
static const char *skipquoted(const char *p)
{
    char q = *p++;
    while (*p) { if (*p == q) { if (p[1] == q) p += 2; else return p + 1; } else p++; }
    return p;
}

/* Position of a top-level keyword (outside quotes and parentheses) at a word boundary, the last one if last. */
static const char *findkw(const char *sql, const char *kw, int last)
{
    int depth = 0; size_t n = strlen(kw); const char *hit = NULL;
    for (const char *p = sql; *p; ) {
        if (*p == '\'' || *p == '"') { p = skipquoted(p); continue; }
        if (*p == '(') depth++; else if (*p == ')') depth--;
        else if (!depth && p > sql && !isalnum((unsigned char)p[-1]) && p[-1] != '_' && p[-1] != '$' &&
                 strncasecmp(p, kw, n) == 0 && !isalnum((unsigned char)p[n]) && p[n] != '_') {
            hit = p; if (!last) return hit;
        }
        p++;
    }
    return hit;
}

/* Cuts the engine's trailing WITH clause (not a leading common table expression) and reads its options. */
static void cutwith(char *sql, WithOpts *w)
{
    memset(w, 0, sizeof *w);
    char *p = (char *)findkw(sql + 1, "with", 1);
    if (!p || p == sql) return;
    if (findkw(p, "select", 0)) return;                   /* a WITH that holds a query is SQL, not options */
    snprintf(w->opts, sizeof w->opts, "%s", p + 4);
    *p = 0;
    char *o = w->opts, *q;
    if ((q = strcasestr(o, "$STMT_NUMBER="))) w->stmtno = atoi(q + 13);
    w->distinct = strcasestr(o, "DISTINCT_KEY") != NULL;
    w->del = strcasestr(o, "DELETE") != NULL;
}

/* Engine SQL to SQLite: "top N [skip M]" becomes LIMIT/OFFSET, $names become quoted names, a keyword
 * pattern col='text*' becomes col like 'text%', and WITH OPT=DISTINCT_KEY makes the select distinct. */
static char *translate(const char *in, const WithOpts *w, size_t *unlimited)
{
    Str o = {0}; long top = -1, skip = 0;
    const char *p = in;
    while (isspace((unsigned char)*p)) p++;
    if (startsi(p, "select") && !isalnum((unsigned char)p[6])) {
        sputs(&o, "select "); p += 6;
        while (isspace((unsigned char)*p)) p++;
        if (startsi(p, "distinct ")) { sputs(&o, "distinct "); p += 9; }
        else if (w->distinct) sputs(&o, "distinct ");
        while (isspace((unsigned char)*p)) p++;
        if (startsi(p, "top ") && isdigit((unsigned char)p[4])) {
            char *e; top = strtol(p + 4, &e, 10); p = e;
            while (isspace((unsigned char)*p)) p++;
            if (startsi(p, "skip ")) { skip = strtol(p + 5, &e, 10); p = e; }
        }
    }
    while (*p) {
        if (*p == '\'') {
            const char *e = skipquoted(p);
            int eq = 0; size_t k = o.n;
            while (k > 0 && isspace((unsigned char)o.p[k - 1])) k--;
            if (k > 0 && o.p[k - 1] == '=' && (k < 2 || strchr("<>!", o.p[k - 2]) == NULL)) eq = 1;
            if (eq && e - p >= 3 && e[-2] == '*') {
                o.n = k - 1; o.p[o.n] = 0; sputs(&o, " like ");
                sadd(&o, p, e - p - 2); sputs(&o, "%'");
            } else sadd(&o, p, e - p);
            p = e; continue;
        }
        if (*p == '"') { const char *e = skipquoted(p); sadd(&o, p, e - p); p = e; continue; }
        if (*p == '$' && (isalpha((unsigned char)p[1]) || p[1] == '_')) {
            const char *e = p + 1;
            while (isalnum((unsigned char)*e) || *e == '_') e++;
            sputs(&o, "\""); sadd(&o, p, e - p); sputs(&o, "\""); p = e; continue;
        }
        sadd(&o, p, 1); p++;
    }
    *unlimited = o.n;                                     /* length of the query without its LIMIT */
    if (top >= 0) { char b[64]; snprintf(b, sizeof b, " limit %ld offset %ld", top, skip); sputs(&o, b); }
    return o.p ? o.p : strdup("");
}

static int selectsql(Stmt *s, char *sql, int stmtno)
{
    Dbc *c = s->dbc; WithOpts w;
    cutwith(sql, &w);
    if (!stmtno) stmtno = w.stmtno;
    size_t full;
    char *t = translate(sql, &w, &full);
    if (strstr(t, "\"$CURRENT_") || strstr(t, "\"$PAST_") || strcasestr(t, "\"$ENVIRONMENTS\"")) refresh(c);
    if (stmtno > 0 && stmtno < MAXSTMTNO) { free(c->stmtsql[stmtno]); c->stmtsql[stmtno] = strdup(t); }
    int rc = query(s, t);
    if (rc == 0 && s->ncols && !strcasestr(sql, "$EXPLAIN_PLAN_SUMMARY")) {
        char cnt[32]; snprintf(cnt, sizeof cnt, "%d", s->nrows);
        if (full < strlen(t)) {                            /* top/skip: the expected count is that of the whole query */
            Str q = {0}; sputs(&q, "select count(*) from ("); sadd(&q, t, full); sputs(&q, ")");
            sqlite3_stmt *st;
            if (sqlite3_prepare_v2(c->db, q.p, -1, &st, NULL) == SQLITE_OK && sqlite3_step(st) == SQLITE_ROW)
                snprintf(cnt, sizeof cnt, "%lld", sqlite3_column_int64(st, 0));
            sqlite3_finalize(st); free(q.p);
        }
        const char *v[] = { "1", cnt };
        run(c, "delete from \"$EXPLAIN_PLAN_SUMMARY\""); insertrow(c, "$EXPLAIN_PLAN_SUMMARY", 2, v);
        c->lastrows = s->nrows;
    }
    free(t);
    return rc;
}

/* EXPORT <select> TO "<file>" WITH TDF[,DELETE]: writes the rows tab-delimited; DELETE replaces the file. */
static int exportsql(Stmt *s, char *sql)
{
    char *to = (char *)findkw(sql, "to", 1);
    if (!to) { diag(&s->d, E_SQL, "EXPORT needs TO \"<file>\""); return -1; }
    *to = 0;
    char *f = strchr(to + 2, '"'), *fe = f ? strchr(f + 1, '"') : NULL;
    if (!fe) { diag(&s->d, E_SQL, "EXPORT needs TO \"<file>\""); return -1; }
    *fe = 0; WithOpts w;
    char rest[512]; snprintf(rest, sizeof rest, "x %s", fe + 1); cutwith(rest, &w);
    char file[1024]; snprintf(file, sizeof file, "%s", f + 1); slashes(file);
    if (selectsql(s, sql + 6, 0) != 0) return -1;
    FILE *out = fopen(file, w.del ? "w" : "a");
    if (!out) { diag(&s->d, E_FILE, "Cannot write \"%s\": %s", file, strerror(errno)); return -1; }
    for (int r = 0; r < s->nrows; r++) {
        for (int i = 0; i < s->ncols; i++) {
            Cell *x = &s->cells[r * s->ncols + i];
            fprintf(out, "%s%s", i ? "\t" : "", x->p ? x->p : "");
        }
        fputc('\n', out);
    }
    fclose(out);
    long n = s->nrows; freeresult(s); s->rowcount = n;
    return 0;
}

/* UPDATE INDEXES|STATISTICS|... [for table(s) a,b]: a task that goes over each table's data. */
static int updatetask(Stmt *s, char *sql)
{
    Dbc *c = s->dbc; WithOpts w; cutwith(sql, &w);
    char type[64]; const char *fr = findkw(sql, "for", 0);
    snprintf(type, sizeof type, "%.*s", (int)(fr ? fr - sql : (long)strlen(sql)), sql);
    char *tt = trim(type);
    Str list = {0};
    if (fr) {
        const char *t = fr + 3; while (isspace((unsigned char)*t)) t++;
        while (isalpha((unsigned char)*t)) t++;          /* "table" / "tables" */
        for (char *tok = strtok((char *)t, ", \t"); tok; tok = strtok(NULL, ", \t")) {
            if (list.n) sputs(&list, ","); sputs(&list, "'"); sputs(&list, tok); sputs(&list, "'");
        }
    }
    Str q = {0}; sputs(&q, "select name from data.sqlite_master where type='table'");
    if (list.n) { sputs(&q, " and name in ("); sputs(&q, list.p); sputs(&q, ")"); }
    free(list.p);
    Stmt t = { .dbc = c, .row = -1 };
    if (!c->datafile[0]) { diag(&s->d, E_SQL, "The environment has no data to update"); free(q.p); return -1; }
    if (query(&t, q.p) != 0) { s->d = t.d; free(q.p); return -1; }
    free(q.p);
    pthread_mutex_lock(&lock);
    TaskInfo *task = ntasks < 256 ? &tasks[ntasks++] : &tasks[255];
    task->id = ntasks; task->connid = c->id; snprintf(task->type, sizeof task->type, "%s", tt);
    snprintf(task->state, sizeof task->state, "Running"); task->start = time(NULL);
    int tid = task->id;
    pthread_mutex_unlock(&lock);
    double t0 = now();
    for (int r = 0; r < t.nrows && !c->cancelled; r++) {
        const char *name = t.cells[r].p; char q2[512]; double t1 = now();
        Stmt cnt = { .dbc = c, .row = -1 };
        snprintf(q2, sizeof q2, "select count(*) from data.\"%s\"", name);
        query(&cnt, q2);
        long rows = cnt.nrows ? atol(cnt.cells[0].p) : 0, kw = 0;
        freeresult(&cnt);
        snprintf(q2, sizeof q2, "select name from pragma_table_info('%s','data')", name);
        Stmt cols = { .dbc = c, .row = -1 }; query(&cols, q2);
        for (int i = 0; i < cols.nrows; i++) {
            snprintf(q2, sizeof q2, "select count(distinct \"%s\") from data.\"%s\"", cols.cells[i].p, name);
            query(&cnt, q2); kw += cnt.nrows ? atol(cnt.cells[0].p) : 0; freeresult(&cnt);
        }
        freeresult(&cols);
        if (strcasestr(tt, "STATISTICS")) { snprintf(q2, sizeof q2, "analyze data.\"%s\"", name); run(c, q2); }
        pthread_mutex_lock(&lock);
        if (ndetails < 2048) {
            DetailInfo *d = &details[ndetails++];
            d->taskid = tid; snprintf(d->object, sizeof d->object, "%s", name); snprintf(d->state, sizeof d->state, c->cancelled ? "Cancelled" : "Completed");
            d->start = (time_t)t1; d->rows = rows; d->keywords = kw; d->elapsed = now() - t1;
        }
        pthread_mutex_unlock(&lock);
    }
    pthread_mutex_lock(&lock);
    snprintf(tasks[tid - 1].state, 16, c->cancelled ? "Cancelled" : "Completed"); tasks[tid - 1].elapsed = now() - t0;
    pthread_mutex_unlock(&lock);
    long n = t.nrows; freeresult(&t); freeresult(s); s->rowcount = n;
    if (c->cancelled) { diag(&s->d, E_SQL, "Operation cancelled"); return -1; }
    return 0;
}

/* Text of the quoted value after word in a DDL-like command, e.g. dsn "x" (a doubled quote stands for one). */
static int quotedafter(const char *sql, const char *word, char *out, int n)
{
    const char *p = findkw(sql, word, 0);
    int k = 0;
    out[0] = 0;
    if (!p || !(p = strchr(p, '"'))) return 0;
    const char *e = skipquoted(p);
    for (const char *q = p + 1; q < e - 1 && k < n - 1; q++) { out[k++] = *q; q += *q == '"'; }
    out[k] = 0;
    return 1;
}

/* $helper database "<db>" <node DDL> [with recommend]: the tables of a data source as environment XML lines.
 * $helper with recommend[,recommend_sample=N][,recommend_tablelist='a,b']: the same for the tables of the open
 * environment's first database, by its names (the engine's names are not case-sensitive, nor are SQLite's).
 * Each table and its node hold its row count.
 * With recommend, each (listed) table gets an index on every column whose sample holds more than one value:
 * UNIQUE when no value repeats, else NORMAL. */
static int helper(Stmt *s, char *sql)
{
    Dbc *c = s->dbc; char name[256] = "", db[256] = "", phys[1024] = "", data[1024], list[1024] = "";
    const char *schema = "data";
    Stmt t = { .dbc = c, .row = -1 };
    int recommend = strcasestr(sql, "recommend") != NULL;
    const char *sm = strcasestr(sql, "recommend_sample="); long sample = sm ? atol(sm + 17) : 10000;
    const char *tl = strcasestr(sql, "recommend_tablelist='");
    if (tl) { tl += 21; snprintf(list, sizeof list, ",%.*s,", (int)strcspn(tl, "'"), tl); }
    if (quotedafter(sql, "database", db, sizeof db)) {
        char v[1024];
        if (quotedafter(sql, "dsn", v, sizeof v)) snprintf(phys, sizeof phys, "DSN=%s", v);
        else if (quotedafter(sql, "filedsn", v, sizeof v)) snprintf(phys, sizeof phys, "FILEDSN=%s", v);
        else quotedafter(sql, "physical", phys, sizeof phys);
        if (datapath(phys, NULL, data, sizeof data) != 0) { diag(&s->d, E_FILE, "Data \"%s\" not found", phys); return -1; }
        sqlite3_stmt *st;
        run(c, "detach database scan");
        sqlite3_prepare_v2(c->db, "attach database ? as scan", -1, &st, NULL);
        sqlite3_bind_text(st, 1, data, -1, SQLITE_STATIC); sqlite3_step(st); sqlite3_finalize(st);
        schema = "scan"; snprintf(name, sizeof name, "%s", db);
    } else {
        if (!c->datafile[0]) { diag(&s->d, E_SQL, "The environment has no data to scan"); return -1; }
        Str x = {0}; readfile(c->envfile, &x);
        firsttext(x.p, "<environment", "<name>", name, sizeof name);
        firsttext(x.p, "<database", "<name>", db, sizeof db);
        const char *dn = x.p ? strstr(x.p, "<database") : NULL, *tb = dn ? strstr(dn, "<tables") : NULL;
        if (tb && strstr(dn, "<name>") > tb) db[0] = 0;     /* a database with no name: that was a table's */
        firsttext(x.p, "<databases", "<physical>", phys, sizeof phys);
        int n = 0; char **v = calloc(strlen(x.p) / 8 + 1, sizeof(char *)), tn[256]; const char *end = strstr(x.p, "</database>");
        for (const char *p = x.p; (p = strstr(p, "<table")) && p < end; p++) if (p[6] != 's' && firsttext(p, "<table", "<name>", tn, sizeof tn)) v[n++] = strdup(tn);
        lines(&t, "name", v, n);
        free(v); free(x.p);
    }
    Str o = {0}; char q[1024], b[2048];
    Stmt cols = { .dbc = c, .row = -1 }, cnt = { .dbc = c, .row = -1 };
    snprintf(q, sizeof q, "select name from %s.sqlite_master where type='table' order by rowid", schema);
    if (!t.ncols && query(&t, q) != 0) { s->d = t.d; return -1; }
    snprintf(b, sizeof b, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<environment xmlns=\"Welnetix\">\n  <name>%s</name>\n"
             "  <databases>\n    <numDatabases>1</numDatabases>\n    <database number=\"1\">\n      <name>%s</name>\n"
             "      <nodes>\n        <numNodes>1</numNodes>\n        <node nodeNumber=\"1\" type=\"ODBC\">\n"
             "          <physical>%s</physical>\n        </node>\n      </nodes>\n      <tables>\n        <numTables>%d</numTables>\n",
             name, db, phys, t.nrows);
    sputs(&o, b);
    for (int r = 0; r < t.nrows; r++) {
        const char *tn = t.cells[r].p; char key[300];
        snprintf(q, sizeof q, "select count(*) from %s.\"%s\"", schema, tn);
        long rows = query(&cnt, q) == 0 && cnt.nrows ? atol(cnt.cells[0].p) : 0;
        freeresult(&cnt);
        snprintf(b, sizeof b, "        <table number=\"%d\">\n          <name>%s</name>\n          <statistics><cardinality>%ld</cardinality></statistics>\n"
                 "          <nodes><node><statistics><cardinality>%ld</cardinality></statistics></node></nodes>\n", r + 1, tn, rows, rows); sputs(&o, b);
        snprintf(q, sizeof q, "select name, type from pragma_table_info('%s','%s')", tn, schema);
        query(&cols, q);
        char dotted[300]; snprintf(key, sizeof key, ",%s,", tn); snprintf(dotted, sizeof dotted, ".%s,", tn);
        int mine = !list[0] || strcasestr(list, key) || strcasestr(list, dotted);   /* 'table' or 'database.table' */
        if (recommend && mine) {
            Str ix = {0}; int nix = 0;
            for (int i = 0; i < cols.nrows; i++) {
                const char *cn = cols.cells[i * 2].p;
                snprintf(q, sizeof q, "select count(distinct \"%s\"), count(*) from (select \"%s\" from %s.\"%s\" limit %ld)", cn, cn, schema, tn, sample);
                if (query(&cnt, q) != 0 || !cnt.nrows) continue;
                long d = atol(cnt.cells[0].p), n = atol(cnt.cells[1].p);
                freeresult(&cnt);
                if (d < 2) continue;
                snprintf(b, sizeof b, "            <index type=\"%s\">\n              <name>%s_%s</name>\n              <indexComponents>\n"
                         "                <numIndexComponents>1</numIndexComponents>\n                <indexComponent number=\"1\">\n"
                         "                  <columnName>%s</columnName>\n                </indexComponent>\n              </indexComponents>\n"
                         "            </index>\n", d == n ? "UNIQUE" : "NORMAL", tn, cn, cn);
                sputs(&ix, b); nix++;
            }
            if (nix) {
                snprintf(b, sizeof b, "          <indexes>\n            <numIndexes>%d</numIndexes>\n", nix); sputs(&o, b);
                sputs(&o, ix.p); sputs(&o, "          </indexes>\n");
            }
            free(ix.p);
        }
        snprintf(b, sizeof b, "          <columns>\n            <numColumns>%d</numColumns>\n", cols.nrows); sputs(&o, b);
        for (int i = 0; i < cols.nrows; i++) {
            const char *ty = cols.cells[i * 2 + 1].p ? cols.cells[i * 2 + 1].p : "";
            SQLSMALLINT st = decltype2sql(ty); const char *len = strchr(ty, '(');
            const char *dt = st == SQL_INTEGER ? "INTEGER" : st == SQL_BIGINT ? "BIGINT" : st == SQL_DOUBLE ? "DOUBLE" :
                             st == SQL_TYPE_DATE ? "ODBC DATE" : st == SQL_TYPE_TIMESTAMP ? "ODBC DATETIME" : st == SQL_VARBINARY ? "BLOB" : "VARCHAR";
            snprintf(b, sizeof b, "            <column number=\"%d\"><name>%s</name><datatype>%s</datatype>", i + 1, cols.cells[i * 2].p, dt);
            sputs(&o, b);
            if (!strcmp(dt, "VARCHAR")) { snprintf(b, sizeof b, "<length>%ld</length>", len ? atol(len + 1) : 255); sputs(&o, b); }
            sputs(&o, "</column>\n");
        }
        sputs(&o, "          </columns>\n        </table>\n");
        freeresult(&cols);
    }
    sputs(&o, "      </tables>\n    </database>\n  </databases>\n</environment>\n");
    freeresult(&t);
    if (!strcmp(schema, "scan")) run(c, "detach database scan");
    int n = 0; char **v = calloc(o.n + 1, sizeof(char *));
    for (char *p = o.p, *e; *p; p = e + 1) { e = strchr(p, '\n'); v[n++] = strndup(p, e - p + 1); }
    lines(s, "$LINE", v, n);
    free(v); free(o.p);
    return 0;
}

/* ---------------------------------------------------------------- create statements */

/* A $create command: the statements that create an environment (create environment, create database, create table,
 * create index group), as the environment model's CreateDDL writes them, all in one file. The lexer's current token
 * is t, of kind k: '"' a quoted text, 'w' a word, or the punctuation itself; 0 at the end of the statement. */
typedef struct { char name[256]; Str head, groups, tables; int ntables; } DdlDb;
typedef struct {
    jmp_buf fail; Diag *diag; char *p, t[2048], k, file[1024]; int pass, ndb, nkeys;
    Str xsd, env; DdlDb db[32];
    struct { int db; char table[256], name[256], type[16]; } key[512];   /* the constraints a foreign key may name */
} Ddl;

static void next(Ddl *d)
{
    char *s = d->p;
    while (isspace((unsigned char)*s)) s++;
    d->k = *s; d->p = s + (*s != 0); d->t[0] = *s; d->t[1] = 0;
    if (*s == '"' || *s == '\'') {
        int n = 0; d->k = '"'; d->p = (char *)skipquoted(s);
        for (char *q = s + 1; q < d->p - 1 && n < (int)sizeof d->t - 1; q++) { d->t[n++] = *q; q += *q == *s; }
        d->t[n] = 0;
    } else if (*s && !strchr("(),.;", *s)) {
        d->k = 'w'; d->p = s + strcspn(s, " \t\r\n(),.;\"'");
        snprintf(d->t, sizeof d->t, "%.*s", (int)(d->p - s), s);
    }
}

static void fail(Ddl *d, const char *fmt, ...) __attribute__((noreturn, format(printf, 2, 3)));
static void fail(Ddl *d, const char *fmt, ...)
{
    va_list ap; char m[600];
    va_start(ap, fmt); vsnprintf(m, sizeof m, fmt, ap); va_end(ap);
    diag(d->diag, E_SQL, "Create statement: %s, at \"%s%.40s\"", m, d->t, d->p);
    longjmp(d->fail, 1);
}

static int iskw(Ddl *d, const char *w) { return d->k == 'w' && !strcasecmp(d->t, w); }
static int take(Ddl *d, const char *w) { if (!iskw(d, w) && (w[1] || d->k != w[0])) return 0; next(d); return 1; }
static void expect(Ddl *d, const char *w) { if (!take(d, w)) fail(d, "\"%s\" expected", w); }
static void quotedtok(Ddl *d, char *out) { if (d->k != '"') fail(d, "a quoted text expected"); snprintf(out, 1024, "%s", d->t); next(d); }
static void nametok(Ddl *d, char *out) { if (d->k != '"' && d->k != 'w') fail(d, "a name expected"); snprintf(out, 256, "%s", d->t); next(d); }
static int number(Ddl *d) { int n = atoi(d->t); if (d->k != 'w' || strspn(d->t, "0123456789") != strlen(d->t)) fail(d, "a number expected"); next(d); return n; }

/* The schema's spelling of word among the values of its simple type named type (config/Welnetix.xsd), case aside
 * and '_' read as a space; failing that, of the spelling it stands for: the model's names of a few values and the
 * SQL names of some datatypes. */
static int xsdvalue(Ddl *d, const char *type, const char *word, char *out)
{
    static const char *alias[][2] = { { "FILE", "FLATFILE" }, { "UNKNOWN", "NONE" }, { "PARTITIONED_TABLE", "PARTITIONED" },
        { "ROLLUP_TABLE", "ROLLUP" }, { "WELNETIX", "NORMAL" }, { "CHAR", "CHARACTER" }, { "INT", "INTEGER" }, { "REAL", "FLOAT" },
        { "DATE", "ODBC DATE" }, { "TIME", "ODBC TIME" }, { "TIMESTAMP", "ODBC DATETIME" }, { "DATETIME", "ODBC DATETIME" } };
    char w[256], key[128]; snprintf(w, sizeof w, "%s", word); snprintf(key, sizeof key, "<xs:simpleType name=\"%s\">", type);
    for (char *c = w; *c; c++) if (*c == '_') *c = ' ';
    const char *s = strstr(d->xsd.p, key), *e = s ? strstr(s, "</xs:simpleType>") : NULL;
    for (int a = -1; a < (int)(sizeof alias / sizeof *alias); a++) {
        const char *v = a < 0 ? w : strcasecmp(alias[a][0], word) ? NULL : alias[a][1];
        for (const char *q = s; v && s && (q = strstr(q, "value=\"")) && q < e; q += 7)
            if (!strncasecmp(q + 7, v, strlen(v)) && q[7 + strlen(v)] == '"') { snprintf(out, 64, "%.*s", (int)strlen(v), q + 7); return 1; }
    }
    return 0;
}

/* A word (or a quoted text) that is a value of the schema's type, as the schema spells it. */
static void enumtok(Ddl *d, const char *type, char *out)
{
    if ((d->k != 'w' && d->k != '"') || !xsdvalue(d, type, d->t, out)) fail(d, "a value of %s expected", type);
    next(d);
}

/* Text escaped for the XML; a line break too, as each element keeps a line of its own. */
static void xesc(Str *o, const char *v)
{
    for (; *v; v++) {
        const char *e = *v == '&' ? "&amp;" : *v == '<' ? "&lt;" : *v == '>' ? "&gt;" : *v == '"' ? "&quot;" : *v == '\n' ? "&#10;" : NULL;
        if (e) sputs(o, e); else sadd(o, v, 1);
    }
}
static void elem(Str *o, const char *name, const char *v) { if (*v) { sfmt(o, "<%s>", name); xesc(o, v); sfmt(o, "</%s>\n", name); } }
static void wrap(Str *o, const char *tag, Str *in) { if (in->n) { sfmt(o, "<%s>\n", tag); sputs(o, in->p); sfmt(o, "</%s>\n", tag); } free(in->p); *in = (Str){0}; }

/* A database by name, or the last one created when name is NULL. */
static DdlDb *finddb(Ddl *d, const char *name)
{
    for (int i = d->ndb - 1; i >= 0; i--) if (!name || !strcmp(d->db[i].name, name)) return &d->db[i];
    if (name) fail(d, "no database \"%s\" was created before", name);
    fail(d, "no database was created before");
}

/* Node clauses, up to a word that is none of them: a <node> each, begun by "node" or by a clause the node already
 * has. cl lists keyword, element ('@': attribute) and the schema type of a word value (NULL: a quoted text), in the
 * schema's order; dsn and filedsn write the physical as DSN=<name> and FILEDSN=<file>. */
static void nodes(Ddl *d, const char *cl[][3], Str *o)
{
    char v[12][1024], q[1024]; int i, any = 0;
    for (;;) {
        for (i = 0; cl[i][0] && !iskw(d, cl[i][0]); i++) ;
        if (any && (!cl[i][0] || v[i][0] || i == 0)) {
            sputs(o, "<node");
            for (int j = 0; cl[j][0]; j++) if (cl[j][1][0] == '@' && v[j][0]) { sfmt(o, " %s=\"", cl[j][1] + 1); xesc(o, v[j]); sputs(o, "\""); }
            sputs(o, ">\n");
            for (int j = 0; cl[j][0]; j++) if (cl[j][1][0] != '@') elem(o, cl[j][1], v[j]);
            sputs(o, "</node>\n"); any = 0;
        }
        if (!cl[i][0]) return;
        if (!any) memset(v, 0, sizeof v);
        next(d); any = 1;
        if (cl[i][2]) enumtok(d, cl[i][2], v[i]);
        else if (quotedtok(d, q), strstr(cl[i][0], "dsn")) snprintf(v[i], 1024, "%s=%s", cl[i][0][0] == 'd' ? "DSN" : "FILEDSN", q);
        else snprintf(v[i], 1024, "%s", q);
    }
}
static const char *dbnode[][3] = { { "node", "nodeName" }, { "type", "@type", "databaseTypeType" }, { "subtype", "@subtype", "databaseSubtypeType" },
    { "version", "@version" }, { "index_directory", "indexDirectory" }, { "index_maintenance", "indexMaintenance", "indexMaintenanceType" },
    { "physical", "physical" }, { "dsn", "physical" }, { "filedsn", "physical" }, { "user", "user" }, { "password", "password" }, { 0 } };
static const char *tablenode[][3] = { { "node", "nodeName" }, { "physical", "physical" }, { "partition_by", "partitionBy" },
    { "index_maintenance", "indexMaintenance", "indexMaintenanceType" }, { "options", "options" }, { 0 } };

/* Index options as <option> elements, while the words are options. */
static void options(Ddl *d, Str *o)
{
    char v[64]; Str x = {0};
    while (d->k == 'w' && xsdvalue(d, "indexOptionsEnum", d->t, v)) { elem(&x, "option", v); next(d); }
    wrap(o, "options", &x);
}

/* index group "<name>" (["<table>".]"<index>", ...): an index without a table is owner's. */
static void group(Ddl *d, DdlDb *db, const char *owner, const char *name)
{
    char a[256], b[256]; Str x = {0};
    expect(d, "(");
    do {
        nametok(d, a);
        if (take(d, ".")) nametok(d, b); else if (*owner) { snprintf(b, sizeof b, "%s", a); snprintf(a, sizeof a, "%s", owner); }
        else fail(d, "index \"%s\" of group \"%s\" names no table", a, name);
        sputs(&x, "<indexGroupIndex>\n"); elem(&x, "tableName", a); elem(&x, "indexName", b); sputs(&x, "</indexGroupIndex>\n");
    } while (take(d, ","));
    expect(d, ")");
    sputs(&db->groups, "<indexGroup>\n"); elem(&db->groups, "name", name); elem(&db->groups, "ownerTableName", owner);
    wrap(&db->groups, "indexGroupIndexes", &x); sputs(&db->groups, "</indexGroup>\n");
}

/* A datatype of the schema, of one to three words, and its length in parentheses: the file counts a C string's
 * terminator, which the statement leaves out. */
static void datatype(Ddl *d, char *dt, char *len)
{
    char w[256] = "", *at = NULL;
    for (int i = 0; i < 3 && d->k == 'w'; i++) {
        snprintf(w + strlen(w), sizeof w - strlen(w), "%s%s", i ? " " : "", d->t);
        if (xsdvalue(d, "datatypeType", w, dt)) at = d->p;
        next(d);
    }
    if (!at) fail(d, "\"%s\" is no datatype", w);
    d->p = at; next(d); *len = 0;
    if (take(d, "(")) { int n = number(d); expect(d, ")"); snprintf(len, 16, "%d", n + (strstr(dt, "C STRING") != NULL)); }
}

/* create table ["<db>".]"<table>" (<items>) [type <type>] <node clauses> [as <select>]. The items: columns
 * "<name>" <datatype> [<index type> <options>] [usage "<u>"] [format <f>] [default "<d>"] [physical "<p>"] [as "<value>"],
 * constraint <name> <type> ("<column>", ...) [references "<table>" [prejoin]],
 * index "<name>" <type> ("<column>" | substring("<column>" from <n> for <n>), ...) <options> [case_insensitive |
 * case_sensitive] [prejoin "<owner table>"], and index group "<name>" (...). */
static void tablestmt(Ddl *d)
{
    char a[256], tn[256], c[256], dt[64], len[16], it[64], u[64] = "", f[64] = "", def[1024] = "", ph[1024] = "", as[1024] = "", tt[64] = "";
    Str cols = {0}, cons = {0}, idx = {0}, pre = {0}, nd = {0}, x = {0};
    int ncols = 0;
    nametok(d, a);
    int dotted = take(d, ".");
    DdlDb *db = finddb(d, dotted ? a : NULL);
    if (dotted) nametok(d, tn); else snprintf(tn, sizeof tn, "%s", a);
    expect(d, "(");
    do {
        if (take(d, "constraint")) {
            nametok(d, c); enumtok(d, "tableConstraintType", it);
            sfmt(&cons, "<constraint type=\"%s\">\n", it); elem(&cons, "name", c);
            expect(d, "(");
            do { nametok(d, a); sputs(&x, "<constraintColumn>\n"); elem(&x, "name", a); sputs(&x, "</constraintColumn>\n"); } while (take(d, ","));
            expect(d, ")"); wrap(&cons, "constraintColumns", &x);
            if (take(d, "references")) {
                int k = -1;
                nametok(d, a);
                for (int i = 0; i < d->nkeys; i++)
                    if (d->key[i].db == db - d->db && !strcmp(d->key[i].table, a) && (k < 0 || (!strcmp(d->key[i].type, "PRIMARY") && strcmp(d->key[k].type, "PRIMARY")))) k = i;
                if (k < 0 && d->pass) fail(d, "table \"%s\" has no constraint for %s to reference", a, c);
                if (k >= 0) { elem(&cons, "referenceConstraintName", d->key[k].name); elem(&cons, "referenceTableName", a); }
                if (take(d, "prejoin")) { sputs(&pre, "<prejoinedTable userRequested=\"true\">\n"); elem(&pre, "name", a); sputs(&pre, "</prejoinedTable>\n"); }
            } else if (!strcmp(it, "FOREIGN")) fail(d, "FOREIGN constraint %s references no table", c);
            else if (!d->pass && d->nkeys < 512) {
                d->key[d->nkeys].db = db - d->db; snprintf(d->key[d->nkeys].table, 256, "%s", tn);
                snprintf(d->key[d->nkeys].name, 256, "%s", c); snprintf(d->key[d->nkeys++].type, 16, "%s", it);
            }
            sputs(&cons, "</constraint>\n");
        } else if (take(d, "index")) {
            if (take(d, "group")) { nametok(d, c); group(d, db, tn, c); continue; }
            nametok(d, c);
            enumtok(d, "indexTypeType", it); expect(d, "(");
            do {
                int sub = take(d, "substring"), from = 0, n = 0;
                if (sub) expect(d, "(");
                nametok(d, a);
                if (sub) { expect(d, "from"); from = number(d); expect(d, "for"); n = number(d); expect(d, ")"); }
                sputs(&x, "<indexComponent>\n"); elem(&x, "columnName", a);
                if (from) sfmt(&x, "<startByte>%d</startByte>\n", from);
                if (n) sfmt(&x, "<length>%d</length>\n", n);
                sputs(&x, "</indexComponent>\n");
            } while (take(d, ","));
            expect(d, ")");
            sfmt(&idx, "<index type=\"%s\">\n", it); elem(&idx, "name", c);
            Str o = {0}; options(d, &o);
            if (take(d, "case_insensitive")) elem(&idx, "case", "Insensitive"); else if (take(d, "case_sensitive")) elem(&idx, "case", "Sensitive");
            sputs(&idx, o.p ? o.p : ""); free(o.p);
            if (take(d, "prejoin")) { nametok(d, a); sputs(&idx, "<welnetixSettings>\n"); elem(&idx, "ownerTableName", a); sputs(&idx, "</welnetixSettings>\n"); }
            wrap(&idx, "indexComponents", &x); sputs(&idx, "</index>\n");
        } else {
            nametok(d, c); datatype(d, dt, len);
            if (d->k == 'w' && xsdvalue(d, "indexTypeType", d->t, it)) {
                next(d); sfmt(&idx, "<index type=\"%s\">\n", it); elem(&idx, "name", c); options(d, &idx);
                sputs(&idx, "<indexComponents>\n<indexComponent>\n"); elem(&idx, "columnName", c); sputs(&idx, "</indexComponent>\n</indexComponents>\n</index>\n");
            }
            *u = *f = *def = *ph = *as = 0;
            if (take(d, "usage")) enumtok(d, "columnUsageType", u);
            if (take(d, "format")) enumtok(d, "columnFormatType", f);
            if (take(d, "default")) quotedtok(d, def);
            if (take(d, "physical")) quotedtok(d, ph);
            if (take(d, "as")) quotedtok(d, as);
            sfmt(&cols, "<column number=\"%d\"%s>\n", ++ncols, *as ? " type=\"PSEUDOCOLUMN\"" : ""); elem(&cols, "name", c);
            elem(&cols, "physical", ph); elem(&cols, "datatype", dt); elem(&cols, "length", len); elem(&cols, "usage", u);
            elem(&cols, "format", f); elem(&cols, "pseudoColumn", as); elem(&cols, "default", def); sputs(&cols, "</column>\n");
        }
    } while (take(d, ","));
    expect(d, ")");
    if (take(d, "type")) enumtok(d, "tableTypeType", tt);
    nodes(d, tablenode, &nd);
    *as = 0;
    if (iskw(d, "as")) {                                   /* the select runs to the statement's last "in" */
        char *in = (char *)findkw(d->p, "in", 1);
        if (!in) fail(d, "\"in\" expected");
        snprintf(as, sizeof as, "%.*s", (int)(in - d->p), d->p); d->p = in; next(d);
    }
    sfmt(&db->tables, "<table number=\"%d\"%s%s%s>\n", ++db->ntables, *tt ? " type=\"" : "", tt, *tt ? "\"" : "");
    elem(&db->tables, "name", tn); elem(&db->tables, "as", trim(as));
    wrap(&db->tables, "prejoinedTables", &pre); wrap(&db->tables, "nodes", &nd); wrap(&db->tables, "indexes", &idx);
    wrap(&db->tables, "constraints", &cons); wrap(&db->tables, "columns", &cols); sputs(&db->tables, "</table>\n");
}

/* One statement: create environment "<name>" [node "<name>" <type> [connectionstring "<s>"]]... [max_threads <n>]
 * [options "<s>"], then create database "<name>" [controller index_directory "<dir>"] <node clauses>, create table
 * and create index group [("<db>"."<owner table>")]["<db>".]"<name>" (...); each ends with in "<file>", the same. */
static void ddlstmt(Ddl *d, int first)
{
    char v[1024], w[64], a[256], own[256] = "";
    expect(d, "create");
    if (first != take(d, "environment")) fail(d, first ? "create environment must come first" : "one environment only");
    if (first) {
        Str n = {0};
        quotedtok(d, v); elem(&d->env, "name", v);
        while (take(d, "node")) {
            quotedtok(d, v); enumtok(d, "environmentNodeTypeType", w);
            sfmt(&n, "<node type=\"%s\">\n", w); elem(&n, "nodeName", v);
            if (take(d, "connectionstring")) { quotedtok(d, v); elem(&n, "connectionString", v); }
            sputs(&n, "</node>\n");
        }
        if (take(d, "max_threads")) sfmt(&d->env, "<globalSettings>\n<maxThreads>%d</maxThreads>\n</globalSettings>\n", number(d));
        if (take(d, "options")) { quotedtok(d, v); elem(&d->env, "options", v); }
        wrap(&d->env, "nodes", &n);
    } else if (take(d, "database")) {
        if (d->ndb == 32) fail(d, "too many databases");
        DdlDb *db = &d->db[d->ndb++]; Str n = {0};
        nametok(d, db->name);
        sfmt(&db->head, "<database number=\"%d\">\n", d->ndb); elem(&db->head, "name", db->name);
        if (take(d, "controller")) {
            expect(d, "index_directory"); quotedtok(d, v);
            sputs(&db->head, "<controller>\n"); elem(&db->head, "indexDirectory", v); sputs(&db->head, "</controller>\n");
        }
        nodes(d, dbnode, &n); wrap(&db->head, "nodes", &n);
    } else if (take(d, "table")) tablestmt(d);
    else if (take(d, "index")) {
        DdlDb *db = NULL;
        expect(d, "group");
        if (take(d, "(")) { nametok(d, a); db = finddb(d, a); expect(d, "."); nametok(d, own); expect(d, ")"); }
        nametok(d, a);
        if (take(d, ".")) { db = finddb(d, a); nametok(d, a); }
        group(d, db ? db : finddb(d, NULL), own, a);
    } else fail(d, "create database, table or index group expected");
    expect(d, "in"); quotedtok(d, v);
    if (first) snprintf(d->file, sizeof d->file, "%s", v);
    else if (strcmp(v, d->file)) fail(d, "all statements must be in \"%s\"", d->file);
    if (d->k) fail(d, "end of statement expected");
}

static void ddlfree(Ddl *d)
{
    free(d->env.p); d->env = (Str){0};
    for (int i = 0; i < d->ndb; i++) { free(d->db[i].head.p); free(d->db[i].groups.p); free(d->db[i].tables.p); }
    memset(d->db, 0, sizeof d->db); d->ndb = 0;
}

/* $create ...: writes the environment file the statements are in, in the form of config/Welnetix.xsd, and answers
 * one row: its environment id, or the file made for the name "$TEMPFILE$". Statements are read twice, the first
 * time for the constraints that foreign keys name. */
static int createenv(Stmt *s, char *sql)
{
    Ddl *d = calloc(1, sizeof *d); volatile int rc = -1; char path[1024], *v[1];
    const char *home = getenv("WELNETIX_HOME");
    d->diag = &s->d;
    snprintf(path, sizeof path, "%s/config/Welnetix.xsd", home ? home : ".");
    if (readfile(path, &d->xsd) != 0) diag(&s->d, E_FILE, "Environment schema \"%s\" not found", path);
    else if (setjmp(d->fail) == 0) {
        for (d->pass = 0; d->pass < 2; d->pass++) {
            ddlfree(d); d->file[0] = 0;
            for (char *st = sql, *e; *st; st = e + (*e != 0)) {
                for (e = st; *e && *e != ';'; ) e = *e == '"' || *e == '\'' ? (char *)skipquoted(e) : e + 1;
                char c = *e; *e = 0; d->p = st; next(d);
                if (d->k) ddlstmt(d, !d->file[0]);
                *e = c;
            }
        }
        Str x = {0};
        sputs(&x, "<?xml version=\"1.0\" encoding=\"utf-8\"?>\n<environment xmlns=\"Welnetix\">\n"); sputs(&x, d->env.p ? d->env.p : "");
        sputs(&x, "<databases>\n");
        for (int i = 0; i < d->ndb; i++) {
            sputs(&x, d->db[i].head.p); wrap(&x, "indexGroups", &d->db[i].groups); wrap(&x, "tables", &d->db[i].tables); sputs(&x, "</database>\n");
        }
        sputs(&x, "</databases>\n</environment>\n");
        int tmp = !strcmp(d->file, "$TEMPFILE$"), fd = -1, depth = 0;
        snprintf(path, sizeof path, "%s", tmp ? "/tmp/welnetixXXXXXX.xml" : d->file); slashes(path);
        FILE *f = tmp ? ((fd = mkstemps(path, 4)) < 0 ? NULL : fdopen(fd, "w")) : fopen(path, "w");
        if (!f) diag(&s->d, E_FILE, "Cannot write \"%s\": %s", path, strerror(errno));
        else {
            for (char *l = x.p, *e; *l; l = e + 1) {               /* a line an element, indented by its depth */
                e = strchr(l, '\n'); depth -= l[1] == '/';
                fprintf(f, "%*s%.*s\n", depth * 2, "", (int)(e - l), l);
                depth += l[1] != '/' && l[1] != '?' && !memmem(l, e - l, "</", 2);
            }
            fclose(f);
            char *real = realpath(path, NULL);
            if (tmp) v[0] = strdup(path); else asprintf(&v[0], "%d", envnumber(real));
            free(real); lines(s, "$ENVIRONMENTID", v, 1); rc = 0;
        }
        free(x.p);
    }
    ddlfree(d); free(d->xsd.p); free(d);
    return rc;
}

static int execute(Stmt *s, const char *text)
{
    Dbc *c = s->dbc;
    char *buf = strdup(text), *sql = trim(buf);
    int rc = 0; double t0 = now();
    freeresult(s); c->cancelled = 0;
    if (serverlost(c)) { s->d = c->d; free(buf); return -1; }
    int info = startsi(sql, "$STATEMENTINFO"), plan = startsi(sql, "$EXPLAINPLAN");
    pthread_mutex_lock(&lock);
    ConnInfo *k = conninfo(c->id);
    if (k && !info && !plan) { snprintf(k->sql, sizeof k->sql, "%s", sql); k->stmtstart = t0; k->retrieved = 0; }
    if (k) k->last = time(NULL);
    pthread_mutex_unlock(&lock);

    if (startsi(sql, "$ENVIRONMENTID")) s->rowcount = c->envid;
    else if (startsi(sql, "$CONNECTIONID")) s->rowcount = c->id;
    else if (startsi(sql, "$FILEID,")) {
        char f[1024]; struct stat st; snprintf(f, sizeof f, "%s", trim(sql + 8)); slashes(f);
        if (stat(f, &st) != 0) { diag(&s->d, E_FILE, "File \"%s\" not found", sql + 8); rc = -1; }
        else { char *v[1]; asprintf(&v[0], "%lu:%lu", (unsigned long)st.st_dev, (unsigned long)st.st_ino); lines(s, "$FILEID", v, 1); }
    }
    else if (startsi(sql, "$SAVEFILE,")) {                 /* $SAVEFILE,<mode>,<n>,<file>;<text> */
        char *semi = strchr(sql, ';'), *f = sql + 10;
        for (int i = 0; i < 2 && f; i++) f = strchr(f, ',') ? strchr(f, ',') + 1 : NULL;
        if (!semi || !f) { diag(&s->d, E_SQL, "$SAVEFILE needs <mode>,<n>,<file>;<text>"); rc = -1; }
        else {
            *semi = 0; char file[1024]; snprintf(file, sizeof file, "%s", f); slashes(file);
            FILE *o = fopen(file, "w");
            if (!o) { diag(&s->d, E_FILE, "Cannot write \"%s\": %s", file, strerror(errno)); rc = -1; }
            else { fputs(text + (semi + 1 - buf), o); fclose(o); s->rowcount = 0; }
        }
    }
    else if (plan) {
        WithOpts w; cutwith(sql, &w);
        char *st = w.stmtno > 0 && w.stmtno < MAXSTMTNO ? c->stmtsql[w.stmtno] : NULL;
        if (!st) { diag(&s->d, E_SQL, "No statement number %d on this connection", w.stmtno); rc = -1; }
        else {
            Str q = {0}; sputs(&q, "explain query plan "); sputs(&q, st);
            Stmt p = { .dbc = c, .row = -1 };
            if (query(&p, q.p) != 0) { s->d = p.d; rc = -1; }
            else {
                char **v = calloc(p.nrows + 3, sizeof(char *)); int n = 0;
                asprintf(&v[n++], "%.120s", st);
                for (int r = 0; r < p.nrows; r++) asprintf(&v[n++], "%.120s", p.cells[r * p.ncols + p.ncols - 1].p);
                if (strcasestr(w.opts, "COUNTS")) asprintf(&v[n++], "Rows: %ld", c->lastrows);
                lines(s, "$EXPLAINPLAN", v, n); free(v);
            }
            freeresult(&p); free(q.p);
        }
    }
    else if (info) {
        char *v[4];
        asprintf(&v[0], "Statement: %s", c->lastsql); asprintf(&v[1], "Rows: %ld", c->lastrows);
        asprintf(&v[2], "Elapsed: %.3f", c->lastelapsed); asprintf(&v[3], "Settings: %s", c->settings);
        lines(s, "$STATEMENTINFO", v, 4);
    }
    else if (startsi(sql, "SET ")) {
        char *name = trim(sql + 4), *val = name + strcspn(name, " \t=");
        char n[64]; snprintf(n, sizeof n, "%.*s", (int)(val - name), name);
        while (*val == '=' || isspace((unsigned char)*val)) val++;
        char *e = strcasestr(c->settings, n);            /* replace an earlier value of the same setting */
        if (e) { char *end = strchr(e, ';'); memmove(e, end ? end + 1 : e + strlen(e), strlen(end ? end + 1 : "") + 1); }
        size_t l = strlen(c->settings);
        snprintf(c->settings + l, sizeof c->settings - l, "%s=%s;", n, val);
        s->rowcount = 0;
    }
    else if (startsi(sql, "RECONNECT ")) {                 /* RECONNECT "<env>" [AS x] [WITH opts] */
        WithOpts w; cutwith(sql, &w);
        char *p = trim(sql + 10), env[1024];
        if (*p == '"') { const char *e = skipquoted(p); snprintf(env, sizeof env, "%.*s", (int)(e - p - 2), p + 1); p = (char *)e; }
        else { size_t n = strcspn(p, " \t"); snprintf(env, sizeof env, "%.*s", (int)n, p); p += n; }
        env[strcspn(env, "&")] = 0;
        if (openenv(c, env) != 0) { s->d = c->d; rc = -1; } else s->rowcount = 0;
    }
    else if (startsi(sql, "DROP ENVIRONMENT")) {          /* drop environment [if exists] in "<file>" */
        char f[1024]; quotedafter(sql, "in", f, sizeof f); slashes(f);
        if (unlink(f) != 0 && (errno != ENOENT || !strcasestr(sql, "IF EXISTS"))) {
            diag(&s->d, E_FILE, "Cannot drop environment \"%s\": %s", f, strerror(errno)); rc = -1;
        } else s->rowcount = 0;
    }
    else if (startsi(sql, "EXPORT ")) rc = exportsql(s, sql);
    else if (startsi(sql, "$HELPER")) rc = helper(s, sql);
    else if (startsi(sql, "$CREATE ")) rc = createenv(s, sql + 1);
    else if (startsi(sql, "UPDATE ") && (strcasestr(sql, "INDEXES") || strcasestr(sql, "STATISTICS") ||
             strcasestr(sql, "ROLLUPS") || strcasestr(sql, "POWERSEARCH") || strcasestr(sql, "DELIMITED")) &&
             !findkw(sql, "set", 0)) rc = updatetask(s, sql);
    else if (sql[0] == '$' && strspn(sql + 1, "ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz_") == strlen(sql + 1)) {
        char q[128]; snprintf(q, sizeof q, "select * from %s", sql);   /* a system table by itself */
        rc = selectsql(s, q, 0);
    }
    else if (sql[0] == '$') { diag(&s->d, E_SQL, "Command \"%.40s\" is not served by the stand-in engine", sql); rc = -1; }
    else rc = selectsql(s, sql, 0);

    pthread_mutex_lock(&lock);
    k = conninfo(c->id);
    if (k && !info && !plan) { k->stmtstart = 0; k->elapsed = now() - t0; k->retrieved = s->nrows; }
    pthread_mutex_unlock(&lock);
    if (!info && !plan) { snprintf(c->lastsql, sizeof c->lastsql, "%s", sql); c->lastelapsed = now() - t0; }
    free(buf);
    return rc;
}

/* ---------------------------------------------------------------- handles */

SQLRETURN SQL_API SQLAllocHandle(SQLSMALLINT type, SQLHANDLE in, SQLHANDLE *out)
{
    if (type == SQL_HANDLE_ENV) { Env *e = calloc(1, sizeof *e); e->odbcver = 3; *out = e; return SQL_SUCCESS; }
    if (type == SQL_HANDLE_DBC) { Dbc *c = calloc(1, sizeof *c); c->sock = -1; *out = c; return SQL_SUCCESS; }
    if (type == SQL_HANDLE_STMT) { Stmt *s = calloc(1, sizeof *s); s->dbc = in; s->row = -1; s->rowcount = -1; s->gdcol = -1; *out = s; return SQL_SUCCESS; }
    return SQL_ERROR;
}

SQLRETURN SQL_API SQLFreeHandle(SQLSMALLINT type, SQLHANDLE h)
{
    if (type == SQL_HANDLE_STMT) { Stmt *s = h; freeresult(s); free(s->params); }
    free(h);
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLFreeStmt(SQLHSTMT h, SQLUSMALLINT opt)
{
    Stmt *s = h;
    if (opt == SQL_DROP) return SQLFreeHandle(SQL_HANDLE_STMT, h);
    if (opt == SQL_CLOSE) freeresult(s);
    if (opt == SQL_RESET_PARAMS) { free(s->params); s->params = NULL; s->nparams = 0; }
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLSetEnvAttr(SQLHENV h, SQLINTEGER a, SQLPOINTER v, SQLINTEGER l) { if (a == SQL_ATTR_ODBC_VERSION) ((Env *)h)->odbcver = (int)(SQLLEN)v; return SQL_SUCCESS; }
SQLRETURN SQL_API SQLGetEnvAttr(SQLHENV h, SQLINTEGER a, SQLPOINTER v, SQLINTEGER l, SQLINTEGER *ol) { if (v) *(SQLINTEGER *)v = a == SQL_ATTR_ODBC_VERSION ? ((Env *)h)->odbcver : 0; return SQL_SUCCESS; }

SQLRETURN SQL_API SQLSetConnectAttr(SQLHDBC h, SQLINTEGER a, SQLPOINTER v, SQLINTEGER l) { return SQL_SUCCESS; }

SQLRETURN SQL_API SQLGetConnectAttr(SQLHDBC h, SQLINTEGER a, SQLPOINTER v, SQLINTEGER l, SQLINTEGER *ol)
{
    Dbc *c = h; SQLUINTEGER r = 0;
    if (a == SQL_ATTR_CONNECTION_DEAD) r = !c->db ? SQL_CD_TRUE : SQL_CD_FALSE;
    else if (a == SQL_ATTR_CURRENT_CATALOG) { if (v && l > 0) *(char *)v = 0; if (ol) *ol = 0; return SQL_SUCCESS; }
    if (v) *(SQLUINTEGER *)v = r;
    if (ol) *ol = sizeof r;
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLSetStmtAttr(SQLHSTMT h, SQLINTEGER a, SQLPOINTER v, SQLINTEGER l) { return SQL_SUCCESS; }

SQLRETURN SQL_API SQLGetStmtAttr(SQLHSTMT h, SQLINTEGER a, SQLPOINTER v, SQLINTEGER l, SQLINTEGER *ol)
{
    if (a == SQL_ATTR_APP_ROW_DESC || a == SQL_ATTR_APP_PARAM_DESC || a == SQL_ATTR_IMP_ROW_DESC || a == SQL_ATTR_IMP_PARAM_DESC) {
        if (v) *(SQLPOINTER *)v = h; if (ol) *ol = sizeof(SQLPOINTER); return SQL_SUCCESS;
    }
    return SQL_ERROR;
}

/* ---------------------------------------------------------------- connect */

/* Value of key in "k=v;k={v};..." (case-insensitive key). */
static int connvalue(const char *cs, const char *key, char *out, int n)
{
    size_t kl = strlen(key);
    for (const char *p = cs; *p; ) {
        while (*p == ';' || isspace((unsigned char)*p)) p++;
        const char *eq = strchr(p, '='); if (!eq) break;
        const char *v = eq + 1, *e;
        if (*v == '{') { v++; e = strchr(v, '}'); if (!e) e = v + strlen(v); }
        else e = v + strcspn(v, ";");
        if ((size_t)(eq - p) == kl && strncasecmp(p, key, kl) == 0) { snprintf(out, n, "%.*s", (int)(e - v), v); return 1; }
        p = *e == '}' ? e + 1 : e;
    }
    out[0] = 0;
    return 0;
}

static SQLRETURN connect_(Dbc *c, const char *cs)
{
    char env[1024], dsn[512];
    c->d.set = 0;
    if (!connvalue(cs, "ENV", env, sizeof env) && !connvalue(cs, "FILESPEC", env, sizeof env)) {
        if (connvalue(cs, "DSN", dsn, sizeof dsn)) dsnvalue(dsn, 0, "FILESPEC", env, sizeof env);
        else if (connvalue(cs, "FILEDSN", dsn, sizeof dsn)) dsnvalue(dsn, 1, "FILESPEC", env, sizeof env);
    }
    expandvars(env, sizeof env);
    if (!env[0]) { diag(&c->d, E_CONNECT, "Connection failed: no environment (ENV=, FILESPEC=, DSN= or FILEDSN=)"); return SQL_ERROR; }
    char *file = env;
    c->host[0] = 0; c->port = 0; c->sock = -1;
    if (env[0] == '[') {
        char *e = strchr(env, ']');
        if (!e) { diag(&c->d, E_CONNECT, "Connection failed: bad server part in \"%s\"", env); return SQL_ERROR; }
        *e = 0; file = e + 1;
        char *colon = strchr(env + 1, ':');
        c->port = colon ? atoi(colon + 1) : DEFAULT_PORT;
        if (colon) *colon = 0;
        snprintf(c->host, sizeof c->host, "%s", env + 1);
        if (reachserver(c, c->host, c->port) != 0) return SQL_ERROR;
    }
    file[strcspn(file, "&")] = 0;                          /* &$NO_MONITOR,SETCWD=OFF: options of the session */
    if (sqlite3_open(":memory:", &c->db) != SQLITE_OK || run(c, systables) != SQLITE_OK) {
        diag(&c->d, E_CONNECT, "Connection failed: %s", sqlite3_errmsg(c->db)); sqlite3_close(c->db); c->db = NULL; return SQL_ERROR;
    }
    fillversions(c);
    sqlite3_progress_handler(c->db, 1000, cancelcheck, c);
    sqlite3_create_function(c->db, "$retrieve_file", 2, SQLITE_UTF8, NULL, retrievefile, NULL, NULL);
    pthread_mutex_lock(&lock);
    ConnInfo *k = &conns[nconns < 512 ? nconns++ : 511];
    memset(k, 0, sizeof *k);
    c->id = k->id = nconns; k->open = 1; k->port = c->port; k->start = k->last = time(NULL);
    snprintf(k->host, sizeof k->host, "%s", c->host[0] ? c->host : "localhost");
    snprintf(k->type, sizeof k->type, "ODBC"); snprintf(k->state, sizeof k->state, "Connected");
    pthread_mutex_unlock(&lock);
    if (openenv(c, file) != 0) {
        pthread_mutex_lock(&lock); k->open = 0; pthread_mutex_unlock(&lock);
        sqlite3_close(c->db); c->db = NULL; if (c->sock >= 0) close(c->sock); c->sock = -1;
        return SQL_ERROR;
    }
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLDriverConnect(SQLHDBC h, SQLHWND w, SQLCHAR *in, SQLSMALLINT inlen, SQLCHAR *out,
                                   SQLSMALLINT outmax, SQLSMALLINT *outlen, SQLUSMALLINT completion)
{
    char *cs = instr((char *)in, inlen);
    SQLRETURN rc = connect_(h, cs);
    if (rc == SQL_SUCCESS) copystr(out, outmax, outlen, cs);
    free(cs);
    return rc;
}

SQLRETURN SQL_API SQLDisconnect(SQLHDBC h)
{
    Dbc *c = h;
    pthread_mutex_lock(&lock);
    ConnInfo *k = conninfo(c->id); if (k) { k->open = 0; snprintf(k->state, sizeof k->state, "Disconnected"); k->last = time(NULL); }
    pthread_mutex_unlock(&lock);
    for (int i = 0; i < MAXSTMTNO; i++) { free(c->stmtsql[i]); c->stmtsql[i] = NULL; }
    if (c->db) sqlite3_close_v2(c->db);
    c->db = NULL;
    if (c->sock >= 0) close(c->sock);
    c->sock = -1;
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLGetInfo(SQLHDBC h, SQLUSMALLINT type, SQLPOINTER v, SQLSMALLINT max, SQLSMALLINT *outlen)
{
    Dbc *c = h; const char *s = NULL;
    switch (type) {
    case SQL_DRIVER_NAME: s = "libwelnetixodbc.so"; break;
    case SQL_DRIVER_VER: case SQL_DBMS_VER: s = "01.00.0000"; break;
    case SQL_DRIVER_ODBC_VER: case SQL_ODBC_VER: s = "03.00"; break;
    case SQL_DBMS_NAME: s = "Welnetix"; break;
    case SQL_SERVER_NAME: s = c->host; break;
    case SQL_DATABASE_NAME: case SQL_DATA_SOURCE_NAME: s = c->envfile; break;
    case SQL_IDENTIFIER_QUOTE_CHAR: s = "\""; break;
    case SQL_CATALOG_NAME_SEPARATOR: s = "."; break;
    case SQL_SEARCH_PATTERN_ESCAPE: s = "\\"; break;
    case SQL_USER_NAME: case SQL_KEYWORDS: case SQL_CATALOG_TERM: case SQL_SCHEMA_TERM: case SQL_PROCEDURE_TERM: s = ""; break;
    case SQL_TABLE_TERM: s = "table"; break;
    case SQL_DATA_SOURCE_READ_ONLY: case SQL_NEED_LONG_DATA_LEN: case SQL_ACCESSIBLE_TABLES: case SQL_MULT_RESULT_SETS: s = "N"; break;
    case SQL_COLUMN_ALIAS: case SQL_ORDER_BY_COLUMNS_IN_SELECT: case SQL_LIKE_ESCAPE_CLAUSE: s = "Y"; break;
    }
    if (s) { copystr(v, max, outlen, s); return SQL_SUCCESS; }
    switch (type) {                                        /* SQLUSMALLINT answers */
    case SQL_MAX_DRIVER_CONNECTIONS: case SQL_MAX_CONCURRENT_ACTIVITIES: case SQL_TXN_CAPABLE:
    case SQL_CURSOR_COMMIT_BEHAVIOR: case SQL_CURSOR_ROLLBACK_BEHAVIOR: case SQL_IDENTIFIER_CASE:
    case SQL_QUOTED_IDENTIFIER_CASE: case SQL_CONCAT_NULL_BEHAVIOR: case SQL_NULL_COLLATION: case SQL_GROUP_BY:
    case SQL_CORRELATION_NAME: case SQL_NON_NULLABLE_COLUMNS: case SQL_FILE_USAGE: case SQL_MAX_COLUMN_NAME_LEN:
    case SQL_MAX_TABLE_NAME_LEN: case SQL_MAX_SCHEMA_NAME_LEN: case SQL_MAX_CATALOG_NAME_LEN: case SQL_CATALOG_LOCATION:
    case SQL_ODBC_API_CONFORMANCE: case SQL_ODBC_SQL_CONFORMANCE: case SQL_MAX_IDENTIFIER_LEN: {
        SQLUSMALLINT r = type == SQL_TXN_CAPABLE ? SQL_TC_ALL : type == SQL_IDENTIFIER_CASE || type == SQL_QUOTED_IDENTIFIER_CASE ? SQL_IC_MIXED :
                         type == SQL_GROUP_BY ? SQL_GB_GROUP_BY_CONTAINS_SELECT : type == SQL_CURSOR_COMMIT_BEHAVIOR ||
                         type == SQL_CURSOR_ROLLBACK_BEHAVIOR ? SQL_CB_PRESERVE : type >= SQL_MAX_COLUMN_NAME_LEN &&
                         type <= SQL_MAX_TABLE_NAME_LEN ? 128 : type == SQL_MAX_IDENTIFIER_LEN ? 128 : 0;
        if (v) *(SQLUSMALLINT *)v = r; if (outlen) *outlen = 2; return SQL_SUCCESS; }
    }
    SQLUINTEGER r = 0;
    if (type == SQL_GETDATA_EXTENSIONS) r = SQL_GD_ANY_COLUMN | SQL_GD_ANY_ORDER;
    if (type == SQL_TXN_ISOLATION_OPTION || type == SQL_DEFAULT_TXN_ISOLATION) r = SQL_TXN_SERIALIZABLE;
    if (type == SQL_SCROLL_OPTIONS) r = SQL_SO_FORWARD_ONLY;
    if (v) *(SQLUINTEGER *)v = r; if (outlen) *outlen = 4;
    return SQL_SUCCESS;
}

/* ---------------------------------------------------------------- statements */

SQLRETURN SQL_API SQLExecDirect(SQLHSTMT h, SQLCHAR *sql, SQLINTEGER len)
{
    Stmt *s = h; s->d.set = 0;
    char *q = instr((char *)sql, len);
    int rc = execute(s, q); free(q);
    return rc ? SQL_ERROR : SQL_SUCCESS;
}

/* Statement text from the wide entry point, as UTF-8 (the driver manager's own narrowing keeps only Latin-1). */
static char *fromwide(SQLWCHAR *w, SQLINTEGER len)
{
    if (len == SQL_NTS) for (len = 0; w && w[len]; len++) ;
    char *o = malloc(len * 3 + 1), *p = o;
    for (int i = 0; i < len; i++) {
        unsigned cp = w[i];
        if (cp >= 0xD800 && cp < 0xDC00 && i + 1 < len) cp = 0x10000 + ((cp - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (cp < 0x80) *p++ = cp;
        else if (cp < 0x800) { *p++ = 0xC0 | cp >> 6; *p++ = 0x80 | (cp & 63); }
        else if (cp < 0x10000) { *p++ = 0xE0 | cp >> 12; *p++ = 0x80 | (cp >> 6 & 63); *p++ = 0x80 | (cp & 63); }
        else { *p++ = 0xF0 | cp >> 18; *p++ = 0x80 | (cp >> 12 & 63); *p++ = 0x80 | (cp >> 6 & 63); *p++ = 0x80 | (cp & 63); }
    }
    *p = 0;
    return o;
}

SQLRETURN SQL_API SQLExecDirectW(SQLHSTMT h, SQLWCHAR *sql, SQLINTEGER len)
{
    char *q = fromwide(sql, len);
    SQLRETURN rc = SQLExecDirect(h, (SQLCHAR *)q, SQL_NTS);
    free(q);
    return rc;
}

SQLRETURN SQL_API SQLBindParameter(SQLHSTMT h, SQLUSMALLINT n, SQLSMALLINT io, SQLSMALLINT ctype, SQLSMALLINT sqltype,
                                   SQLULEN size, SQLSMALLINT digits, SQLPOINTER ptr, SQLLEN buflen, SQLLEN *ind)
{
    Stmt *s = h;
    if (n > s->nparams) { s->params = realloc(s->params, n * sizeof(Bind)); memset(s->params + s->nparams, 0, (n - s->nparams) * sizeof(Bind)); s->nparams = n; }
    s->params[n - 1] = (Bind){ ctype == SQL_C_DEFAULT ? SQL_C_CHAR : ctype, ptr, buflen, ind };
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLNumResultCols(SQLHSTMT h, SQLSMALLINT *n) { *n = (SQLSMALLINT)((Stmt *)h)->ncols; return SQL_SUCCESS; }
SQLRETURN SQL_API SQLRowCount(SQLHSTMT h, SQLLEN *n) { *n = ((Stmt *)h)->rowcount; return SQL_SUCCESS; }
SQLRETURN SQL_API SQLMoreResults(SQLHSTMT h) { return SQL_NO_DATA; }
SQLRETURN SQL_API SQLCancel(SQLHSTMT h) { Stmt *s = h; s->dbc->cancelled = 1; if (s->dbc->db) sqlite3_interrupt(s->dbc->db); return SQL_SUCCESS; }

static int colsize(Stmt *s, int i)
{
    switch (s->types[i]) {
    case SQL_INTEGER: return 10; case SQL_BIGINT: return 19; case SQL_DOUBLE: return 15;
    case SQL_TYPE_TIMESTAMP: return 19; case SQL_TYPE_DATE: return 10;
    default: return s->sizes[i] > 0 ? s->sizes[i] : 1;
    }
}

SQLRETURN SQL_API SQLColAttribute(SQLHSTMT h, SQLUSMALLINT col, SQLUSMALLINT field, SQLPOINTER str, SQLSMALLINT max,
                                  SQLSMALLINT *len, SQLLEN *num)
{
    Stmt *s = h;
    if (field == SQL_DESC_COUNT) { if (num) *num = s->ncols; return SQL_SUCCESS; }
    if (col < 1 || col > s->ncols) { diag(&s->d, E_SQL, "Column %d out of range", col); return SQL_ERROR; }
    int i = col - 1; SQLSMALLINT t = s->types[i]; SQLLEN n = 0; const char *v = NULL;
    int numeric = t == SQL_INTEGER || t == SQL_BIGINT || t == SQL_DOUBLE;
    switch (field) {
    case SQL_DESC_NAME: case SQL_DESC_LABEL: case SQL_COLUMN_NAME: case SQL_DESC_BASE_COLUMN_NAME: v = s->names[i]; break;
    case SQL_DESC_TABLE_NAME: case SQL_DESC_BASE_TABLE_NAME: case SQL_DESC_SCHEMA_NAME: case SQL_DESC_CATALOG_NAME: v = ""; break;
    case SQL_DESC_TYPE_NAME: case SQL_DESC_LOCAL_TYPE_NAME:
        v = t == SQL_INTEGER ? "INTEGER" : t == SQL_BIGINT ? "BIGINT" : t == SQL_DOUBLE ? "DOUBLE" : t == SQL_TYPE_TIMESTAMP ?
            "TIMESTAMP" : t == SQL_TYPE_DATE ? "DATE" : t == SQL_VARBINARY ? "VARBINARY" : "VARCHAR"; break;
    case SQL_DESC_LITERAL_PREFIX: case SQL_DESC_LITERAL_SUFFIX: v = numeric ? "" : "'"; break;
    case SQL_DESC_TYPE: case SQL_DESC_CONCISE_TYPE: n = t; break;
    case SQL_DESC_LENGTH: case SQL_DESC_DISPLAY_SIZE: case SQL_COLUMN_LENGTH: case SQL_COLUMN_PRECISION: case SQL_DESC_PRECISION:
    case SQL_DESC_OCTET_LENGTH: n = colsize(s, i); break;
    case SQL_DESC_SCALE: case SQL_COLUMN_SCALE: n = t == SQL_DOUBLE ? 6 : 0; break;
    case SQL_DESC_NULLABLE: case SQL_COLUMN_NULLABLE: n = SQL_NULLABLE; break;
    case SQL_DESC_UNSIGNED: n = !numeric; break;
    case SQL_DESC_SEARCHABLE: n = SQL_PRED_SEARCHABLE; break;
    case SQL_DESC_UPDATABLE: n = SQL_ATTR_READWRITE_UNKNOWN; break;
    case SQL_DESC_NUM_PREC_RADIX: n = numeric ? 10 : 0; break;
    case SQL_DESC_CASE_SENSITIVE: n = !numeric; break;
    default: n = 0;                                        /* AUTO_UNIQUE_VALUE, FIXED_PREC_SCALE, UNNAMED ... */
    }
    if (v) copystr(str, max, len, v); else if (num) *num = n;
    return SQL_SUCCESS;
}

static int parsets(const char *p, SQL_TIMESTAMP_STRUCT *t)
{
    int y = 0, mo = 0, d = 0, hh = 0, mi = 0, ss = 0;
    int n = sscanf(p, "%d-%d-%d%*[ T]%d:%d:%d", &y, &mo, &d, &hh, &mi, &ss);
    if (n < 3) return -1;
    memset(t, 0, sizeof *t);
    t->year = y; t->month = mo; t->day = d; t->hour = hh; t->minute = mi; t->second = ss;
    return 0;
}

/* Reads column col of the current row as ctype, in pieces for character and binary data. */
static SQLRETURN getdata(Stmt *s, int col, SQLSMALLINT ctype, SQLPOINTER v, SQLLEN max, SQLLEN *ind)
{
    if (s->row < 0 || s->row >= s->nrows) { diag(&s->d, E_SQL, "No current row"); return SQL_ERROR; }
    if (col < 1 || col > s->ncols) { diag(&s->d, E_SQL, "Column %d out of range", col); return SQL_ERROR; }
    Cell *x = &s->cells[s->row * s->ncols + col - 1];
    SQLSMALLINT t = s->types[col - 1];
    if (s->gdcol != col) { s->gdcol = col; s->gdoff = 0; }
    if (!x->p) { if (ind) *ind = SQL_NULL_DATA; return s->gdoff++ ? SQL_NO_DATA : SQL_SUCCESS; }
    if (ctype == SQL_C_DEFAULT)
        ctype = t == SQL_INTEGER ? SQL_C_SLONG : t == SQL_BIGINT ? SQL_C_SBIGINT : t == SQL_DOUBLE ? SQL_C_DOUBLE :
                t == SQL_TYPE_TIMESTAMP ? SQL_C_TYPE_TIMESTAMP : t == SQL_TYPE_DATE ? SQL_C_TYPE_DATE : t == SQL_VARBINARY ? SQL_C_BINARY : SQL_C_CHAR;
    if (ctype == SQL_C_CHAR || ctype == SQL_C_WCHAR || ctype == SQL_C_BINARY) {
        char *data = x->p; int len = x->len, unit = 1; SQLWCHAR *w = NULL;
        if (ctype == SQL_C_WCHAR) {                         /* UTF-8 to UTF-16 */
            w = malloc((x->len + 1) * sizeof(SQLWCHAR)); int n = 0;
            for (const unsigned char *p = (unsigned char *)x->p; *p; ) {
                unsigned cp = *p++;
                if (cp >= 0xF0 && p[0] && p[1] && p[2]) { cp = ((cp & 7) << 18) | ((p[0] & 63) << 12) | ((p[1] & 63) << 6) | (p[2] & 63); p += 3; }
                else if (cp >= 0xE0 && p[0] && p[1]) { cp = ((cp & 15) << 12) | ((p[0] & 63) << 6) | (p[1] & 63); p += 2; }
                else if (cp >= 0xC0 && p[0]) { cp = ((cp & 31) << 6) | (p[0] & 63); p += 1; }
                if (cp > 0xFFFF) { cp -= 0x10000; w[n++] = 0xD800 + (cp >> 10); w[n++] = 0xDC00 + (cp & 0x3FF); }
                else w[n++] = cp;
            }
            data = (char *)w; len = n * 2; unit = 2;
        }
        int term = ctype == SQL_C_BINARY ? 0 : unit, off = s->gdoff;
        if (off > 0 && off >= len) { free(w); return SQL_NO_DATA; }
        int left = len - off, room = max - term > 0 ? (int)(max - term) / unit * unit : 0, c = left < room ? left : room;
        if (v && max >= term) { memcpy(v, data + off, c); if (term) memset((char *)v + c, 0, term); }
        if (ind) *ind = left;
        free(w);
        s->gdoff = off + (c > 0 ? c : (left ? 0 : 1));
        if (c < left) { diag(&s->d, 0, "String data, right truncated"); memcpy(s->d.state, "01004", 6); return SQL_SUCCESS_WITH_INFO; }
        return SQL_SUCCESS;
    }
    if (s->gdoff++) return SQL_NO_DATA;
    SQLLEN n = 0;
    switch (ctype) {
    case SQL_C_SLONG: case SQL_C_LONG: case SQL_C_ULONG: *(SQLINTEGER *)v = (SQLINTEGER)strtoll(x->p, NULL, 10); n = 4; break;
    case SQL_C_SSHORT: case SQL_C_SHORT: case SQL_C_USHORT: *(SQLSMALLINT *)v = (SQLSMALLINT)atoi(x->p); n = 2; break;
    case SQL_C_BIT: case SQL_C_TINYINT: case SQL_C_STINYINT: case SQL_C_UTINYINT: *(unsigned char *)v = (unsigned char)atoi(x->p); n = 1; break;
    case SQL_C_SBIGINT: case SQL_C_UBIGINT: *(SQLBIGINT *)v = strtoll(x->p, NULL, 10); n = 8; break;
    case SQL_C_DOUBLE: *(SQLDOUBLE *)v = strtod(x->p, NULL); n = 8; break;
    case SQL_C_FLOAT: *(SQLREAL *)v = (SQLREAL)strtod(x->p, NULL); n = 4; break;
    case SQL_C_TYPE_TIMESTAMP: case SQL_C_TIMESTAMP: case SQL_C_TYPE_DATE: case SQL_C_DATE: {
        SQL_TIMESTAMP_STRUCT ts;
        if (parsets(x->p, &ts)) { diag(&s->d, E_SQL, "\"%s\" is not a date", x->p); return SQL_ERROR; }
        if (ctype == SQL_C_TYPE_DATE || ctype == SQL_C_DATE) { SQL_DATE_STRUCT *d = v; d->year = ts.year; d->month = ts.month; d->day = ts.day; n = sizeof *d; }
        else { *(SQL_TIMESTAMP_STRUCT *)v = ts; n = sizeof ts; }
        break; }
    default: diag(&s->d, E_SQL, "C type %d is not served", ctype); return SQL_ERROR;
    }
    if (ind) *ind = n;
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLGetData(SQLHSTMT h, SQLUSMALLINT col, SQLSMALLINT ctype, SQLPOINTER v, SQLLEN max, SQLLEN *ind)
{
    Stmt *s = h; s->d.set = 0;
    return getdata(s, col, ctype, v, max, ind);
}

SQLRETURN SQL_API SQLFetch(SQLHSTMT h)
{
    Stmt *s = h; s->d.set = 0;
    if (!s->ncols) { diag(&s->d, E_SQL, "No result set"); memcpy(s->d.state, "24000", 6); return SQL_ERROR; }
    if (++s->row >= s->nrows) { s->row = s->nrows; return SQL_NO_DATA; }
    s->gdcol = -1;
    return SQL_SUCCESS;
}

/* ---------------------------------------------------------------- diagnostics */

static Diag *diagof(SQLSMALLINT type, SQLHANDLE h)
{
    return type == SQL_HANDLE_ENV ? &((Env *)h)->d : type == SQL_HANDLE_DBC ? &((Dbc *)h)->d : type == SQL_HANDLE_STMT ? &((Stmt *)h)->d : NULL;
}

SQLRETURN SQL_API SQLGetDiagRec(SQLSMALLINT type, SQLHANDLE h, SQLSMALLINT rec, SQLCHAR *state, SQLINTEGER *native,
                                SQLCHAR *msg, SQLSMALLINT max, SQLSMALLINT *len)
{
    Diag *d = diagof(type, h);
    if (!d || !d->set || rec != 1) return SQL_NO_DATA;
    if (state) memcpy(state, d->state, 6);
    if (native) *native = d->native;
    copystr(msg, max, len, d->msg);
    return SQL_SUCCESS;
}

SQLRETURN SQL_API SQLGetDiagField(SQLSMALLINT type, SQLHANDLE h, SQLSMALLINT rec, SQLSMALLINT field, SQLPOINTER v,
                                  SQLSMALLINT max, SQLSMALLINT *len)
{
    Diag *d = diagof(type, h);
    if (!d) return SQL_ERROR;
    if (field == SQL_DIAG_NUMBER) { *(SQLINTEGER *)v = d->set; return SQL_SUCCESS; }
    if (field == SQL_DIAG_RETURNCODE || field == SQL_DIAG_CURSOR_ROW_COUNT || field == SQL_DIAG_ROW_COUNT) {
        if (v) *(SQLLEN *)v = field == SQL_DIAG_ROW_COUNT && type == SQL_HANDLE_STMT ? ((Stmt *)h)->rowcount : 0; return SQL_SUCCESS;
    }
    if (!d->set || rec != 1) return SQL_NO_DATA;
    switch (field) {
    case SQL_DIAG_SQLSTATE: copystr(v, max, len, d->state); break;
    case SQL_DIAG_NATIVE: *(SQLINTEGER *)v = d->native; break;
    case SQL_DIAG_MESSAGE_TEXT: copystr(v, max, len, d->msg); break;
    case SQL_DIAG_CLASS_ORIGIN: case SQL_DIAG_SUBCLASS_ORIGIN: copystr(v, max, len, "ODBC 3.0"); break;
    case SQL_DIAG_CONNECTION_NAME: case SQL_DIAG_SERVER_NAME: copystr(v, max, len, ""); break;
    default: return SQL_ERROR;
    }
    return SQL_SUCCESS;
}
