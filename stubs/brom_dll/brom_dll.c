/*
 * Stand-in for the MTK flash download library (brom_dll) and the GPS chip it flashes.
 *
 * Neither the library nor a target chip can be had here. This small library offers the calls
 * that MTKHelper makes, with the structs laid out as MTKHelper marshals them. The DA and ROM
 * loads read the files they are given; FlashDownload "sends" the DA and then the ROM to a
 * simulated chip in packets of the set length, paced at the baud rate of the port setting, and
 * reports progress through the caller's callbacks. Nothing reaches a serial port or a device.
 *
 * Built by the project (src/ObnoNor.csproj) into libbrom_dll.so beside ObnoNor.exe, where Mono
 * finds it for DllImport("brom_dll.dll").
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

/* FTReturnCode (low byte), FTHNDReturnCode (bits 8-15), BromReturnCode (bits 16-23) */
#define FT_OK 0
#define FT_BROM_ERROR 7
#define FT_DA_HANDLE_ERROR 4
#define FT_DL_HANDLE_ERROR 5
#define FT_DA_DOWNLOAD_FAIL 17
#define FT_CALLBACK_ERROR 0x20
#define FTHND_OK 0
#define FTHND_NO_MEMORY (0x2 << 8)
#define FTHND_INVALID_ARGUMENTS (0x3 << 8)
#define FTHND_ILLEGAL_INDEX (0x4 << 8)
#define FTHND_FILE_LOAD_FAIL (0x8 << 8)
#define BROM_DOWNLOAD_DA_FAIL (0xA << 16)

#define STOP_FLAG 9876 /* the value a caller writes into *p_stopflag to stop a download */
#define MAX_NUM_ROM_FILES 35
#define DEFAULT_PACKET_LENGTH 256

/* The simulated target chip */
#define CHIP_DA_MAJOR_VER 3
#define CHIP_DA_MINOR_VER 0
#define CHIP_FLASH_SIZE (4u * 1024 * 1024)
#define CHIP_EXT_SRAM_SIZE 0u

typedef int _BOOL;

typedef int (*CALLBACK_INIT)(void *usr_arg);
typedef int (*CALLBACK_PROGRESS)(uint8_t finished_percentage, uint32_t sent_bytes, uint32_t total_bytes, void *usr_arg);
typedef int (*CALLBACK_FORMAT)(uint8_t finished_percentage, void *usr_arg);

typedef struct {
    uint8_t expected_da_major_ver;
    uint8_t expected_da_minor_ver;
    uint8_t da_major_ver;
    uint8_t da_minor_ver;
    int flash_device_id;
    uint32_t flash_size;
    uint32_t fat_begin_addr;
    uint32_t fat_length;
    uint32_t ext_sram_size;
} DA_REPORT_T;

typedef struct {
    union { uint8_t number; void *handle; } com;
    int baudrate;
    uint32_t ms_read_timeout;
    uint32_t ms_write_timeout;
} COM_PORT_SETTING;

typedef struct {
    char filepath[256];
    uint32_t start_addr;
    void *buf;
    uint32_t buf_len;
} DA_INFO;

typedef struct {
    int bbchip;
    int ext_clock;
    void *p_bank0_mem_cfg;
    void *p_bank1_mem_cfg;
    void *da_handle;
    CALLBACK_INIT cb_download_da_init;
    void *cb_download_da_init_arg;
    CALLBACK_PROGRESS cb_download_da;
    void *cb_download_da_arg;
    int (*cb_before_process)(DA_REPORT_T *p_da_report, void *usr_arg);
    void *cb_before_process_arg;
    void *cb_set_high_speed_baudrate;
    void *cb_set_high_speed_baudrate_arg;
    uint32_t ms_boot_timeout;
    uint32_t max_start_cmd_retry_count;
    DA_INFO da_info;
    const char *p_bbchip_name;
    void *cb_in_brom_stage;
    void *cb_in_brom_stage_arg;
    uint8_t m_baudrate_full_sync_count;
    _BOOL m_speedup_brom_baudrate;
} FLASHTOOL_ARG;

typedef struct {
    char name[64];
    uint32_t region_addr;
    int addr_type;
    uint32_t begin_addr;
    uint32_t end_addr;
    char filepath[256];
    uint32_t filesize;
    uint16_t index;
    int rom_type;
    _BOOL enable;
} ROM_INFO;

typedef struct {
    void *dl_handle;
    CALLBACK_INIT cb_download_flash_init;
    void *cb_download_flash_init_arg;
    int download_accuracy;
    CALLBACK_PROGRESS cb_download_flash;
    void *cb_download_flash_arg;
    CALLBACK_INIT cb_format_report_init;
    void *cb_format_report_init_arg;
    CALLBACK_FORMAT cb_format_report;
    void *cb_format_report_arg;
    ROM_INFO rom_info;
    _BOOL enable_tgt_res_layout_check;
    _BOOL enable_bbchip_eco_check;
    _BOOL enable_fat_format;
    struct { int option; uint32_t fat_begin_addr; uint32_t fat_length; } fmt_fat;
    _BOOL enable_wdt_timeout;
    uint16_t ms_wdt_timeout_interval;
} FLASHTOOL_DOWNLOAD_ARG;

/* A file image loaded into memory */
typedef struct {
    unsigned char *buf;
    uint32_t len;
} IMAGE;

typedef struct {
    uint32_t start_addr;
    IMAGE image;
} DA_HANDLE;

typedef struct {
    uint16_t packet_length;
    IMAGE roms[MAX_NUM_ROM_FILES];
    _BOOL enabled[MAX_NUM_ROM_FILES];
} DL_HANDLE;

static int load_image(IMAGE *image, const char *path)
{
    FILE *f;
    long size;
    unsigned char *buf;

    if (path == NULL || path[0] == '\0' || (f = fopen(path, "rb")) == NULL)
        return FTHND_FILE_LOAD_FAIL;
    if (fseek(f, 0, SEEK_END) != 0 || (size = ftell(f)) <= 0 || fseek(f, 0, SEEK_SET) != 0
        || (buf = malloc((size_t)size)) == NULL) {
        fclose(f);
        return FTHND_FILE_LOAD_FAIL;
    }
    if (fread(buf, 1, (size_t)size, f) != (size_t)size) {
        free(buf);
        fclose(f);
        return FTHND_FILE_LOAD_FAIL;
    }
    fclose(f);
    free(image->buf);
    image->buf = buf;
    image->len = (uint32_t)size;
    return FTHND_OK;
}

static void unload_image(IMAGE *image)
{
    free(image->buf);
    image->buf = NULL;
    image->len = 0;
}

int DA_Create(void **da_handle)
{
    *da_handle = calloc(1, sizeof(DA_HANDLE));
    return *da_handle ? FTHND_OK : FTHND_NO_MEMORY;
}

int DA_Destroy(void **da_handle)
{
    if (*da_handle == NULL)
        return FTHND_INVALID_ARGUMENTS;
    unload_image(&((DA_HANDLE *)*da_handle)->image);
    free(*da_handle);
    *da_handle = NULL;
    return FTHND_OK;
}

int DA_SetStartAddr(void *da_handle, uint32_t start_addr)
{
    if (da_handle == NULL)
        return FTHND_INVALID_ARGUMENTS;
    ((DA_HANDLE *)da_handle)->start_addr = start_addr;
    return FTHND_OK;
}

int DA_LoadByFilepath(void *da_handle, const char *path)
{
    if (da_handle == NULL)
        return FTHND_INVALID_ARGUMENTS;
    return load_image(&((DA_HANDLE *)da_handle)->image, path);
}

int DA_Unload(void *da_handle)
{
    if (da_handle == NULL)
        return FTHND_INVALID_ARGUMENTS;
    unload_image(&((DA_HANDLE *)da_handle)->image);
    return FTHND_OK;
}

int DL_Create(void **dl_handle)
{
    DL_HANDLE *dl = calloc(1, sizeof(DL_HANDLE));
    if (dl == NULL)
        return FTHND_NO_MEMORY;
    dl->packet_length = DEFAULT_PACKET_LENGTH;
    *dl_handle = dl;
    return FTHND_OK;
}

int DL_Destroy(void **dl_handle)
{
    DL_HANDLE *dl = *dl_handle;
    int i;

    if (dl == NULL)
        return FTHND_INVALID_ARGUMENTS;
    for (i = 0; i < MAX_NUM_ROM_FILES; i++)
        unload_image(&dl->roms[i]);
    free(dl);
    *dl_handle = NULL;
    return FTHND_OK;
}

int DL_LoadScatter(void *dl_handle, const char *path)
{
    FILE *f;

    if (dl_handle == NULL)
        return FTHND_INVALID_ARGUMENTS;
    if (path == NULL || (f = fopen(path, "r")) == NULL)
        return FTHND_FILE_LOAD_FAIL;
    fclose(f);
    return FTHND_OK;
}

int DL_SetPacketLength(void *dl_handle, uint16_t length)
{
    if (dl_handle == NULL || length == 0)
        return FTHND_INVALID_ARGUMENTS;
    ((DL_HANDLE *)dl_handle)->packet_length = length;
    return FTHND_OK;
}

int DL_Rom_LoadByFilepath(void *dl_handle, uint16_t index, const char *path)
{
    if (dl_handle == NULL)
        return FTHND_INVALID_ARGUMENTS;
    if (index >= MAX_NUM_ROM_FILES)
        return FTHND_ILLEGAL_INDEX;
    return load_image(&((DL_HANDLE *)dl_handle)->roms[index], path);
}

int DL_Rom_SetEnableAttr(void *dl_handle, uint16_t index, _BOOL attr)
{
    if (dl_handle == NULL)
        return FTHND_INVALID_ARGUMENTS;
    if (index >= MAX_NUM_ROM_FILES)
        return FTHND_ILLEGAL_INDEX;
    ((DL_HANDLE *)dl_handle)->enabled[index] = attr;
    return FTHND_OK;
}

int DL_Rom_Unload(void *dl_handle, uint16_t index)
{
    if (dl_handle == NULL)
        return FTHND_INVALID_ARGUMENTS;
    if (index >= MAX_NUM_ROM_FILES)
        return FTHND_ILLEGAL_INDEX;
    unload_image(&((DL_HANDLE *)dl_handle)->roms[index]);
    return FTHND_OK;
}

/* Bytes per second on the line: UART_BAUDRATE runs from 1 (921600) down to 14 (110); 8N1 takes
 * ten bits a byte. UART_BAUD_AUTO and unknown values run at 115200. */
static uint32_t bytes_per_second(int baudrate)
{
    static const uint32_t bauds[] = { 921600, 460800, 230400, 115200, 57600, 38400, 19200,
                                      14400, 9600, 4800, 2400, 1200, 300, 110 };
    if (baudrate >= 1 && baudrate <= 14)
        return bauds[baudrate - 1] / 10;
    return 115200 / 10;
}

/* Sends one image to the chip packet by packet. Returns 0 when all was sent, 1 when the caller
 * stopped it, 2 when the progress callback refused. */
static int send_image(const IMAGE *image, uint32_t sent_before, uint32_t total, uint16_t packet_length,
                      uint32_t rate, volatile int *p_stopflag, CALLBACK_PROGRESS cb, void *cb_arg)
{
    uint32_t offset = 0;

    while (offset < image->len) {
        uint32_t n = image->len - offset < packet_length ? image->len - offset : packet_length;
        usleep((useconds_t)((uint64_t)n * 1000000 / rate));
        offset += n;
        if (*p_stopflag == STOP_FLAG)
            return 1;
        if (cb != NULL
            && cb((uint8_t)((uint64_t)(sent_before + offset) * 100 / total), sent_before + offset, total, cb_arg) != 0)
            return 2;
    }
    return 0;
}

int FlashDownload(COM_PORT_SETTING *p_com_setting, FLASHTOOL_ARG *p_arg, FLASHTOOL_DOWNLOAD_ARG *p_dl_arg,
                  int *p_stopflag, DA_REPORT_T *p_da_report)
{
    DA_HANDLE *da;
    DL_HANDLE *dl;
    uint32_t rate, rom_total = 0, sent = 0;
    int i, ret, any_rom = 0;

    if (p_com_setting == NULL || p_arg == NULL || p_dl_arg == NULL || p_stopflag == NULL || p_da_report == NULL)
        return 2; /* FT_INVALID_ARGUMENTS */
    da = p_arg->da_handle;
    dl = p_dl_arg->dl_handle;
    if (da == NULL || da->image.buf == NULL)
        return FT_DA_HANDLE_ERROR;
    if (dl == NULL)
        return FT_DL_HANDLE_ERROR;
    for (i = 0; i < MAX_NUM_ROM_FILES; i++) {
        if (dl->enabled[i] && dl->roms[i].buf != NULL) {
            any_rom = 1;
            rom_total += dl->roms[i].len;
        }
    }
    if (!any_rom)
        return FT_DL_HANDLE_ERROR;
    rate = bytes_per_second(p_com_setting->baudrate);

    /* Boot ROM stage: the DA goes to the chip's RAM */
    if (p_arg->cb_download_da_init != NULL && p_arg->cb_download_da_init(p_arg->cb_download_da_init_arg) != 0)
        return FT_CALLBACK_ERROR;
    ret = send_image(&da->image, 0, da->image.len, dl->packet_length, rate, p_stopflag,
                     p_arg->cb_download_da, p_arg->cb_download_da_arg);
    if (ret == 1)
        return FT_BROM_ERROR | BROM_DOWNLOAD_DA_FAIL;
    if (ret == 2)
        return FT_CALLBACK_ERROR;

    /* The DA runs and reports the chip */
    memset(p_da_report, 0, sizeof(*p_da_report));
    p_da_report->expected_da_major_ver = CHIP_DA_MAJOR_VER;
    p_da_report->expected_da_minor_ver = CHIP_DA_MINOR_VER;
    p_da_report->da_major_ver = CHIP_DA_MAJOR_VER;
    p_da_report->da_minor_ver = CHIP_DA_MINOR_VER;
    p_da_report->flash_device_id = 0; /* DEVICE_TV0057A003AABD */
    p_da_report->flash_size = CHIP_FLASH_SIZE;
    p_da_report->ext_sram_size = CHIP_EXT_SRAM_SIZE;
    if (p_arg->cb_before_process != NULL && p_arg->cb_before_process(p_da_report, p_arg->cb_before_process_arg) != 0)
        return FT_CALLBACK_ERROR;

    /* DA stage: the enabled ROMs go to flash */
    if (p_dl_arg->cb_download_flash_init != NULL
        && p_dl_arg->cb_download_flash_init(p_dl_arg->cb_download_flash_init_arg) != 0)
        return FT_CALLBACK_ERROR;
    for (i = 0; i < MAX_NUM_ROM_FILES; i++) {
        if (!dl->enabled[i] || dl->roms[i].buf == NULL)
            continue;
        ret = send_image(&dl->roms[i], sent, rom_total, dl->packet_length, rate, p_stopflag,
                         p_dl_arg->cb_download_flash, p_dl_arg->cb_download_flash_arg);
        if (ret == 1)
            return FT_DA_DOWNLOAD_FAIL;
        if (ret == 2)
            return FT_CALLBACK_ERROR;
        sent += dl->roms[i].len;
    }
    return FT_OK;
}
