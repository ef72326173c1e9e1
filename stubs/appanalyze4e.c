/*
 * Stand-in for the usage-analytics library that EvleBex.WPF.CrossModel.AppAnalyze imports as
 * x86\AppAnalyze4e.dll / x64\AppAnalyze4e_x64.dll (009 src/Properties/NativeMethods.cs, all
 * exports declared there). It keeps the consent (licence agreement) flag and the per-id opt-out,
 * builds the events it is given (parameter builder -> JSON), and records each sent event as one
 * JSON line in <tracking folder>/AppAnalyze4e-recorded.jsonl. Dispatch moves the recorded lines
 * to AppAnalyze4e-dispatched.jsonl, only while the agreement is on. The region comes from
 * $GAAPI_REGION, else from $LC_ALL / $LANG (e.g. ja_JP.UTF-8 -> JP). It never touches the
 * network and never stores the API secret. Mapped in by
 * stubs/EvleBex.WPF.CrossModel.AppAnalyze.dll.config (Mono dllmap).
 */
#include <errno.h>
#include <pthread.h>
#include <stdarg.h>
#include <stdio.h>
#include <sys/stat.h>
#include <time.h>
#include "utf16.h"

#define RECORDED_FILE "AppAnalyze4e-recorded.jsonl"
#define DISPATCHED_FILE "AppAnalyze4e-dispatched.jsonl"

typedef struct OptOut {
    char *id;
    int optOut;
    struct OptOut *next;
} OptOut;

typedef struct Tracker {
    char *measurementId;
    char *userId;
    int debug;
    struct Tracker *next;
} Tracker;

typedef struct Param {
    char *key;
    char *json; /* value already written as JSON */
    struct Param *next;
} Param;

typedef struct Builder {
    Param *params;
    char *built;
} Builder;

typedef struct ServiceManager {
    char *folder;
    char *version;
    int agreement;
    int optOut; /* last opt-out set for any tracker */
    int dispatchInterval;
    int active;
    char *userProperties;
    OptOut *optOuts;
    Tracker *trackers;
} ServiceManager;

static ServiceManager manager;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;
static int logLevel;
static unsigned int logSize;
static char *logFile;

static void logError(const char *fmt, ...)
{
    if (logFile == NULL || logLevel < 1)
        return;
    struct stat st;
    FILE *f = fopen(logFile, (logSize > 0 && stat(logFile, &st) == 0 && st.st_size > logSize) ? "w" : "a");
    if (f == NULL)
        return;
    va_list ap;
    va_start(ap, fmt);
    fputs("Error: ", f);
    vfprintf(f, fmt, ap);
    fputc('\n', f);
    va_end(ap);
    fclose(f);
}

static void setString(char **field, const char16 *value)
{
    free(*field);
    *field = utf16_to_utf8(value);
}

/* Appends s to the growing buffer *buf as a JSON string literal. */
static void jsonString(char **buf, size_t *len, const char *s)
{
    size_t n = strlen(s);
    *buf = realloc(*buf, *len + n * 6 + 3);
    char *p = *buf + *len;
    *p++ = '"';
    for (; *s; s++) {
        unsigned char c = (unsigned char)*s;
        if (c == '"' || c == '\\') {
            *p++ = '\\';
            *p++ = (char)c;
        } else if (c < 0x20) {
            p += sprintf(p, "\\u%04x", c);
        } else {
            *p++ = (char)c;
        }
    }
    *p++ = '"';
    *p = '\0';
    *len = (size_t)(p - *buf);
}

static void append(char **buf, size_t *len, const char *s)
{
    size_t n = strlen(s);
    *buf = realloc(*buf, *len + n + 1);
    memcpy(*buf + *len, s, n + 1);
    *len += n;
}

static char *pathIn(const char *folder, const char *name)
{
    size_t len = strlen(folder) + strlen(name) + 2;
    char *path = malloc(len);
    snprintf(path, len, "%s/%s", folder, name);
    return path;
}

static OptOut *findOptOut(const char *id)
{
    for (OptOut *o = manager.optOuts; o != NULL; o = o->next)
        if (strcmp(o->id, id) == 0)
            return o;
    return NULL;
}

void *GAAPI_GetIServiceManager(void)
{
    return &manager;
}

void GAAPI_IsvmInitialize(void *sm, const char16 *temppath, const char16 *name, const char16 *id,
                          const char16 *version, const char16 *installer)
{
    (void)sm; (void)name; (void)id; (void)installer;
    pthread_mutex_lock(&lock);
    setString(&manager.folder, temppath);
    setString(&manager.version, version);
    if (manager.folder != NULL && mkdir(manager.folder, 0755) != 0 && errno != EEXIST)
        logError("cannot create %s", manager.folder);
    pthread_mutex_unlock(&lock);
}

void *GAAPI_IsvmNewTracker(void *sm, const char16 *apisecret, const char16 *measurementid,
                           const char16 *userid, unsigned char debug)
{
    (void)sm;
    /* The secret is needed to talk to the service; with no service here it is only required. */
    if (apisecret == NULL || apisecret[0] == 0 || measurementid == NULL || measurementid[0] == 0) {
        logError("NewTracker: empty api secret or measurement id");
        return NULL;
    }
    Tracker *t = calloc(1, sizeof(Tracker));
    t->measurementId = utf16_to_utf8(measurementid);
    t->userId = utf16_to_utf8(userid);
    t->debug = debug;
    pthread_mutex_lock(&lock);
    t->next = manager.trackers;
    manager.trackers = t;
    pthread_mutex_unlock(&lock);
    return t;
}

void GAAPI_IsvmRemoveTracker(void *sm, const char16 *measurementid)
{
    (void)sm;
    char *id = utf16_to_utf8(measurementid);
    if (id == NULL)
        return;
    pthread_mutex_lock(&lock);
    for (Tracker **pt = &manager.trackers; *pt != NULL; pt = &(*pt)->next) {
        if (strcmp((*pt)->measurementId, id) == 0) {
            Tracker *t = *pt;
            *pt = t->next;
            free(t->measurementId);
            free(t->userId);
            free(t);
            break;
        }
    }
    pthread_mutex_unlock(&lock);
    free(id);
}

void GAAPI_IsvmSetOptOutSpecifyTracker(void *sm, unsigned char optOut, const char16 *measurementid)
{
    (void)sm;
    char *id = utf16_to_utf8(measurementid);
    if (id == NULL)
        return;
    pthread_mutex_lock(&lock);
    OptOut *o = findOptOut(id);
    if (o == NULL) {
        o = calloc(1, sizeof(OptOut));
        o->id = id;
        o->next = manager.optOuts;
        manager.optOuts = o;
    } else {
        free(id);
    }
    o->optOut = optOut != 0;
    manager.optOut = o->optOut;
    pthread_mutex_unlock(&lock);
}

unsigned char GAAPI_IsvmGetOptOut(void *sm)
{
    (void)sm;
    return (unsigned char)manager.optOut;
}

unsigned char GAAPI_IsvmGetLicenseAgreement(void *sm)
{
    (void)sm;
    return (unsigned char)manager.agreement;
}

void GAAPI_IsvmSetLicenseAgreement(void *sm, unsigned char agreement)
{
    (void)sm;
    manager.agreement = agreement != 0;
}

void GAAPI_IsvmSetDispatchInterval(void *sm, int interval)
{
    (void)sm;
    manager.dispatchInterval = interval;
}

/* Moves every recorded event to the dispatched file, only while the agreement is on. */
void GAAPI_IsvmDispatch(void *sm, int timeout)
{
    (void)sm; (void)timeout;
    pthread_mutex_lock(&lock);
    if (!manager.agreement || manager.folder == NULL) {
        pthread_mutex_unlock(&lock);
        return;
    }
    manager.active = 1;
    char *recorded = pathIn(manager.folder, RECORDED_FILE);
    char *dispatched = pathIn(manager.folder, DISPATCHED_FILE);
    FILE *in = fopen(recorded, "r");
    if (in != NULL) {
        FILE *out = fopen(dispatched, "a");
        if (out == NULL) {
            logError("cannot open %s", dispatched);
            fclose(in);
        } else {
            char chunk[4096];
            size_t n;
            while ((n = fread(chunk, 1, sizeof chunk, in)) > 0)
                fwrite(chunk, 1, n, out);
            fclose(in);
            if (fclose(out) == 0)
                remove(recorded);
        }
    }
    free(recorded);
    free(dispatched);
    manager.active = 0;
    pthread_mutex_unlock(&lock);
}

unsigned char GAAPI_IsvmIsActive(void *sm)
{
    (void)sm;
    return (unsigned char)manager.active;
}

void *GAAPI_CreateParameterBuilder(void)
{
    return calloc(1, sizeof(Builder));
}

void GAAPI_DeleteParameterBuilder(void *pb)
{
    Builder *b = pb;
    if (b == NULL)
        return;
    for (Param *p = b->params, *next; p != NULL; p = next) {
        next = p->next;
        free(p->key);
        free(p->json);
        free(p);
    }
    free(b->built);
    free(b);
}

static void *setParam(Builder *b, const char16 *key, char *json)
{
    char *k = utf16_to_utf8(key);
    if (b == NULL || k == NULL) {
        free(k);
        free(json);
        return NULL;
    }
    Param **pp = &b->params;
    while (*pp != NULL && strcmp((*pp)->key, k) != 0)
        pp = &(*pp)->next;
    if (*pp == NULL) {
        *pp = calloc(1, sizeof(Param));
        (*pp)->key = k;
    } else {
        free(k);
        free((*pp)->json);
    }
    (*pp)->json = json;
    return b;
}

void *GAAPI_PbSetParamString(void *pb, const char16 *key, const char16 *value)
{
    char *v = utf16_to_utf8(value), *json = NULL;
    size_t len = 0;
    jsonString(&json, &len, v != NULL ? v : "");
    free(v);
    return setParam(pb, key, json);
}

void *GAAPI_PbSetParamNumber(void *pb, const char16 *key, const unsigned long long *value)
{
    char *json = malloc(24);
    snprintf(json, 24, "%llu", value != NULL ? *value : 0ULL);
    return setParam(pb, key, json);
}

void *GAAPI_PbSetParamBoolean(void *pb, const char16 *key, const unsigned char *value)
{
    return setParam(pb, key, strdup(value != NULL && *value ? "true" : "false"));
}

/* Builds the builder's parameters into a JSON object; the text stays owned by the builder. */
void *GAAPI_DbBuild(void *pb)
{
    Builder *b = pb;
    if (b == NULL)
        return NULL;
    char *json = NULL;
    size_t len = 0;
    append(&json, &len, "{");
    for (Param *p = b->params; p != NULL; p = p->next) {
        if (p != b->params)
            append(&json, &len, ",");
        jsonString(&json, &len, p->key);
        append(&json, &len, ":");
        append(&json, &len, p->json);
    }
    append(&json, &len, "}");
    free(b->built);
    b->built = json;
    return json;
}

void GAAPI_IsvmSetUserproperties(void *sm, void *param)
{
    (void)sm;
    pthread_mutex_lock(&lock);
    free(manager.userProperties);
    manager.userProperties = param != NULL ? strdup(param) : NULL;
    pthread_mutex_unlock(&lock);
}

void *GAAPI_IsvmGetUserproperties(void *sm)
{
    (void)sm;
    return manager.userProperties;
}

/* Records one event for the tracker; refused while the tracker's id is opted out. */
unsigned char GAAPI_TrackerSend(void *tracker, void *table, void *userProperties)
{
    Tracker *t = tracker;
    unsigned char ok = 0;
    if (t == NULL || table == NULL)
        return 0;
    pthread_mutex_lock(&lock);
    OptOut *o = findOptOut(t->measurementId);
    if (o != NULL && o->optOut) {
        logError("TrackerSend: %s is opted out", t->measurementId);
    } else if (manager.folder == NULL) {
        logError("TrackerSend: not initialized");
    } else {
        char stamp[32], *line = NULL;
        size_t len = 0;
        time_t now = time(NULL);
        strftime(stamp, sizeof stamp, "%Y-%m-%dT%H:%M:%SZ", gmtime(&now));
        append(&line, &len, "{\"time\":");
        jsonString(&line, &len, stamp);
        append(&line, &len, ",\"measurement_id\":");
        jsonString(&line, &len, t->measurementId);
        if (t->userId != NULL) {
            append(&line, &len, ",\"user_id\":");
            jsonString(&line, &len, t->userId);
        }
        if (manager.version != NULL) {
            append(&line, &len, ",\"version\":");
            jsonString(&line, &len, manager.version);
        }
        append(&line, &len, t->debug ? ",\"debug\":true,\"event\":" : ",\"debug\":false,\"event\":");
        append(&line, &len, table);
        append(&line, &len, ",\"user_properties\":");
        append(&line, &len, userProperties != NULL ? userProperties
                          : manager.userProperties != NULL ? manager.userProperties : "{}");
        append(&line, &len, "}\n");
        char *recorded = pathIn(manager.folder, RECORDED_FILE);
        FILE *f = fopen(recorded, "a");
        if (f != NULL) {
            ok = fputs(line, f) >= 0;
            ok = fclose(f) == 0 && ok;
        }
        if (!ok)
            logError("cannot write %s", recorded);
        free(recorded);
        free(line);
    }
    pthread_mutex_unlock(&lock);
    return ok;
}

/* Region name for RegionInfo: $GAAPI_REGION, else the territory of $LC_ALL / $LANG. */
unsigned char GAAPI_IsvmGetRegion(void *sm, char16 *region)
{
    (void)sm;
    const char *r = getenv("GAAPI_REGION");
    char buf[16];
    if (r == NULL || *r == '\0') {
        const char *locale = getenv("LC_ALL");
        if (locale == NULL || *locale == '\0')
            locale = getenv("LANG");
        const char *u = locale != NULL ? strchr(locale, '_') : NULL;
        if (u == NULL)
            return 0;
        size_t n = strcspn(u + 1, ".@");
        if (n == 0 || n >= sizeof buf)
            return 0;
        memcpy(buf, u + 1, n);
        buf[n] = '\0';
        r = buf;
    }
    /* The caller's StringBuilder has its default capacity of 16 characters. */
    size_t i = 0;
    for (; r[i] != '\0' && i < 15; i++)
        region[i] = (unsigned char)r[i];
    region[i] = 0;
    return 1;
}

void GAAPI_setLogLevel(int level)
{
    logLevel = level;
}

void GAAPI_setLogSize(unsigned int size)
{
    logSize = size;
}

void GAAPI_setLogFile(const char16 *path)
{
    pthread_mutex_lock(&lock);
    setString(&logFile, path);
    pthread_mutex_unlock(&lock);
}
