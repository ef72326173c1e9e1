/*
 * Stand-in for the native cnwidss printer setup library that 005 (Selnevel.IJ.Setup.Net.Cnwidss)
 * declares in src/CnwidssMethod.cs (functions and structures as declared there). It simulates
 * the printers of the world file that the managed stand-ins read (format in stubs/world.xml;
 * path $SELNEVEL_STUB_WORLD, else world.xml next to this library) and shares their state folder
 * ($SELNEVEL_STUB_STATE, else state/ beside the world file; file names in stubs/StubWorld.cs):
 *   - a printer is reached at its LAN address (wired, Wi-Fi, direct, or a cableless-setup
 *     printer that joined a network, while the PC has a link) or, while the PC is joined to a
 *     cableless-setup printer's own network (ConnectCLS), at its clsIp;
 *   - it reports its band and protocol; old models (setupProtocol 1) answer NO_SUPPORT to
 *     searches with parameters and to protocol 2 requests;
 *   - it searches the access points it sees (its `sees` list, within its band, filtered by the
 *     search's SSID, channel and band);
 *   - SetInfraInfo checks and stores the settings; the printer joins the network when it sees
 *     that SSID on a band it has and the key matches (open networks need none);
 *   - ConnectCLS puts the PC's Wi-Fi adapter on the printer's network and returns the printer's
 *     address, DisConnectCLS puts it back on the network it was on;
 *   - the OS's saved Wi-Fi profiles are the world's profile elements; SaveConnectInfo appends a
 *     record to connectinfo.txt.
 * Return values: 0 success, 1 failure, 2 no support.
 */
#define _GNU_SOURCE
#include <ctype.h>
#include <dlfcn.h>
#include <errno.h>
#include <libgen.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <sys/stat.h>
#include <unistd.h>

#define OK 0
#define FAILURE 1
#define NO_SUPPORT 2

#define SSID_SIZE 32
#define KEY_SIZE 64
#define PROFILE_NAME_SIZE 256
#define IPV4_SIZE 16
#define IPV6_SIZE 46
#define MAC_SIZE 18
#define WPA2_PASS_SIZE 65
#define WPA3_PASS_SIZE 256

typedef struct {
    int Dot11InfraSupportFrequencyBand;
} TagSetupProtocolInfo;

typedef struct {
    int ProtocolVersion;
} TagSetupProtocol2Info;

typedef struct {
    int Dot11Mode;
    int DhcpState;
    char Ipv4ManualAddressStr[IPV4_SIZE];
    char Ipv4ManualNetMaskAddressStr[IPV4_SIZE];
    char Ipv4ManualRouterAddressStr[IPV4_SIZE];
    int Ipv6State;
    int Ipv6Dhcp6State;
    int Ipv6StatelessState;
    int Ipv6ManualState;
    char Ipv6ManualAddress[IPV6_SIZE];
    int Ipv6ManualPrefixlen;
    char Ipv6ManualRouterAddress[IPV6_SIZE];
    int Ipv6ManualRouterPrefixlen;
    unsigned char Dot11InfraSsid[SSID_SIZE];
    int Dot11InfraSsidLength;
    int Dot11InfraAuthentication;
    int Dot11InfraEncryption;
    int Dot11InfraChannel;
    char Dot11InfraWpaPasskey[WPA2_PASS_SIZE];
    char Dot11InfraWpaPasskey255[WPA3_PASS_SIZE];
} TagSetupInfraInfo;

typedef struct {
    int Dot11APSearchcanResultCount;
} TagSetupApSearchInfo;

typedef struct {
    unsigned char Dot11Ssid[SSID_SIZE];
    char Dot11BssidStr[MAC_SIZE];
    int Dot11Authentication;
    int Dot11Encryption;
    unsigned int Dot11Channel;
    int Dot11SignalLevel;
} TagSetupApSearchResultInfo;

typedef struct {
    char Dot11SetupBssidStr[MAC_SIZE];
} TagSetupUserDot11SetupBssid;

typedef struct {
    int HostNicIndex;
    char ProfileName[PROFILE_NAME_SIZE];
    unsigned char Dot11Ssid[SSID_SIZE];
    int Dot11Authentication;
    int Dot11Encryption;
    unsigned char Dot11Key[KEY_SIZE];
    char Dot11EncryptKey[KEY_SIZE + 1];
    int IsPassPhrase;
    int Dot11KeySize;
    int Dot11WepKeyPid;
} TagSetupProfileInfo;

/* ---- the world file: elements with their attributes (nesting is not needed here) ---- */

#define MAX_ATTRS 48

typedef struct {
    char *name;
    char *attr[MAX_ATTRS];
    char *value[MAX_ATTRS];
    int count;
} Element;

typedef struct {
    Element *items;
    int count;
} World;

/* The search a printer was last asked to run (one at a time, as on a printer). */
static struct {
    int active;
    char mac[MAC_SIZE];
    char ssid[SSID_SIZE + 1];
    int channel;
    int band;
} last_search;

static char *read_file(const char *path)
{
    FILE *f = fopen(path, "rb");
    if (f == NULL) {
        return NULL;
    }
    fseek(f, 0, SEEK_END);
    long size = ftell(f);
    fseek(f, 0, SEEK_SET);
    char *text = malloc(size + 1);
    size_t read = fread(text, 1, size, f);
    text[read] = '\0';
    fclose(f);
    return text;
}

static void decode_entities(char *s)
{
    static const char *names[] = { "&amp;", "&lt;", "&gt;", "&quot;", "&apos;" };
    static const char chars[] = { '&', '<', '>', '"', '\'' };
    char *out = s;
    while (*s) {
        int done = 0;
        for (int i = 0; i < 5 && !done; i++) {
            size_t len = strlen(names[i]);
            if (strncmp(s, names[i], len) == 0) {
                *out++ = chars[i];
                s += len;
                done = 1;
            }
        }
        if (!done) {
            *out++ = *s++;
        }
    }
    *out = '\0';
}

static void world_path(char *buf, size_t size)
{
    const char *env = getenv("SELNEVEL_STUB_WORLD");
    if (env != NULL && *env != '\0') {
        snprintf(buf, size, "%s", env);
        return;
    }
    Dl_info info;
    char self[4096] = ".";
    if (dladdr((void *)world_path, &info) != 0 && info.dli_fname != NULL) {
        snprintf(self, sizeof self, "%s", info.dli_fname);
    }
    snprintf(buf, size, "%s/world.xml", dirname(self));
}

static void state_path(char *buf, size_t size, const char *name)
{
    char dir[3072];
    const char *env = getenv("SELNEVEL_STUB_STATE");
    if (env != NULL && *env != '\0') {
        snprintf(dir, sizeof dir, "%s", env);
    } else {
        char world[4096];
        world_path(world, sizeof world);
        snprintf(dir, sizeof dir, "%s/state", dirname(world));
    }
    mkdir(dir, 0755);
    snprintf(buf, size, "%s/%s", dir, name);
}

static int load_world(World *world)
{
    char path[4096];
    world_path(path, sizeof path);
    char *text = read_file(path);
    world->items = NULL;
    world->count = 0;
    if (text == NULL) {
        return 0;
    }
    for (char *p = strchr(text, '<'); p != NULL; p = strchr(p, '<')) {
        p++;
        if (strncmp(p, "!--", 3) == 0) {
            char *end = strstr(p, "-->");
            p = end == NULL ? p + strlen(p) : end + 3;
            continue;
        }
        if (*p == '?' || *p == '!' || *p == '/') {
            continue;
        }
        Element e = { 0 };
        size_t len = strcspn(p, " \t\r\n/>");
        e.name = strndup(p, len);
        p += len;
        for (;;) {
            p += strspn(p, " \t\r\n");
            if (*p == '\0' || *p == '/' || *p == '>') {
                break;
            }
            len = strcspn(p, " \t\r\n=");
            char *name = strndup(p, len);
            p += len;
            p += strspn(p, " \t\r\n=");
            char quote = *p;
            if (quote != '"' && quote != '\'') {
                free(name);
                break;
            }
            char *end = strchr(p + 1, quote);
            if (end == NULL) {
                free(name);
                break;
            }
            if (e.count < MAX_ATTRS) {
                e.attr[e.count] = name;
                e.value[e.count] = strndup(p + 1, end - p - 1);
                decode_entities(e.value[e.count]);
                e.count++;
            } else {
                free(name);
            }
            p = end + 1;
        }
        world->items = realloc(world->items, sizeof(Element) * (world->count + 1));
        world->items[world->count++] = e;
    }
    free(text);
    return 1;
}

static void free_world(World *world)
{
    for (int i = 0; i < world->count; i++) {
        free(world->items[i].name);
        for (int j = 0; j < world->items[i].count; j++) {
            free(world->items[i].attr[j]);
            free(world->items[i].value[j]);
        }
    }
    free(world->items);
}

static const char *attr(const Element *e, const char *name)
{
    for (int i = 0; e != NULL && i < e->count; i++) {
        if (strcmp(e->attr[i], name) == 0) {
            return e->value[i];
        }
    }
    return NULL;
}

static const char *attr_or(const Element *e, const char *name, const char *fallback)
{
    const char *value = attr(e, name);
    return value == NULL ? fallback : value;
}

static int is(const char *a, const char *b)
{
    return a != NULL && b != NULL && strcmp(a, b) == 0;
}

/* ---- state files ---- */

static char *read_state(const char *name)
{
    char path[4096];
    state_path(path, sizeof path, name);
    return read_file(path);
}

static int write_state(const char *name, const char *text)
{
    char path[4096];
    state_path(path, sizeof path, name);
    if (text == NULL) {
        return unlink(path) == 0 || errno == ENOENT;
    }
    FILE *f = fopen(path, "w");
    if (f == NULL) {
        return 0;
    }
    int ok = fputs(text, f) >= 0;
    return (fclose(f) == 0) && ok;
}

static void mac_key(const char *mac, char *out)
{
    int n = 0;
    for (; mac != NULL && *mac != '\0' && n < 16; mac++) {
        if (*mac != ':' && *mac != '-') {
            out[n++] = (char)toupper((unsigned char)*mac);
        }
    }
    out[n] = '\0';
}

static int same_mac(const char *a, const char *b)
{
    char ka[17], kb[17];
    mac_key(a, ka);
    mac_key(b, kb);
    return strcmp(ka, kb) == 0;
}

static void printer_state_name(const Element *printer, const char *kind, char *buf, size_t size)
{
    char key[17];
    mac_key(attr(printer, "mac"), key);
    snprintf(buf, size, "printer-%s.%s", key, kind);
}

/* The network the printer joined by cableless setup (malloc'd), or NULL. */
static char *joined_ssid(const Element *printer)
{
    char name[64];
    printer_state_name(printer, "joined", name, sizeof name);
    return read_state(name);
}

static char *nic_ssid(const Element *nic)
{
    char name[64];
    snprintf(name, sizeof name, "nic-%s.ssid", attr_or(nic, "index", ""));
    char *ssid = read_state(name);
    if (ssid == NULL && attr(nic, "ssid") != NULL) {
        ssid = strdup(attr(nic, "ssid"));
    }
    if (ssid != NULL && *ssid == '\0') {
        free(ssid);
        ssid = NULL;
    }
    return ssid;
}

static int pc_on_lan(const World *world)
{
    for (int i = 0; i < world->count; i++) {
        const Element *nic = &world->items[i];
        if (!is(nic->name, "nic") || is(attr(nic, "enabled"), "false")) {
            continue;
        }
        if (is(attr(nic, "type"), "wifi")) {
            char *ssid = nic_ssid(nic);
            free(ssid);
            if (ssid != NULL) {
                return 1;
            }
        } else if (is(attr(nic, "connected"), "true")) {
            return 1;
        }
    }
    return 0;
}

static int on_lan(const Element *printer)
{
    const char *link = attr(printer, "link");
    if (is(link, "wired") || is(link, "wifi") || is(link, "direct")) {
        return 1;
    }
    if (is(link, "cls")) {
        char *ssid = joined_ssid(printer);
        free(ssid);
        return ssid != NULL;
    }
    return 0;
}

/* The printer answering at ip (with mac, when given). */
static const Element *find_printer(const World *world, const char *ip, const char *mac)
{
    char *connection = read_state("cls-connection");
    char cls_mac[MAC_SIZE] = "";
    if (connection != NULL) {
        char *tab = strrchr(connection, '\t');
        snprintf(cls_mac, sizeof cls_mac, "%s", tab == NULL ? "" : tab + 1);
        free(connection);
    }
    int lan = pc_on_lan(world);
    for (int i = 0; ip != NULL && i < world->count; i++) {
        const Element *p = &world->items[i];
        if (!is(p->name, "printer") || (mac != NULL && *mac != '\0' && !same_mac(mac, attr(p, "mac")))) {
            continue;
        }
        if ((lan && on_lan(p) && (is(attr(p, "ip"), ip) || is(attr(p, "ipv6"), ip)))
            || (is(attr(p, "link"), "cls") && is(attr(p, "clsIp"), ip) && same_mac(cls_mac, attr(p, "mac")))) {
            return p;
        }
    }
    return NULL;
}

static const Element *find_ap(const World *world, const char *bssid)
{
    for (int i = 0; i < world->count; i++) {
        if (is(world->items[i].name, "ap") && same_mac(attr(&world->items[i], "bssid"), bssid)) {
            return &world->items[i];
        }
    }
    return NULL;
}

/* Authentication as the printer reports it (CNWDLG: 3 none, 11 WPA/WPA2, 15 WPA3, 17 WPA2/WPA3). */
static int auth_code(const char *auth)
{
    if (auth == NULL || strcmp(auth, "None") == 0) {
        return 3;
    }
    if (strncmp(auth, "Wpa2Wpa3mix", 11) == 0) {
        return 17;
    }
    if (strncmp(auth, "Wpa3", 4) == 0) {
        return 15;
    }
    return 11;
}

static int band_has_channel(int band, int channel)
{
    return channel <= 14 ? (band & 1) != 0 : (band & 2) != 0;
}

/* The access points the printer finds in its current search, up to max (count returned). */
static int search_results(const World *world, const Element *printer, const Element **results, int max)
{
    int count = 0;
    int band = atoi(attr_or(printer, "band", "1"));
    int searched = last_search.active && same_mac(last_search.mac, attr(printer, "mac"));
    char *sees = strdup(attr_or(printer, "sees", ""));
    for (char *bssid = strtok(sees, " "); bssid != NULL && count < max; bssid = strtok(NULL, " ")) {
        const Element *ap = find_ap(world, bssid);
        int channel = ap == NULL ? 0 : atoi(attr_or(ap, "channel", "0"));
        if (ap == NULL || !band_has_channel(band, channel)) {
            continue;
        }
        if (searched && ((last_search.ssid[0] != '\0' && !is(attr(ap, "ssid"), last_search.ssid))
                         || (last_search.channel > 0 && channel != last_search.channel)
                         || (last_search.band > 0 && !band_has_channel(last_search.band, channel)))) {
            continue;
        }
        results[count++] = ap;
    }
    free(sees);
    return count;
}

/* ---- exported functions ---- */

int CNWIDSS_GetProtocolInfo(const char *ipAddress, const char *macAddress, unsigned int nicIndex, TagSetupProtocolInfo *info)
{
    World world;
    load_world(&world);
    const Element *printer = find_printer(&world, ipAddress, macAddress);
    int ret = printer == NULL ? FAILURE : OK;
    memset(info, 0, sizeof *info);
    if (printer != NULL) {
        info->Dot11InfraSupportFrequencyBand = atoi(attr_or(printer, "band", "1"));
    }
    free_world(&world);
    (void)nicIndex;
    return ret;
}

int CNWIDSS_GetProtocol2Info(const char *ipAddress, const char *macAddress, int isIpv6, TagSetupProtocol2Info *info)
{
    World world;
    load_world(&world);
    const Element *printer = find_printer(&world, ipAddress, macAddress);
    int ret = FAILURE;
    memset(info, 0, sizeof *info);
    if (printer != NULL) {
        info->ProtocolVersion = atoi(attr_or(printer, "setupProtocol", "2"));
        ret = info->ProtocolVersion < 2 ? NO_SUPPORT : OK;
    }
    free_world(&world);
    (void)isIpv6;
    return ret;
}

int CNWIDSS_GetInfraInfo(const char *ipAddress, const char *macAddress, unsigned int nicIndex, TagSetupInfraInfo *info)
{
    World world;
    load_world(&world);
    const Element *printer = find_printer(&world, ipAddress, macAddress);
    memset(info, 0, sizeof *info);
    if (printer == NULL) {
        free_world(&world);
        return FAILURE;
    }
    char name[64];
    printer_state_name(printer, "infra", name, sizeof name);
    char *stored = read_state(name);
    info->DhcpState = 1;
    info->Ipv6State = 1;
    const char *ssid = NULL;
    if (stored == NULL && is(attr(printer, "link"), "wifi")) {
        info->Dot11Mode = 4;
        ssid = attr(printer, "ssid");
    }
    for (char *line = stored == NULL ? NULL : strtok(stored, "\n"); line != NULL; line = strtok(NULL, "\n")) {
        char *value = strchr(line, '=');
        if (value == NULL) {
            continue;
        }
        *value++ = '\0';
        if (strcmp(line, "mode") == 0) info->Dot11Mode = atoi(value);
        else if (strcmp(line, "ssid") == 0) ssid = value;
        else if (strcmp(line, "auth") == 0) info->Dot11InfraAuthentication = atoi(value);
        else if (strcmp(line, "encryption") == 0) info->Dot11InfraEncryption = atoi(value);
        else if (strcmp(line, "channel") == 0) info->Dot11InfraChannel = atoi(value);
        else if (strcmp(line, "passkey") == 0) snprintf(info->Dot11InfraWpaPasskey, WPA2_PASS_SIZE, "%s", value);
        else if (strcmp(line, "passkey255") == 0) snprintf(info->Dot11InfraWpaPasskey255, WPA3_PASS_SIZE, "%s", value);
    }
    if (ssid != NULL) {
        size_t len = strlen(ssid) < SSID_SIZE ? strlen(ssid) : SSID_SIZE;
        memcpy(info->Dot11InfraSsid, ssid, len);
        info->Dot11InfraSsidLength = (int)len;
    }
    free(stored);
    free_world(&world);
    (void)nicIndex;
    return OK;
}

int CNWIDSS_SetInfraInfo(const char *ipAddress, const char *macAddress, unsigned int setFlag, TagSetupInfraInfo *info, unsigned int nicIndex)
{
    World world;
    load_world(&world);
    const Element *printer = find_printer(&world, ipAddress, macAddress);
    char ssid[SSID_SIZE + 1] = "";
    int ssidLength = info->Dot11InfraSsidLength < 0 ? 0 : (info->Dot11InfraSsidLength > SSID_SIZE ? SSID_SIZE : info->Dot11InfraSsidLength);
    memcpy(ssid, info->Dot11InfraSsid, ssidLength);
    int auth = info->Dot11InfraAuthentication;
    const char *key = auth == 15 ? info->Dot11InfraWpaPasskey255 : info->Dot11InfraWpaPasskey;
    size_t keyLength = strnlen(key, auth == 15 ? WPA3_PASS_SIZE : WPA2_PASS_SIZE);
    int valid = printer != NULL && info->Dot11Mode == 4 && ssidLength > 0
        && (auth == 3 || ((auth == 11 || auth == 17) && keyLength >= 8 && keyLength <= 64) || (auth == 15 && keyLength >= 1 && keyLength < WPA3_PASS_SIZE));
    if (!valid) {
        free_world(&world);
        return FAILURE;
    }

    char name[64], text[1024];
    printer_state_name(printer, "infra", name, sizeof name);
    snprintf(text, sizeof text, "mode=%d\nssid=%s\nauth=%d\nencryption=%d\nchannel=%d\npasskey=%.*s\npasskey255=%.*s\n",
             info->Dot11Mode, ssid, auth, info->Dot11InfraEncryption, info->Dot11InfraChannel,
             WPA2_PASS_SIZE - 1, info->Dot11InfraWpaPasskey, WPA3_PASS_SIZE - 1, info->Dot11InfraWpaPasskey255);
    write_state(name, text);

    /* The printer joins the network if it sees it on a band it has and the key opens it. */
    int joins = 0;
    int band = atoi(attr_or(printer, "band", "1"));
    char *sees = strdup(attr_or(printer, "sees", ""));
    for (char *bssid = strtok(sees, " "); bssid != NULL && !joins; bssid = strtok(NULL, " ")) {
        const Element *ap = find_ap(&world, bssid);
        if (ap != NULL && is(attr(ap, "ssid"), ssid) && band_has_channel(band, atoi(attr_or(ap, "channel", "0")))) {
            joins = auth_code(attr(ap, "auth")) == 3 ? auth == 3 : auth != 3 && is(attr_or(ap, "password", ""), key);
        }
    }
    free(sees);
    printer_state_name(printer, "joined", name, sizeof name);
    write_state(name, joins ? ssid : NULL);
    free_world(&world);
    (void)setFlag;
    (void)nicIndex;
    return OK;
}

int CNWIDSS_GetApSearchInfo(const char *ipAddress, const char *macAddress, unsigned int nicIndex, TagSetupApSearchInfo *info)
{
    World world;
    load_world(&world);
    const Element *printer = find_printer(&world, ipAddress, macAddress);
    const Element *results[64];
    info->Dot11APSearchcanResultCount = printer == NULL ? -1 : search_results(&world, printer, results, 64);
    free_world(&world);
    (void)nicIndex;
    return printer == NULL ? FAILURE : OK;
}

int CNWIDSS_GetApSearchResult(const char *ipAddress, const char *macAddress, unsigned int index, unsigned int nicIndex, TagSetupApSearchResultInfo *info)
{
    World world;
    load_world(&world);
    const Element *printer = find_printer(&world, ipAddress, macAddress);
    const Element *results[64];
    int count = printer == NULL ? 0 : search_results(&world, printer, results, 64);
    memset(info, 0, sizeof *info);
    if (index >= (unsigned int)count) {
        free_world(&world);
        return FAILURE;
    }
    const Element *ap = results[index];
    const char *ssid = attr_or(ap, "ssid", "");
    memcpy(info->Dot11Ssid, ssid, strlen(ssid) < SSID_SIZE ? strlen(ssid) : SSID_SIZE);
    snprintf(info->Dot11BssidStr, MAC_SIZE, "%s", attr_or(ap, "bssid", ""));
    info->Dot11Authentication = auth_code(attr(ap, "auth"));
    info->Dot11Encryption = atoi(attr_or(ap, "encryption", "0"));
    info->Dot11Channel = (unsigned int)atoi(attr_or(ap, "channel", "0"));
    info->Dot11SignalLevel = atoi(attr_or(ap, "signal", "0"));
    free_world(&world);
    (void)nicIndex;
    return OK;
}

int CNWIDSS_ApSearchExecuteWithParams(const char *ipAddress, const char *macAddress, const char *ssid, const char *bssid, int channel, int frequencyBand, unsigned int nicIndex)
{
    World world;
    load_world(&world);
    const Element *printer = find_printer(&world, ipAddress, macAddress);
    int ret = FAILURE;
    if (printer != NULL && atoi(attr_or(printer, "setupProtocol", "2")) < 2) {
        ret = NO_SUPPORT;
    } else if (printer != NULL) {
        last_search.active = 1;
        snprintf(last_search.mac, sizeof last_search.mac, "%s", attr_or(printer, "mac", ""));
        snprintf(last_search.ssid, sizeof last_search.ssid, "%s", ssid == NULL ? "" : ssid);
        last_search.channel = channel;
        last_search.band = frequencyBand;
        ret = OK;
    }
    free_world(&world);
    (void)bssid;
    (void)nicIndex;
    return ret;
}

int CNWIDSS_GetUserDot11SetupBssid(const char *ipAddress, const char *macAddress, int isIpv6, TagSetupUserDot11SetupBssid *info)
{
    World world;
    load_world(&world);
    const Element *printer = find_printer(&world, ipAddress, macAddress);
    memset(info, 0, sizeof *info);
    if (printer != NULL) {
        /* A printer set up through its own network reports that network's BSSID, its MAC. */
        char *joined = joined_ssid(printer);
        snprintf(info->Dot11SetupBssidStr, MAC_SIZE, "%s", joined == NULL ? "" : attr_or(printer, "mac", ""));
        free(joined);
    }
    free_world(&world);
    (void)isIpv6;
    return printer == NULL ? FAILURE : OK;
}

int CNWIDSS_ConnectCLS(int nicIndex, const char *ssid, const char *macAddress, char *ipv4Address, int ipv4AddressSize)
{
    World world;
    load_world(&world);
    const Element *printer = NULL, *nic = NULL;
    for (int i = 0; i < world.count; i++) {
        const Element *e = &world.items[i];
        if (is(e->name, "printer") && is(attr(e, "link"), "cls") && is(attr(e, "clsSsid"), ssid) && same_mac(attr(e, "mac"), macAddress)) {
            char *joined = joined_ssid(e);
            printer = joined == NULL ? e : printer;
            free(joined);
        }
        if (is(e->name, "nic") && is(attr(e, "type"), "wifi") && !is(attr(e, "enabled"), "false") && atoi(attr_or(e, "index", "-1")) == nicIndex) {
            nic = e;
        }
    }
    if (printer == NULL || nic == NULL) {
        free_world(&world);
        return FAILURE;
    }

    char name[64], text[512];
    char *previous = nic_ssid(nic);
    char *connection = read_state("cls-connection");
    if (connection == NULL) {
        snprintf(text, sizeof text, "%d\t%s\t%s", nicIndex, previous == NULL ? "" : previous, attr_or(printer, "mac", ""));
        write_state("cls-connection", text);
    }
    free(connection);
    free(previous);
    snprintf(name, sizeof name, "nic-%d.ssid", nicIndex);
    write_state(name, ssid);
    snprintf(ipv4Address, ipv4AddressSize, "%s", attr_or(printer, "clsIp", ""));
    free_world(&world);
    return OK;
}

int CNWIDSS_DisConnectCLS(void)
{
    char *connection = read_state("cls-connection");
    if (connection == NULL) {
        return FAILURE;
    }
    char *nic = strtok(connection, "\t");
    char *rest = nic == NULL ? NULL : nic + strlen(nic) + 1;
    char *tab = rest == NULL ? NULL : strchr(rest, '\t');
    if (tab != NULL) {
        *tab = '\0';
        char name[64];
        snprintf(name, sizeof name, "nic-%s.ssid", nic);
        write_state(name, rest);
    }
    free(connection);
    write_state("cls-connection", NULL);
    return tab == NULL ? FAILURE : OK;
}

static const Element *profile_at(const World *world, int index)
{
    for (int i = 0, n = 0; i < world->count; i++) {
        if (is(world->items[i].name, "profile") && n++ == index) {
            return &world->items[i];
        }
    }
    return NULL;
}

int CNWIDSS_GetProfileCount(int *count)
{
    World world;
    load_world(&world);
    *count = 0;
    while (profile_at(&world, *count) != NULL) {
        (*count)++;
    }
    free_world(&world);
    return OK;
}

int CNWIDSS_GetProfileInfo(int index, TagSetupProfileInfo *info)
{
    World world;
    load_world(&world);
    const Element *profile = profile_at(&world, index);
    memset(info, 0, sizeof *info);
    if (profile == NULL) {
        free_world(&world);
        return FAILURE;
    }
    const char *ssid = attr_or(profile, "ssid", "");
    const char *key = attr_or(profile, "key", "");
    info->HostNicIndex = atoi(attr_or(profile, "nic", "0"));
    snprintf(info->ProfileName, PROFILE_NAME_SIZE, "%s", ssid);
    memcpy(info->Dot11Ssid, ssid, strlen(ssid) < SSID_SIZE ? strlen(ssid) : SSID_SIZE);
    info->Dot11Authentication = auth_code(attr(profile, "auth"));
    info->Dot11Encryption = atoi(attr_or(profile, "encryption", "0"));
    info->Dot11KeySize = (int)(strlen(key) < KEY_SIZE ? strlen(key) : KEY_SIZE);
    memcpy(info->Dot11Key, key, info->Dot11KeySize);
    info->IsPassPhrase = 1;
    free_world(&world);
    return OK;
}

int CNWIDSS_SaveConnectInfo(const char *ipAddress, const char *macAddress, const char *serialNumber, const char *deviceID, int isIpv6)
{
    World world;
    load_world(&world);
    const Element *printer = find_printer(&world, ipAddress, macAddress);
    int ret = FAILURE;
    if (printer != NULL) {
        char *records = read_state("connectinfo.txt");
        size_t size = (records == NULL ? 0 : strlen(records)) + strlen(ipAddress) + strlen(macAddress == NULL ? "" : macAddress)
            + strlen(serialNumber == NULL ? "" : serialNumber) + strlen(deviceID == NULL ? "" : deviceID) + 8;
        char *text = malloc(size);
        snprintf(text, size, "%s%s\t%s\t%s\t%s\n", records == NULL ? "" : records, ipAddress, macAddress == NULL ? "" : macAddress,
                 serialNumber == NULL ? "" : serialNumber, deviceID == NULL ? "" : deviceID);
        ret = write_state("connectinfo.txt", text) ? OK : FAILURE;
        free(text);
        free(records);
    }
    free_world(&world);
    (void)isIpv6;
    return ret;
}
