/* Stand-in support shared by hid.c and isp.c: the attached devices, read anew from the text
 * file that the environment variable HID_DEVICE_LIST names. One device a line:
 *   VID PID version answer...   (hex; answer = the bytes its feature report gives, report ID first)
 * Blank lines and lines starting with '#' are skipped. Editing the file plugs and unplugs. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define MAX_DEVICES 16
#define MAX_REPORT 64

struct device {
    unsigned short vid, pid, version;
    unsigned char answer[MAX_REPORT];
    int length;
};

/* Reads the list into devices; returns how many there are (0 when the file is missing). */
static int read_devices(struct device *devices)
{
    const char *name = getenv("HID_DEVICE_LIST");
    FILE *file = name ? fopen(name, "r") : NULL;
    char line[512];
    int count = 0;
    if (!file)
        return 0;
    while (count < MAX_DEVICES && fgets(line, sizeof line, file)) {
        struct device *d = &devices[count];
        unsigned int vid, pid, version, byte;
        int used, at;
        if (line[0] == '#' || sscanf(line, "%x %x %x%n", &vid, &pid, &version, &at) != 3)
            continue;
        memset(d, 0, sizeof *d);
        d->vid = vid; d->pid = pid; d->version = version;
        while (d->length < MAX_REPORT && sscanf(line + at, "%x%n", &byte, &used) == 1) {
            d->answer[d->length++] = byte;
            at += used;
        }
        count++;
    }
    fclose(file);
    return count;
}

/* A file beside the device list: its name with suffix appended. */
static FILE *open_beside(const char *suffix, const char *mode)
{
    char path[4096];
    snprintf(path, sizeof path, "%s%s", getenv("HID_DEVICE_LIST"), suffix);
    return fopen(path, mode);
}
