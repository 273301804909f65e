/* Stand-in for the Windows HID stack (setupapi.dll, hid.dll, kernel32.dll) and the mouse on it:
 * only the functions that HIDFunction and Functions call. Built once as libhid.so; libsetupapi.so
 * and libkernel32.so are symlinks to it, so one copy (and one handle table) is loaded.
 * Each device of the list shows two collections of interface 0 (col01 and col03); each feature
 * report written is appended as a line of hex bytes to the file "<list>.log". */
#include <stdint.h>
#include "devices.h"

#define COLLECTIONS 2
#define MAX_HANDLES 64
#define HIDP_STATUS_SUCCESS 0x00110000

typedef struct { uint32_t data1; uint16_t data2, data3; uint8_t data4[8]; } GUID;
typedef struct { uint32_t cbSize; GUID guid; uint32_t flags; uintptr_t reserved; } SP_DEVICE_INTERFACE_DATA;
typedef struct { uint32_t size; uint16_t vid, pid, version; } HIDD_ATTRIBUTES;
typedef struct {
    uint16_t usage, usagePage, inputLength, outputLength, featureLength, reserved[17];
    uint16_t linkNodes, inputButtons, inputValues, inputIndices, outputButtons, outputValues,
        outputIndices, featureButtons, featureValues, featureIndices;
} HIDP_CAPS;

static const GUID hid_guid = { 0x4d1e55b2, 0xf16f, 0x11cf, { 0x88, 0xcb, 0x00, 0x11, 0x11, 0x00, 0x00, 0x30 } };
static struct device opened[MAX_HANDLES];
static int in_use[MAX_HANDLES];

struct snapshot { int count; struct device devices[MAX_DEVICES]; };

static void device_path(char *path, size_t size, int index, const struct device *d)
{
    snprintf(path, size, "\\\\?\\hid#vid_%04x&pid_%04x&mi_00&col%02d#7&%04x&0&0000"
             "#{4d1e55b2-f16f-11cf-88cb-001111000030}",
             d->vid, d->pid, index % COLLECTIONS ? 3 : 1, index / COLLECTIONS);
}

static struct device *device_of(void *handle)
{
    intptr_t slot = (intptr_t)handle - 1;
    return slot >= 0 && slot < MAX_HANDLES && in_use[slot] ? &opened[slot] : NULL;
}

void HidD_GetHidGuid(GUID *guid) { *guid = hid_guid; }

void *SetupDiGetClassDevsW(const GUID *guid, const void *enumerator, void *parent, uint32_t flags)
{
    struct snapshot *s = malloc(sizeof *s);
    s->count = read_devices(s->devices);
    return s;
}

int SetupDiEnumDeviceInterfaces(void *set, void *info, const GUID *guid, uint32_t index,
                                SP_DEVICE_INTERFACE_DATA *data)
{
    struct snapshot *s = set;
    if (index >= (uint32_t)(s->count * COLLECTIONS))
        return 0;
    data->guid = hid_guid;
    data->reserved = index;
    return 1;
}

/* The detail is a DWORD cbSize followed by the path in UTF-16. */
int SetupDiGetDeviceInterfaceDetailW(void *set, SP_DEVICE_INTERFACE_DATA *data, void *detail,
                                     uint32_t size, uint32_t *required, void *info)
{
    struct snapshot *s = set;
    char path[256];
    uint16_t *out = (uint16_t *)((char *)detail + 4);
    size_t length, i;
    device_path(path, sizeof path, (int)data->reserved, &s->devices[data->reserved / COLLECTIONS]);
    length = strlen(path);
    if (required)
        *required = 4 + 2 * (length + 1);
    if (!detail || size < 4 + 2 * (length + 1))
        return 0;
    for (i = 0; i <= length; i++)
        out[i] = (unsigned char)path[i];
    return 1;
}

int SetupDiDestroyDeviceInfoList(void *set) { free(set); return 1; }

void *CreateFileW(const uint16_t *name, uint32_t access, uint32_t share, void *security,
                  uint32_t disposition, uint32_t flags, void *template_file)
{
    struct device devices[MAX_DEVICES];
    char wanted[256], path[256];
    int count = read_devices(devices), i, slot;
    for (i = 0; i < 255 && name[i]; i++)
        wanted[i] = (char)name[i];
    wanted[i] = 0;
    for (i = 0; i < count * COLLECTIONS; i++) {
        device_path(path, sizeof path, i, &devices[i / COLLECTIONS]);
        if (strcmp(path, wanted) != 0)
            continue;
        for (slot = 0; slot < MAX_HANDLES; slot++)
            if (!in_use[slot]) {
                in_use[slot] = 1;
                opened[slot] = devices[i / COLLECTIONS];
                return (void *)(intptr_t)(slot + 1);
            }
    }
    return (void *)(intptr_t)-1;
}

int CloseHandle(void *handle)
{
    struct device *d = device_of(handle);
    if (d)
        in_use[d - opened] = 0;
    return d != NULL;
}

int HidD_GetAttributes(void *handle, HIDD_ATTRIBUTES *attributes)
{
    struct device *d = device_of(handle);
    if (!d)
        return 0;
    attributes->vid = d->vid;
    attributes->pid = d->pid;
    attributes->version = d->version;
    return 1;
}

int HidD_GetFeature(void *handle, unsigned char *buffer, uint32_t length)
{
    struct device *d = device_of(handle);
    if (!d)
        return 0;
    memcpy(buffer, d->answer, length < (uint32_t)d->length ? length : (uint32_t)d->length);
    return 1;
}

int HidD_SetFeature(void *handle, const unsigned char *buffer, uint32_t length)
{
    FILE *log = device_of(handle) ? open_beside(".log", "a") : NULL;
    uint32_t i;
    if (!log)
        return 0;
    for (i = 0; i < length; i++)
        fprintf(log, i ? " %02x" : "%02x", buffer[i]);
    fputc('\n', log);
    fclose(log);
    return 1;
}

/* The preparsed data is the opened device itself. */
int HidD_GetPreparsedData(void *handle, void **preparsed)
{
    *preparsed = device_of(handle);
    return *preparsed != NULL;
}

int HidD_FreePreparsedData(void *preparsed) { return 1; }

/* One feature report: as long as the device's answer, its ID the answer's first byte. */
int32_t HidP_GetCaps(struct device *preparsed, HIDP_CAPS *caps)
{
    memset(caps, 0, sizeof *caps);
    caps->featureLength = preparsed->length;
    caps->featureValues = 1;
    return HIDP_STATUS_SUCCESS;
}

/* A HIDP_VALUE_CAPS is 72 bytes; ReportID is the byte at offset 2. */
int32_t HidP_GetValueCaps(int type, unsigned char *caps, uint16_t *length, struct device *preparsed)
{
    memset(caps, 0, 72);
    caps[2] = preparsed->length ? preparsed->answer[0] : 0;
    *length = 1;
    return HIDP_STATUS_SUCCESS;
}
