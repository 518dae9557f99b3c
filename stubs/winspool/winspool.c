/*
 * Stand-in for the Windows print spooler (winspool.drv), built as libwinspool.drv.so so that
 * WindowsPrinterApi's DllImports resolve on Linux. It holds one installed printer, the default,
 * with a fixed list of bins; nothing is printed. Only the five calls WindowsPrinterApi makes.
 * Strings in and out are UTF-8 (CharSet.Auto on Linux), except the bin names, which are UTF-16.
 */
#include <errno.h>
#include <stdint.h>
#include <string.h>
#include <strings.h>

#define ERROR_INVALID_HANDLE 6
#define ERROR_INVALID_PARAMETER 87
#define ERROR_INSUFFICIENT_BUFFER 122
#define ERROR_INVALID_PRINTER_NAME 1801
#define DC_BINS 6
#define DC_BINNAMES 12
#define BIN_NAME_LENGTH 24

static const char printer_name[] = "Stand-in Printer";
static const char port_name[] = "USB001";

static const struct { uint16_t raw_kind; const char *name; } bins[] = {
    { 7, "Automatically Select" },
    { 257, "Tray 1" },
    { 258, "Tray 2 (Lower)" },
    { 4, "Manual Feed" },
    { 259, "" },
    { 260, "Large Capacity Feeder 24" },
};
#define BIN_COUNT ((int)(sizeof bins / sizeof bins[0]))

/* The head of PRINTER_INFO_2: its first four pointers, the strings following in the same buffer. */
typedef struct {
    char *pServerName;
    char *pPrinterName;
    char *pShareName;
    char *pPortName;
} PRINTER_INFO_2;

/* Each call sets errno, which .NET reads back as the last Win32 error. */
static int fail(int error)
{
    errno = error;
    return 0;
}

static int is_stand_in_printer(const char *name)
{
    return name != NULL && strcasecmp(name, printer_name) == 0;
}

int GetDefaultPrinter(char *pszBuffer, int *pcchBuffer)
{
    int needed = (int)sizeof printer_name;

    if (pcchBuffer == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    if (pszBuffer == NULL || *pcchBuffer < needed) {
        *pcchBuffer = needed;
        return fail(ERROR_INSUFFICIENT_BUFFER);
    }
    memcpy(pszBuffer, printer_name, sizeof printer_name);
    *pcchBuffer = needed;
    return 1;
}

int OpenPrinter(const char *pPrinterName, void **phPrinter, void *pDefault)
{
    (void)pDefault;
    if (phPrinter == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    *phPrinter = is_stand_in_printer(pPrinterName) ? (void *)printer_name : NULL;
    return *phPrinter != NULL ? 1 : fail(ERROR_INVALID_PRINTER_NAME);
}

int ClosePrinter(void *hPrinter)
{
    return hPrinter == printer_name ? 1 : fail(ERROR_INVALID_HANDLE);
}

int GetPrinter(void *hPrinter, unsigned int level, unsigned char *pPrinter, unsigned int cbBuf,
               unsigned int *pcbNeeded)
{
    unsigned int needed = sizeof(PRINTER_INFO_2) + sizeof printer_name + sizeof port_name;
    PRINTER_INFO_2 *info = (PRINTER_INFO_2 *)pPrinter;

    if (hPrinter != printer_name)
        return fail(ERROR_INVALID_HANDLE);
    if (level != 2 || pcbNeeded == NULL)
        return fail(ERROR_INVALID_PARAMETER);
    *pcbNeeded = needed;
    if (pPrinter == NULL || cbBuf < needed)
        return fail(ERROR_INSUFFICIENT_BUFFER);

    info->pServerName = NULL;
    info->pPrinterName = memcpy(pPrinter + sizeof(PRINTER_INFO_2), printer_name, sizeof printer_name);
    info->pShareName = NULL;
    info->pPortName = memcpy(info->pPrinterName + sizeof printer_name, port_name, sizeof port_name);
    return 1;
}

int DeviceCapabilities(const char *pDevice, const char *pPort, short fwCapability, void *pOutput,
                       void *pDevMode)
{
    (void)pPort;
    (void)pDevMode;
    if (!is_stand_in_printer(pDevice))
        return -1;

    for (int i = 0; pOutput != NULL && i < BIN_COUNT; i++) {
        if (fwCapability == DC_BINS) {
            ((uint16_t *)pOutput)[i] = bins[i].raw_kind;
        } else if (fwCapability == DC_BINNAMES) {
            /* A name fills its slot; it is NUL-terminated only when shorter. */
            uint16_t *slot = (uint16_t *)pOutput + i * BIN_NAME_LENGTH;
            memset(slot, 0, BIN_NAME_LENGTH * sizeof *slot);
            for (int c = 0; c < BIN_NAME_LENGTH && bins[i].name[c] != '\0'; c++)
                slot[c] = (unsigned char)bins[i].name[c];
        }
    }
    return fwCapability == DC_BINS || fwCapability == DC_BINNAMES ? BIN_COUNT : -1;
}
