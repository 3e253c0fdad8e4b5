/*
 * Stand-in for the COM runtime's activation (CoCreateInstance, which Mono calls from "ole32.dll")
 * and for the native media library and its host, not the real ones: NDI sources come from
 * VH_NDI_SOURCES, the overlay lock and layer only keep what they are given, the audio filters keep
 * typed properties without processing sound, the cursor is VH_CURSOR, camera users come from /proc,
 * audio pairs from VH_AUDIO_FOR_VIDEO, and the ping tester times real TCP connects.
 */
#include <ctype.h>
#include <dirent.h>
#include <errno.h>
#include <limits.h>
#include <netdb.h>
#include <poll.h>
#include <pthread.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>
#include <unistd.h>

typedef int32_t HRESULT;
typedef uint16_t *BSTR;
typedef struct { uint32_t d1; uint16_t d2, d3; uint8_t d4[8]; } GUID;

#define S_OK 0
#define E_NOTIMPL ((HRESULT) 0x80004001)
#define E_NOINTERFACE ((HRESULT) 0x80004002)
#define E_POINTER ((HRESULT) 0x80004003)
#define E_INVALIDARG ((HRESULT) 0x80070057)
#define REGDB_E_CLASSNOTREG ((HRESULT) 0x80040154)

static const GUID IID_IUnknown = {0x00000000, 0x0000, 0x0000, {0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const GUID IID_INdiEnum = {0x4EB20683, 0x6B68, 0x46FB, {0x9F, 0xA0, 0x23, 0x76, 0xAD, 0x01, 0x2E, 0x11}};
static const GUID IID_IOverlayLock = {0x92ECA94C, 0xB2BC, 0x40F1, {0xB9, 0xD2, 0x94, 0xF3, 0xDF, 0x6E, 0x9E, 0x65}};
static const GUID IID_IVHCOMConfigMap = {0x6F521300, 0xA740, 0x43AB, {0xBE, 0xA2, 0xBD, 0x3D, 0x62, 0xCC, 0x39, 0x8D}};
static const GUID IID_IXSplitGameSourceWebOverlayLayer = {0x709D124C, 0xF003, 0x49C2, {0xBA, 0xBB, 0x45, 0x87, 0xAD, 0xBA, 0x38, 0x93}};
static const GUID IID_IXSplitGameSourceWebOverlayFrame = {0x9D4C4582, 0xF3D3, 0x4CCF, {0xBD, 0x89, 0xF2, 0xE7, 0x5D, 0x21, 0xC3, 0xA4}};
static const GUID IID_IXSplitHelpers = {0x701CE257, 0x2A4E, 0x48D2, {0xB9, 0xC8, 0xEC, 0xA9, 0xB1, 0x55, 0x19, 0x6A}};
static const GUID IID_IXSplitPingTester = {0xF4D7F09D, 0x001F, 0x4035, {0x85, 0xA8, 0x8F, 0x64, 0x42, 0x16, 0x44, 0x7E}};
static const GUID CLSID_NdiSource = {0x789D0C00, 0x3FE5, 0x4F86, {0x8C, 0x8B, 0x48, 0x33, 0x7E, 0x86, 0x62, 0x8E}};
static const GUID CLSID_OverlayLock = {0xB312F784, 0xE2A1, 0x4F99, {0x8F, 0x2A, 0x0B, 0x12, 0x46, 0x3E, 0x31, 0xDC}};
static const GUID CLSID_VHAudioDSP = {0x61B5180C, 0xCF9D, 0x40C1, {0x9E, 0x86, 0x2F, 0xEA, 0x84, 0x87, 0x94, 0x81}};
static const GUID CLSID_VHAudioDelay = {0xC723ED1E, 0xC0C8, 0x4FE6, {0xA5, 0xA4, 0x49, 0x31, 0x94, 0x30, 0x3D, 0xB6}};
static const GUID CLSID_VHAudioGain = {0xB1367E5A, 0x7B46, 0x44F8, {0xB8, 0xDD, 0xAE, 0xA9, 0x73, 0x56, 0x1E, 0x75}};

/* Every object starts with this: its vtable, its reference count, the one interface it answers
 * beside IUnknown, and what to free with it. */
typedef struct Obj Obj;
struct Obj { void **vt; long refs; const GUID *iid; void (*done)(Obj *); };

static int Is(const GUID *a, const GUID *b) { return !memcmp(a, b, sizeof *a); }

static HRESULT QueryInterface(Obj *o, const GUID *iid, void **ppv)
{
    if (!Is(iid, &IID_IUnknown) && !Is(iid, o->iid)) {
        *ppv = NULL;
        return E_NOINTERFACE;
    }
    __atomic_add_fetch(&o->refs, 1, __ATOMIC_SEQ_CST);
    *ppv = o;
    return S_OK;
}

static uint32_t AddRef(Obj *o) { return __atomic_add_fetch(&o->refs, 1, __ATOMIC_SEQ_CST); }

static uint32_t Release(Obj *o)
{
    long n = __atomic_sub_fetch(&o->refs, 1, __ATOMIC_SEQ_CST);
    if (n == 0) {
        if (o->done)
            o->done(o);
        free(o);
    }
    return n;
}

static HRESULT NotImpl(void) { return E_NOTIMPL; }

/* Calls AddRef (slot 1) or Release (slot 2) of an object that may live on the other side. */
#define CALL(o, slot) ((uint32_t (*)(Obj *)) (o)->vt[slot])(o)

#define IUNKNOWN (void *) QueryInterface, (void *) AddRef, (void *) Release
#define IDISPATCH IUNKNOWN, (void *) NotImpl, (void *) NotImpl, (void *) NotImpl, (void *) NotImpl

static Obj *New(size_t size, void **vt, const GUID *iid, void (*done)(Obj *))
{
    Obj *o = calloc(1, size);
    o->vt = vt;
    o->refs = 1;
    o->iid = iid;
    o->done = done;
    return o;
}

/* In BSTRs are UTF-16 with a 0 word; this gives a malloc'd UTF-8 copy ("" for a null BSTR). */
static char *Utf8(const uint16_t *s)
{
    size_t n = 0;
    while (s && s[n])
        n++;
    char *r = malloc(3 * n + 1), *p = r;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n)
            c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        int more = c < 0x80 ? 0 : c < 0x800 ? 1 : c < 0x10000 ? 2 : 3;
        *p++ = more ? (0xFF << (7 - more) & 0xFF) | c >> 6 * more : c;
        while (more--)
            *p++ = 0x80 | (c >> 6 * more & 0x3F);
    }
    *p = 0;
    return r;
}

/* Out BSTRs: malloc'd with a 4-byte byte-length prefix, UTF-16, a 0 word; Mono frees them. */
static BSTR Bstr(const char *s)
{
    size_t len = strlen(s), n = 0;
    uint32_t *block = malloc(4 + 4 * len + 2);
    BSTR r = (BSTR) (block + 1);
    for (const unsigned char *p = (const unsigned char *) s; *p;) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        c &= more ? 0x3F >> more : 0x7F;
        for (; more && *p; more--)
            c = c << 6 | (*p++ & 0x3F);
        if (c >= 0x10000)
            r[n++] = 0xD800 + ((c - 0x10000) >> 10), c = 0xDC00 + (c & 0x3FF);
        r[n++] = c;
    }
    r[n] = 0;
    *block = 2 * n;
    return r;
}

/* NDI source enumeration: the network's sources are VH_NDI_SOURCES. */
typedef struct { Obj o; int started; } Ndi;

static HRESULT EnumStart(Ndi *n) { n->started = 1; return S_OK; }
static HRESULT EnumStop(Ndi *n) { n->started = 0; return S_OK; }

static HRESULT EnumGetList(Ndi *n, BSTR *list)
{
    const char *sources = getenv("VH_NDI_SOURCES");
    *list = Bstr(n->started && sources ? sources : "");
    return S_OK;
}

static void *NdiVt[] = {IUNKNOWN, (void *) EnumStart, (void *) EnumStop, (void *) EnumGetList};

/* Overlay lock: keeps the window handle it is given. */
typedef struct { Obj o; int64_t hwnd; } Lock;

static HRESULT Init(Lock *l, int64_t hwnd)
{
    if (!hwnd)
        return E_INVALIDARG;
    l->hwnd = hwnd;
    return S_OK;
}

static void *LockVt[] = {IDISPATCH, (void *) Init};

/* Audio filters: typed properties by key; a key is found only under the type it was written as. */
enum { U32, I64, U64, STR, RECT, SIZE, POINT };
typedef struct Prop { struct Prop *next; char *key; int type; int64_t v[4]; char *str; } Prop;
typedef struct { Obj o; Prop *props; Obj *map; } Filter;

static Prop *Find(Filter *f, BSTR key, int type, int add)
{
    char *k = Utf8(key);
    Prop *p = f->props;
    while (p && (p->type != type || strcmp(p->key, k)))
        p = p->next;
    if (p || !add) {
        free(k);
        return p;
    }
    p = calloc(1, sizeof *p);
    p->key = k;
    p->type = type;
    p->next = f->props;
    return f->props = p;
}

static HRESULT GetInts(Filter *f, BSTR key, int type, int count, int **out)
{
    Prop *p = Find(f, key, type, 0);
    if (!p)
        return E_INVALIDARG;
    for (int i = 0; i < count; i++)
        *out[i] = (int) p->v[i];
    return S_OK;
}

static HRESULT PutInts(Filter *f, BSTR key, int type, int count, const int *in)
{
    Prop *p = Find(f, key, type, 1);
    for (int i = 0; i < count; i++)
        p->v[i] = in[i];
    return S_OK;
}

#define SCALAR(NAME, T, TYPE) \
    static HRESULT get_##NAME(Filter *f, BSTR key, T *v) \
    { \
        Prop *p = Find(f, key, TYPE, 0); \
        if (!p) \
            return E_INVALIDARG; \
        *v = (T) p->v[0]; \
        return S_OK; \
    } \
    static HRESULT set_##NAME(Filter *f, BSTR key, T v) { Find(f, key, TYPE, 1)->v[0] = (int64_t) v; return S_OK; }
SCALAR(PropertyU32, uint32_t, U32)
SCALAR(Property64, int64_t, I64)
SCALAR(PropertyU64, uint64_t, U64)

static HRESULT get_PropertyStr(Filter *f, BSTR key, BSTR *v)
{
    Prop *p = Find(f, key, STR, 0);
    if (!p)
        return E_INVALIDARG;
    *v = Bstr(p->str);
    return S_OK;
}

static HRESULT set_PropertyStr(Filter *f, BSTR key, BSTR v)
{
    Prop *p = Find(f, key, STR, 1);
    free(p->str);
    p->str = Utf8(v);
    return S_OK;
}

static HRESULT get_PropertyRect(Filter *f, BSTR key, int *l, int *t, int *r, int *b) { return GetInts(f, key, RECT, 4, (int *[]) {l, t, r, b}); }
static HRESULT put_PropertyRect(Filter *f, BSTR key, int l, int t, int r, int b) { return PutInts(f, key, RECT, 4, (int[]) {l, t, r, b}); }
static HRESULT get_PropertySize(Filter *f, BSTR key, int *cx, int *cy) { return GetInts(f, key, SIZE, 2, (int *[]) {cx, cy}); }
static HRESULT put_PropertySize(Filter *f, BSTR key, int cx, int cy) { return PutInts(f, key, SIZE, 2, (int[]) {cx, cy}); }
static HRESULT get_PropertyPoint(Filter *f, BSTR key, int *x, int *y) { return GetInts(f, key, POINT, 2, (int *[]) {x, y}); }
static HRESULT put_PropertyPoint(Filter *f, BSTR key, int x, int y) { return PutInts(f, key, POINT, 2, (int[]) {x, y}); }

static HRESULT put_PropertyMap(Filter *f, Obj *map)
{
    if (!map)
        return E_POINTER;
    CALL(map, 1);
    if (f->map)
        CALL(f->map, 2);
    f->map = map;
    return S_OK;
}

static void FilterDone(Obj *o)
{
    Filter *f = (Filter *) o;
    if (f->map)
        CALL(f->map, 2);
    for (Prop *p = f->props, *next; p; p = next) {
        next = p->next;
        free(p->key);
        free(p->str);
        free(p);
    }
}

static void *FilterVt[] = {IDISPATCH,
    (void *) get_PropertyU32, (void *) set_PropertyU32, (void *) get_Property64, (void *) set_Property64,
    (void *) get_PropertyU64, (void *) set_PropertyU64, (void *) get_PropertyStr, (void *) set_PropertyStr,
    (void *) get_PropertyRect, (void *) put_PropertyRect, (void *) get_PropertySize, (void *) put_PropertySize,
    (void *) get_PropertyPoint, (void *) put_PropertyPoint, (void *) put_PropertyMap};

/* Overlay layer: keeps its settings and position; coordinates are mapped against that position. */
typedef struct { Obj o; int settings[3]; int pos[4]; } Layer;

#define SETTING(NAME, I) \
    static HRESULT get_##NAME(Layer *l, int *v) { *v = l->settings[I]; return S_OK; } \
    static HRESULT put_##NAME(Layer *l, int v) { l->settings[I] = v; return S_OK; }
SETTING(Order, 0)
SETTING(Visible, 1)
SETTING(Transparent, 2)

static HRESULT get_Position(Layer *l, int *x, int *y, int *w, int *h)
{
    *x = l->pos[0], *y = l->pos[1], *w = l->pos[2], *h = l->pos[3];
    return S_OK;
}

static HRESULT put_Position(Layer *l, int x, int y, int w, int h)
{
    l->pos[0] = x, l->pos[1] = y, l->pos[2] = w, l->pos[3] = h;
    return S_OK;
}

static void *FrameVt[] = {IUNKNOWN};

static HRESULT GetFrame(Layer *l, Obj **frame)
{
    *frame = New(sizeof(Obj), FrameVt, &IID_IXSplitGameSourceWebOverlayFrame, NULL);
    return S_OK;
}

static HRESULT MapCoordsScreenToOverlay(Layer *l, int *x, int *y)
{
    *x -= l->pos[0], *y -= l->pos[1];
    return S_OK;
}

/* The cursor is a device: its screen point is VH_CURSOR, "x,y", else 0,0. */
static HRESULT GetOverlayCursorCoords(Layer *l, int *x, int *y)
{
    const char *cursor = getenv("VH_CURSOR");
    *x = *y = 0;
    if (cursor)
        sscanf(cursor, "%d,%d", x, y);
    return MapCoordsScreenToOverlay(l, x, y);
}

static HRESULT ChannelMapCoordsScreenToOverlay(Layer *l, BSTR channel, int *x, int *y, int64_t hwndBackup)
{
    return channel && *channel ? MapCoordsScreenToOverlay(l, x, y) : E_INVALIDARG;
}

static HRESULT ChannelGetOverlayCursorCoords(Layer *l, BSTR channel, int *x, int *y, int64_t hwndBackup)
{
    return channel && *channel ? GetOverlayCursorCoords(l, x, y) : E_INVALIDARG;
}

static void *LayerVt[] = {IUNKNOWN, (void *) get_Order, (void *) put_Order, (void *) get_Visible, (void *) put_Visible,
    (void *) get_Transparent, (void *) put_Transparent, (void *) get_Position, (void *) put_Position, (void *) GetFrame,
    (void *) MapCoordsScreenToOverlay, (void *) GetOverlayCursorCoords, (void *) ChannelMapCoordsScreenToOverlay,
    (void *) ChannelGetOverlayCursorCoords};

/* Helpers: a camera moniker is a device path; the list names the processes that hold it open. */
static HRESULT GetCameraUsedProcessListForMoniker(Obj *h, BSTR moniker, BSTR *list)
{
    char *path = Utf8(moniker), *real = realpath(path, NULL), *names = NULL, file[PATH_MAX], link[PATH_MAX], name[64];
    size_t size;
    if (!*path) {
        free(path);
        return E_INVALIDARG;
    }
    FILE *out = open_memstream(&names, &size);
    DIR *proc = opendir("/proc");
    for (struct dirent *p; (p = readdir(proc));) {
        snprintf(file, sizeof file, "/proc/%s/fd", p->d_name);
        DIR *fds = isdigit(*p->d_name) ? opendir(file) : NULL;
        int holds = 0;
        for (struct dirent *f; fds && !holds && (f = readdir(fds));) {
            snprintf(file, sizeof file, "/proc/%s/fd/%s", p->d_name, f->d_name);
            ssize_t n = readlink(file, link, sizeof link - 1);
            holds = n > 0 && (link[n] = 0, !strcmp(link, real ? real : path));
        }
        if (fds)
            closedir(fds);
        snprintf(file, sizeof file, "/proc/%s/comm", p->d_name);
        FILE *comm = holds ? fopen(file, "r") : NULL;
        if (comm && fgets(name, sizeof name, comm))
            fprintf(out, "%s%.*s", ftell(out) ? "," : "", (int) strcspn(name, "\n"), name);
        if (comm)
            fclose(comm);
    }
    closedir(proc);
    fclose(out);
    *list = Bstr(names);
    free(names);
    free(real);
    free(path);
    return S_OK;
}

/* Capture devices are devices: the video=audio pairs, separated by ';', are VH_AUDIO_FOR_VIDEO. */
static HRESULT GetAssociatedAudioSourceForVideo(Obj *h, BSTR video, BSTR *audio)
{
    const char *pairs = getenv("VH_AUDIO_FOR_VIDEO");
    char *v = Utf8(video), *copy = strdup(pairs ? pairs : ""), *found = "", *eq, *rest;
    for (char *e = strtok_r(copy, ";", &rest); e; e = strtok_r(NULL, ";", &rest))
        if ((eq = strchr(e, '=')) && (*eq = 0, !strcmp(e, v))) {
            found = eq + 1;
            break;
        }
    *audio = Bstr(found);
    free(copy);
    free(v);
    return S_OK;
}

static void *HelpersVt[] = {IDISPATCH, (void *) GetCameraUsedProcessListForMoniker, (void *) GetAssociatedAudioSourceForVideo};

/* Ping tester: each test, by Id, times TCP connects to its URL's host and port on a thread of its own. */
typedef struct Pinger Pinger;
typedef struct Test {
    struct Test *next;
    Pinger *pinger;
    char *id, host[256], port[16];
    int timeout, interval, stop, joined;
    pthread_t thread;
    uint32_t count, last, errors, errorLast, sum, min, max, jitterSum;
} Test;
struct Pinger { Obj o; Test *tests; pthread_mutex_t lock; pthread_cond_t wake; };

/* One connect: gives its round trip in milliseconds, and sets *err to 0 or the errno of the failure. */
static uint32_t Connect(Test *t, int *err)
{
    struct addrinfo hints = {.ai_socktype = SOCK_STREAM}, *ai;
    struct timespec a, b;
    socklen_t len = sizeof *err;
    if (getaddrinfo(t->host, t->port, &hints, &ai)) {
        *err = EHOSTUNREACH; /* getaddrinfo sets no errno: a host that can't be resolved can't be reached */
        return 0;
    }
    clock_gettime(CLOCK_MONOTONIC, &a);
    int s = socket(ai->ai_family, SOCK_STREAM | SOCK_NONBLOCK, 0);
    struct pollfd pfd = {s, POLLOUT, 0};
    *err = 0;
    if (connect(s, ai->ai_addr, ai->ai_addrlen) && errno != EINPROGRESS)
        *err = errno;
    else if (poll(&pfd, 1, t->timeout) < 1)
        *err = ETIMEDOUT;
    else
        getsockopt(s, SOL_SOCKET, SO_ERROR, err, &len);
    clock_gettime(CLOCK_MONOTONIC, &b);
    close(s);
    freeaddrinfo(ai);
    return (b.tv_sec - a.tv_sec) * 1000 + (b.tv_nsec - a.tv_nsec) / 1000000;
}

static void *Run(void *arg)
{
    Test *t = arg;
    Pinger *p = t->pinger;
    pthread_mutex_lock(&p->lock);
    do {
        pthread_mutex_unlock(&p->lock);
        int err;
        uint32_t ms = Connect(t, &err);
        pthread_mutex_lock(&p->lock);
        if (err)
            t->errors++, t->errorLast = err;
        else {
            if (t->count)
                t->jitterSum += ms > t->last ? ms - t->last : t->last - ms;
            t->min = !t->count || ms < t->min ? ms : t->min;
            t->max = ms > t->max ? ms : t->max;
            t->count++, t->sum += ms, t->last = ms;
        }
        if (!t->interval)
            break;
        struct timespec until;
        clock_gettime(CLOCK_REALTIME, &until);
        until.tv_sec += t->interval / 1000 + (until.tv_nsec + t->interval % 1000 * 1000000L) / 1000000000;
        until.tv_nsec = (until.tv_nsec + t->interval % 1000 * 1000000L) % 1000000000;
        while (!t->stop && pthread_cond_timedwait(&p->wake, &p->lock, &until) != ETIMEDOUT)
            ;
    } while (!t->stop);
    pthread_mutex_unlock(&p->lock);
    return NULL;
}

static Test *FindTest(Pinger *p, BSTR id)
{
    char *k = Utf8(id);
    Test *t = p->tests;
    while (t && strcmp(t->id, k))
        t = t->next;
    free(k);
    return t;
}

static void Halt(Test *t)
{
    pthread_mutex_lock(&t->pinger->lock);
    t->stop = 1;
    pthread_cond_broadcast(&t->pinger->wake);
    pthread_mutex_unlock(&t->pinger->lock);
    if (!t->joined)
        pthread_join(t->thread, NULL);
    t->joined = 1;
}

/* The port comes from the URL, else from its scheme; Timeout and interval are milliseconds. */
static HRESULT Start(Pinger *p, BSTR id, BSTR url, int timeout, int interval)
{
    char *u = Utf8(url), *host = strstr(u, "://");
    const char *port = !strncasecmp(u, "http:", 5) ? "80" : !strncasecmp(u, "https:", 6) ? "443" : !strncasecmp(u, "rtmp:", 5) ? "1935" : "";
    Test *t = calloc(1, sizeof *t), *old = FindTest(p, id);
    host = host ? host + 3 : u;
    size_t n = strcspn(host, ":/"), len = strlen(port);
    if (host[n] == ':')
        port = host + n + 1, len = strcspn(port, "/");
    snprintf(t->host, sizeof t->host, "%.*s", (int) n, host);
    snprintf(t->port, sizeof t->port, "%.*s", (int) len, port);
    free(u);
    if (!*t->host || !*t->port) {
        free(t);
        return E_INVALIDARG;
    }
    t->pinger = p, t->timeout = timeout, t->interval = interval;
    if (old) {
        Halt(old);
        t->next = old->next, t->id = old->id;
        *old = *t;
        free(t);
        t = old;
    } else {
        t->id = Utf8(id), t->next = p->tests;
        p->tests = t;
    }
    pthread_create(&t->thread, NULL, Run, t);
    return S_OK;
}

/* Stop ends the pinging and keeps the stats readable. */
static HRESULT Stop(Pinger *p, BSTR id)
{
    Test *t = FindTest(p, id);
    if (!t)
        return E_INVALIDARG;
    Halt(t);
    return S_OK;
}

static HRESULT GetStats(Pinger *p, BSTR id, uint32_t *count, uint32_t *last, uint32_t *errors, uint32_t *errorLast,
    uint32_t *sum, uint32_t *min, uint32_t *max, float *avg, float *jitter)
{
    Test *t = FindTest(p, id);
    if (!t)
        return E_INVALIDARG;
    pthread_mutex_lock(&p->lock);
    *count = t->count, *last = t->last, *errors = t->errors, *errorLast = t->errorLast;
    *sum = t->sum, *min = t->min, *max = t->max;
    *avg = t->count ? (float) t->sum / t->count : 0;
    *jitter = t->count > 1 ? (float) t->jitterSum / (t->count - 1) : 0;
    pthread_mutex_unlock(&p->lock);
    return S_OK;
}

static void PingerDone(Obj *o)
{
    Pinger *p = (Pinger *) o;
    for (Test *t = p->tests, *next; t; t = next) {
        next = t->next;
        Halt(t);
        free(t->id);
        free(t);
    }
    pthread_mutex_destroy(&p->lock);
    pthread_cond_destroy(&p->wake);
}

static void *PingerVt[] = {IUNKNOWN, (void *) Start, (void *) Stop, (void *) GetStats};

/* The host's part: hands a caller a new overlay layer, helpers or ping tester object, by interface. */
HRESULT GetHostObject(const GUID *iid, void **ppv)
{
    if (Is(iid, &IID_IXSplitGameSourceWebOverlayLayer))
        *ppv = New(sizeof(Layer), LayerVt, iid, NULL);
    else if (Is(iid, &IID_IXSplitHelpers))
        *ppv = New(sizeof(Obj), HelpersVt, iid, NULL);
    else if (Is(iid, &IID_IXSplitPingTester)) {
        Pinger *p = (Pinger *) New(sizeof(Pinger), PingerVt, iid, PingerDone);
        pthread_mutex_init(&p->lock, NULL);
        pthread_cond_init(&p->wake, NULL);
        *ppv = p;
    }
    else {
        *ppv = NULL;
        return E_NOINTERFACE;
    }
    return S_OK;
}

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **ppv)
{
    Obj *o;
    if (Is(clsid, &CLSID_NdiSource))
        o = New(sizeof(Ndi), NdiVt, &IID_INdiEnum, NULL);
    else if (Is(clsid, &CLSID_OverlayLock))
        o = New(sizeof(Lock), LockVt, &IID_IOverlayLock, NULL);
    else if (Is(clsid, &CLSID_VHAudioDSP) || Is(clsid, &CLSID_VHAudioDelay) || Is(clsid, &CLSID_VHAudioGain))
        o = New(sizeof(Filter), FilterVt, &IID_IVHCOMConfigMap, FilterDone);
    else {
        *ppv = NULL;
        return REGDB_E_CLASSNOTREG;
    }
    HRESULT hr = QueryInterface(o, iid, ppv);
    Release(o);
    return hr;
}
