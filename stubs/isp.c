/* Stand-in for the vendor's ISP library QuasatiaUpdate.dll: only the SnxISP_* functions that
 * Functions calls. It finds the device in the HID stand-in's list (devices.h), keeps what it is
 * given, and advances the work a step each time its position is read. At 100 it writes the image
 * it received to "<list>.image" and reports 24 (success). Failure codes: 1 no password, 2 no image,
 * 3 no matching device (also when the device being flashed leaves the list during the work). */
#include <stdint.h>
#include "devices.h"

#define ISP_SUCCESS 24
#define STEP 10

static char password[64], chip[64];
static unsigned short vendor, product;
static unsigned char *image;
static unsigned short image_length;
static int device_number, position, working, finished, code;
static struct device flashing;

static int set_string(char *field, const char *value)
{
    snprintf(field, 64, "%s", value ? value : "");
    return 1;
}

int SnxISP_SetPassword(const char *value) { return set_string(password, value); }
int SnxISP_SetChipName(const char *value) { return set_string(chip, value); }
int SnxISP_SetVendorID(unsigned short vid) { vendor = vid; return 1; }
int SnxISP_SetProductID(unsigned short pid) { product = pid; return 1; }
int SnxISP_SetDevNum(int index) { device_number = index; return 1; }

int SnxISP_LoadBuffer(const unsigned char *buffer, unsigned short length)
{
    free(image);
    image = length ? malloc(length) : NULL;
    if (image)
        memcpy(image, buffer, length);
    image_length = length;
    return image != NULL;
}

/* Copies the device numbered number among those that carry vendor and product into flashing;
 * returns how many carry them. */
static int find_device(int number)
{
    struct device devices[MAX_DEVICES];
    int count = read_devices(devices), matching = 0, i;
    for (i = 0; i < count; i++) {
        if (devices[i].vid != vendor || devices[i].pid != product)
            continue;
        if (matching++ == number)
            flashing = devices[i];
    }
    return matching;
}

/* Whether the device being flashed is still in the list. */
static int still_there(void)
{
    struct device devices[MAX_DEVICES];
    int count = read_devices(devices), i;
    for (i = 0; i < count; i++)
        if (memcmp(&devices[i], &flashing, sizeof flashing) == 0)
            return 1;
    return 0;
}

static void finish(int result)
{
    working = 0;
    finished = 1;
    code = result;
}

unsigned short SnxISP_StartISP(void)
{
    position = 0;
    working = finished = 0;
    if (!password[0])
        finish(1);
    else if (!image)
        finish(2);
    else if (find_device(device_number) <= device_number)
        finish(3);
    else
        working = 1;
    return working;
}

unsigned short SnxISP_GetISPProcessPos(void)
{
    FILE *out;
    if (!working)
        return position;
    if (!still_there()) {
        finish(3);
        return position;
    }
    position += STEP;
    if (position >= 100) {
        position = 100;
        out = open_beside(".image", "wb");
        if (out) {
            fwrite(image, 1, image_length, out);
            fclose(out);
        }
        finish(ISP_SUCCESS);
    }
    return position;
}

int SnxISP_IsWorkFinished(void) { return finished; }
unsigned short SnxISP_GetLastErrorCode(void) { return code; }
