/*
 * Declares the enums a flash download tool passes to and receives from its library. These cover
 * result codes, handle codes, accuracy, region address kind, baud rate, alignment, external clock,
 * device, FAT formatting, partition kind and ROM image kind. The result code ranges do not
 * overlap: FTReturnCode stays at or below 32, FTHNDReturnCode uses multiples of 0x100 up to
 * 0x1F00, and BromReturnCode uses multiples of 0x10000.
 */
using System.Windows.Forms;

namespace ObnoNor
{
    public enum FTReturnCode
    {
        FT_OK = 0,
        /// <summary>
        /// Later members count up from here: FT_INVALID_ARGUMENTS is 2 and FT_DL_HANDLE_ERROR is 5.
        /// FT_BROM_ERROR is then set to 7, so 6 has no name.
        /// </summary>
        FT_ERROR = 1,
        FT_INVALID_ARGUMENTS,
        FT_COM_PORT_OPEN_ERR,
        FT_DA_HANDLE_ERROR,
        FT_DL_HANDLE_ERROR,
        FT_BROM_ERROR = 7,
        FT_COM_PORT_SET_TIMEOUT_ERR,
        FT_DA_NO_RESPONSE,
        FT_DA_SYNC_INCORRECT,
        FT_DA_VERSION_INCORRECT,
        FT_DA_UNKNOWN_FLASH_DEVICE,
        FT_DA_SET_EXT_CLOCK_FAIL,
        FT_DA_SET_BBCHIP_TYPE_FAIL,
        FT_DA_CHANGE_BAUDRATE_FAIL,
        FT_DA_SET_DOWNLOAD_BLOCK_FAIL,
        FT_DA_DOWNLOAD_FAIL,
        /// <summary>
        /// Counting on from 7 makes FT_DA_DOWNLOAD_FAIL 17, so setting this to 19 leaves 18
        /// unnamed. The members after it run from 20 to 25.
        /// </summary>
        FT_DA_FORMAT_FAIL = 19,
        FT_DA_FINISH_CMD_FAIL,
        FT_DA_SOC_CHECK_FAIL,
        FT_DA_BBCHIP_DSP_VER_INCORRECT,
        FT_SKIP_AUTO_FORMAT_FAT,
        FT_DA_HW_ERROR,
        FT_DA_ENABLE_WATCHDOG_FAIL,
        /// <summary>
        /// 0x20 is 32, so 26 through 31 have no name.
        /// </summary>
        FT_CALLBACK_ERROR = 0x20
    }


    /// <summary>
    /// Each code is an index shifted left by 8, so the low byte is zero. FTHND_ERROR is 0x100 and
    /// the last code is 0x1F &lt;&lt; 8 = 0x1F00.
    /// </summary>
    public enum FTHNDReturnCode
	{
		FTHND_OK = 0,
		FTHND_ERROR = 0x1 << 8,
		FTHND_NO_MEMORY = 0x2 << 8,
		FTHND_INVALID_ARGUMENTS = 0x3 << 8,
		FTHND_ILLEGAL_INDEX = 0x4 << 8,
		FTHND_HANDLE_BUSY_NOW = 0x5 << 8,
		FTHND_FILE_IS_UPDATED = 0x6 << 8,
		FTHND_FILE_IS_NOT_LOADED = 0x7 << 8,
		FTHND_FILE_LOAD_FAIL = 0x8 << 8,
		FTHND_FILE_UNLOAD_FAIL = 0x9 << 8,
		FTHND_LIST_IS_EMPTY = 0xA << 8,
		FTHND_SCAT_INCORRECT_FORMAT = 0xB << 8,
		FTHND_SCAT_ADDR_IS_NOT_WORD_ALIGN = 0xC << 8,	
		FTHND_SCAT_OFFSET_IS_NOT_WORD_ALIGN = 0xD << 8,
		FTHND_SCAT_ADDR_IS_NOT_ASCENDING_ORDER = 0xE << 8,
		FTHND_SCAT_REGION_IS_OVERLAP = 0xF << 8,
		FTHND_SCAT_JUMPTABLE_IS_NOT_ABSOLUTE_ADDR = 0x10 << 8, 
		FTHND_SCAT_NOT_RES_LOAD_REGION_INDEX = 0x11 << 8,
		FTHND_RES_MECHANISM_DISABLED = 0x12 << 8,
		FTHND_RES_NO_MATCH_IN_JUMPTABLE = 0x13 << 8,
		FTHND_RES_IS_NOT_DOWNLOAD_WITH_JUMPTABLE = 0x14 << 8,
		FTHND_RES_DOWNLOAD_SELECT_INCOMPLETE = 0x15 << 8,
		FTHND_RES_INCORRECT_FORMAT = 0x16 << 8,
		FTHND_JUMPTABLE_INCONSISTENT_WITH_SCAT = 0x17 << 8,
		FTHND_JUMPTABLE_INCORRECT_FORMAT = 0x18 << 8,
		FTHND_SCAT_ABSOLUTE_REGION_ADDR_CHANGED = 0x19 << 8,
		FTHND_UNKNOWN_BBCHIP_TYPE = 0x1A << 8,
		FTHND_UNKNOWN_CUSTOM_NAME = 0x1B << 8,
		FTHND_INPUT_BUFFER_TOO_SMALL = 0x1C << 8,
		FTHND_NO_MATCHED_DA_FOUND = 0x1D << 8,
		FTHND_RES_BASE_ADDR_NOT_MATCH = 0x1E << 8,
		FTHND_FILE_LOAD_NOT_VALID = 0x1F << 8,
	};
	
    /// <summary>
    /// Each nonzero value is the denominator of the stated accuracy, so ACCURACY_1_100 is 100 for
    /// 1/100. Zero is the automatic setting.
    /// </summary>
    public enum ACCURACY {
        ACCURACY_AUTO = 0,
        ACCURACY_1_3 = 3,     /* Accuracy 1/3 */
        ACCURACY_1_4 = 4,     /* Accuracy 1/4 */
        ACCURACY_1_10 = 10,    /* Accuracy 1/10 */
        ACCURACY_1_100 = 100,   /* Accuracy 1/100 */
        ACCURACY_1_1000 = 1000,  /* Accuracy 1/1000 */
        ACCURACY_1_10000 = 10000, /* Accuracy 1/10000 */
    };

    public enum REGION_ADDR_TYPE {
        ABSOLUTE_ADDR = 0,
        OFFSET_VALUE,
    };

    /// <summary>
    /// Values rank the rates from fastest to slowest, not the rates themselves: 921600 is 1, 115200
    /// is 4, 110 is 14, and UART_BAUD_AUTO follows as 15.
    /// </summary>
    public enum UART_BAUDRATE {
        UART_BAUD_921600 = 1,
        UART_BAUD_460800,
        UART_BAUD_230400,
        UART_BAUD_115200,
        UART_BAUD_57600,
        UART_BAUD_38400,
        UART_BAUD_19200,
        UART_BAUD_14400,
        UART_BAUD_9600,
        UART_BAUD_4800,
        UART_BAUD_2400,
        UART_BAUD_1200,
        UART_BAUD_300,
        UART_BAUD_110,
        /* Auto UART baudrate setting */
        UART_BAUD_AUTO

    };

    /// <summary>
    /// Because Alignment_Invalid is 0, a default-initialized Alignment is invalid.
    /// </summary>
    public enum Alignment {
        Alignment_Invalid = 0,
        Alignment_Block = 1,
        Alignment_Page = 2,
    };

    /// <summary>
    /// EXT_13M is 1 through EXT_52M at 4. LAST_EXT_CLOCK is another name for 4 and gives the upper
    /// bound of the range.
    /// </summary>
    public enum EXT_CLOCK {
        EXT_13M = 1,
        EXT_26M,
        EXT_39M,
        EXT_52M,
        LAST_EXT_CLOCK = EXT_52M
    };

    public enum DEVICE_INFO {
        DEVICE_TV0057A003AABD = 0,
        /// <summary>
        /// DEVICE_LAST shares 0 with the only named device, so that device is both first and last.
        /// DEVICE_UNKNOWN, at 0xff, lies outside that range.
        /// </summary>
        DEVICE_LAST = 0,
        DEVICE_UNKNOWN = 0xff
    };

    /* Format FAT option */
    public enum FORMAT_FAT_OPTION {
        FORMAT_FAT_AUTO = 0,
        FORMAT_FAT_MANUAL
    };

    public enum PartitionType {
        RAW = 0,
        YAFFS = 1,
        /// <summary>
        /// RESERVED is 0x100, well away from the small values used for RAW and YAFFS.
        /// </summary>
        RESERVED = 0x100
    };

    public enum ROM_TYPE
    {
        /// <summary>
        /// Each ROM type is a separate bit (1, 2, 4), so ORing several together still lets each one
        /// be tested on its own.
        /// </summary>
        NORMAL_ROM = 0x00000001,
        RESOURCE_BIN = 0x00000002,
        JUMPTABLE_BIN = 0x00000004,
    };
}
