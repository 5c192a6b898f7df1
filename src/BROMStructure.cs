/*
 * Declares integer-backed enums that mirror values used by a boot ROM flash library: a two-state
 * boolean, the baseband chip type, and the boot ROM result codes. Each nonzero result code is a
 * small index shifted left by 16 bits.
 */
namespace ObnoNor
{
    /// <summary>
    /// Explicitly int-backed, so _FALSE is 0, _TRUE is 1, and the type occupies four bytes like a C
    /// integer boolean rather than a one-byte C# bool.
    /// </summary>
    public enum _BOOL : int
    {
        _FALSE,
        _TRUE
    }

    /// <summary>
    /// Baseband chip of the target, handed to the flash library in FLASHTOOL_ARG.
    /// </summary>
    public enum BBCHIP_TYPE : int
    {
        /// <summary>
        /// MT3301 is the only member, so it has the value 0 and is also the enum's default.
        /// </summary>
        MT3301
    }

    /// <summary>
    /// Each error keeps its index in bits 16 and up, leaving the low 16 bits zero: BROM_ERROR is
    /// 0x1 &lt;&lt; 16 = 0x10000 and BROM_NO_MEMORY is 0x20000.
    /// </summary>
    public enum BromReturnCode
    {
        BROM_OK = 0,
        BROM_ERROR = 0x1 << 16,
        BROM_NO_MEMORY = 0x2 << 16,
        BROM_INVALID_ARGUMENTS = 0x3 << 16,
        BROM_SET_COM_STATE_FAIL = 0x4 << 16,
        BROM_PURGE_COM_FAIL = 0x5 << 16,
        BROM_SET_META_REG_FAIL = 0x6 << 16,
        BROM_SET_FLASHTOOL_REG_FAIL = 0x7 << 16,
        BROM_SET_REMAP_REG_FAIL = 0x8 << 16,
        BROM_SET_MEM_WAIT_STATE_FAIL = 0x9 << 16,
        BROM_DOWNLOAD_DA_FAIL = 0xA << 16,
        BROM_CMD_START_FAIL = 0xB << 16,
        BROM_CMD_JUMP_FAIL = 0xC << 16,
        BROM_CMD_WRITE16_MEM_FAIL = 0xD << 16,
        BROM_CMD_READ16_MEM_FAIL = 0xE << 16,
        BROM_CMD_WRITE16_REG_FAIL = 0xF << 16,
        BROM_CMD_READ16_REG_FAIL = 0x10 << 16,
        BROM_CMD_CHKSUM16_MEM_FAIL = 0x11 << 16,
        BROM_CMD_WRITE32_MEM_FAIL = 0x12 << 16,
        BROM_CMD_READ32_MEM_FAIL = 0x13 << 16,
        BROM_CMD_WRITE32_REG_FAIL = 0x14 << 16,
        BROM_CMD_READ32_REG_FAIL = 0x15 << 16,
        BROM_CMD_CHKSUM32_MEM_FAIL = 0x16 << 16,
        BROM_WR16_RD16_MEM_RESULT_DIFF = 0x17 << 16,
        BROM_WR16_RD16_REG_RESULT_DIFF = 0x18 << 16,
        BROM_WR32_RD32_MEM_RESULT_DIFF = 0x19 << 16,
        BROM_WR32_RD32_REG_RESULT_DIFF = 0x1A << 16,
        BROM_CHKSUM16_MEM_RESULT_DIFF = 0x1B << 16,
        BROM_CHKSUM32_MEM_RESULT_DIFF = 0x1C << 16,
        BROM_BBCHIP_HW_VER_INCORRECT = 0x1D << 16,
        BROM_FAIL_TO_GET_BBCHIP_HW_VER = 0x1E << 16,
        BROM_SKIP_BBCHIP_HW_VER_CHECK = 0x1F << 16,
        BROM_UNKNOWN_BBCHIP = 0x20 << 16,
        BROM_UNKNOWN_TGT_BBCHIP = 0x21 << 16,
        BROM_BBCHIP_DSP_VER_INCORRECT = 0x22 << 16,
        BROM_MULTIPLE_BAUDRATE_FAIL = 0x23 << 16,
        /// <summary>
        /// This is the highest code, 0x24 &lt;&lt; 16 = 0x240000.
        /// </summary>
        BROM_JUMP_TO_NFB_DETECTION_FAIL = 0x24 << 16
    }
}
