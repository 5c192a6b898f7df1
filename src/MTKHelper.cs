/*
 * Wraps a native flashing library for one download session. The constructor creates a DA handle
 * and a DL handle, and the load methods fill them from a DA file, a scatter file and a ROM image.
 * The Set methods pack those handles, port settings and caller-supplied callbacks into the
 * argument structs that GPSDownload passes to FlashDownload. Both handles are instance state
 * shared by every native call, and disposal unloads and destroys them. The nested structs mirror
 * native layouts field by field and are passed by reference, so their order and fixed buffer sizes
 * must stay as declared, while static helpers split a native return code into its byte fields and
 * map it to an enum name.
 */
using System;
using System.Text;
using System.Runtime.InteropServices;

namespace ObnoNor
{
    /// <summary>
    /// Call DACreate or DLCreate, if at all, before the Set methods, because those copy the handle
    /// value at the time of the call and a later create replaces it.
    /// </summary>
    public class MTKHelper : IDisposable
    {
        /// <summary>
        /// Explicit layout puts number and handle at the same offset, so the struct is
        /// pointer-sized and writing number fills only its first byte; the remaining bytes keep
        /// what was there, which is zero for a freshly created struct.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct COM_PORT_HANDLE
        {
            [FieldOffset(0)]
            public byte number;
            [FieldOffset(0)]
            public IntPtr handle;
        }

        /// <summary>
        /// Passed by reference to FlashDownload, so field order and types must match the native
        /// structure; SetComPara builds it.
        /// </summary>
        public struct COM_PORT_SETTING
        {
            public COM_PORT_HANDLE com;
            public UART_BAUDRATE baudrate;
            public uint ms_read_timeout;
            public uint ms_write_timeout;
        }

        /// <summary>
        /// filepath is an inline buffer of 256 characters rather than a pointer, so it holds at
        /// most 255 characters plus the terminator.
        /// </summary>
        public struct DA_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string filepath;
            public uint start_addr;
            public IntPtr buf;
            public uint buf_len;
        }

        /// <summary>
        /// Passed by reference to CALLBACK_BEFORE_PROCESS and to FlashDownload, so the native side
        /// can write into it; the expected version pair sits beside the actual DA version pair.
        /// </summary>
        public struct DA_REPORT_T
        {
            public byte expected_da_major_ver;
            public byte expected_da_minor_ver;
            public byte da_major_ver;
            public byte da_minor_ver;
            public DEVICE_INFO flash_device_id;
            public uint flash_size;
            public uint fat_begin_addr;
            public uint fat_length;
            public uint ext_sram_size;
        }

        /// <summary>
        /// Union: v01 and v02 share offset 0, so both views cover the same bytes and writing one
        /// overwrites the other; ROMSetting places a version number in front of it.
        /// </summary>
        [StructLayout(LayoutKind.Explicit)]
        public struct UROMSetting_v
        {
            [FieldOffset(0)]
            public ROMSetting_v01 v01;
            [FieldOffset(0)]
            public ROMSetting_v02 v02;
        }

        /// <summary>
        /// Version 1 layout: three parallel fixed arrays of MAX_NUM_ROM_FILES (35) slots each,
        /// marshalled as inline blocks next to the numValidEntries count.
        /// </summary>
        public struct ROMSetting_v01
        {
            [MarshalAs(UnmanagedType.I4)]
            public uint numValidEntries;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_NUM_ROM_FILES, ArraySubType = UnmanagedType.ByValTStr)]
            public Region_Name[] regionName;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_NUM_ROM_FILES, ArraySubType = UnmanagedType.I4)]
            public uint[] loadAddr;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_NUM_ROM_FILES, ArraySubType = UnmanagedType.I4)]
            public _BOOL[] isOffset;
        }

        /// <summary>
        /// Version 2 layout groups ROM file lists by region, one nested struct per region, each
        /// with inline arrays of MAX_NUM_ROM_FILES entries.
        /// </summary>
        public struct ROMSetting_v02
        {
            public BBCHIP_TYPE chipType;
            public BootRegionSetting bootRegion;
            public ControlBlockRegionSetting controlBlockRegion;
            public MainRegionSetting mainRegion;
            public FileSystemRegionSetting fileSystemRegion;
            public LinuxPartitionSetting linuxRegion;
            public RawRegionSetting rawRegion;
            public GPSRegionSetting gpsRegion;
        }

        /// <summary>
        /// Pack = 1 keeps the 513-character buffer (MAX_ROM_FILE_PATH_LEN of 512, plus one for the
        /// terminator) free of padding, so arrays of it lie back to back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ROM_File_Path
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_ROM_FILE_PATH_LEN + 1)]
            public string romFilePath;
        }

        /// <summary>
        /// The main and boot regions carry an Alignment before their file list; the control block,
        /// file system, raw and GPS region structs hold only the list.
        /// </summary>
        public struct MainRegionSetting
        {
            public Alignment alignment;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_NUM_ROM_FILES, ArraySubType = UnmanagedType.ByValTStr)]
            public ROM_File_Path[] romFilePath;
        }

        public struct BootRegionSetting
        {
            public Alignment alignment;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_NUM_ROM_FILES, ArraySubType = UnmanagedType.ByValTStr)]
            public ROM_File_Path[] romFilePath;
        }

        public struct ControlBlockRegionSetting
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_NUM_ROM_FILES, ArraySubType = UnmanagedType.ByValTStr)]
            public ROM_File_Path[] romFilePath;
        }

        public struct FileSystemRegionSetting
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_NUM_ROM_FILES, ArraySubType = UnmanagedType.ByValTStr)]
            public ROM_File_Path[] romFilePath;
        }

        /// <summary>
        /// Unlike the other regions, each Linux partition slot carries a name, path, load address
        /// and type, and the region puts bmt_pool_address ahead of the array.
        /// </summary>
        public struct LinuxPartitionSetting
        {
            public uint bmt_pool_address;
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_NUM_ROM_FILES, ArraySubType = UnmanagedType.Struct)]
            public PartitionSetting[] partition;
        }

        public struct RawRegionSetting
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_NUM_ROM_FILES, ArraySubType = UnmanagedType.ByValTStr)]
            public ROM_File_Path[] romFilePath;
        }

        public struct GPSRegionSetting
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = MAX_NUM_ROM_FILES, ArraySubType = UnmanagedType.ByValTStr)]
            public ROM_File_Path[] romFilePath;
        }

        /// <summary>
        /// Two inline strings of 129 and 513 characters, each one longer than its length constant
        /// to leave room for the terminator.
        /// </summary>
        public struct PartitionSetting
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_ROM_NAME_LEN + 1)]
            public string partitionName;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_ROM_FILE_PATH_LEN + 1)]
            public string romFilePath;
            public uint loadAddr;
            public PartitionType partitionType;
        }

        /// <summary>
        /// Embedded by value in FLASHTOOL_DOWNLOAD_ARG and passed by reference to DL_IsReady, so
        /// its fixed 64- and 256-character buffers and its field order are part of the native
        /// layout.
        /// </summary>
        public struct ROM_INFO
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
            public string name;
            public uint region_addr;
            public REGION_ADDR_TYPE addr_type;
            public uint begin_addr;
            public uint end_addr;
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 256)]
            public string filepath;
            public uint filesize;
            public ushort index;
            public ROM_TYPE rom_type;
            public _BOOL enable;
        }

        /// <summary>
        /// Same packing as ROM_File_Path, with a 129-character buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Region_Name
        {
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = MAX_ROM_NAME_LEN + 1)]
            public string regionName;
        }

        /// <summary>
        /// version comes before the union; GetROMSetting takes the whole struct by reference.
        /// </summary>
        public struct ROMSetting
        {
            public uint version;
            public UROMSetting_v v;
        }

        /// <summary>
        /// Both handles are created as soon as the object exists, so DALoad and DLLoad can run
        /// right away; the return codes of the create calls are discarded.
        /// </summary>
        public MTKHelper()
        {
            DA_Create(ref daHandle);
            DL_Create(ref dlHandle);
        }

        /// <summary>
        /// Runs only if Dispose was never called, and still frees the native handles because
        /// Dispose(false) releases them outside the Disposing branch.
        /// </summary>
        ~MTKHelper()
        {
            Dispose(false);
        }

        public void Dispose() // ipmlemets method for IDisposable
        {
            Dispose(true);
            // prevent finializer from running if we explicitly Dispose of object
            GC.SuppressFinalize(this);
        }

        protected void Dispose(bool Disposing) // called by the client or garbage collector
        {
            // IsDisposed turns the second and later calls into no-ops, whether they come from
            // Dispose or from the finalizer.
            if (!IsDisposed)
            {
                if (Disposing)
                {
                }
                // Native cleanup sits outside the Disposing branch because the handles are
                // unmanaged and must be released on both paths. The loaded DA and ROM slot 0 are
                // unloaded while the handles still exist, and only then is each handle destroyed.
                DA_Unload(daHandle);
                DL_Rom_Unload(dlHandle, 0);
                DA_Destroy(ref daHandle);
                DL_Destroy(ref dlHandle);
            }
            IsDisposed = true;
        }

        /// <summary>
        /// Set at the end of the first Dispose(bool) call.
        /// </summary>
        bool IsDisposed = false;
        /// <summary>
        /// Returns the current DA handle value; after DACreate it differs, and a copy taken earlier
        /// refers to the destroyed handle.
        /// </summary>
        public IntPtr DAHandle
        {
            get { return daHandle; }
        }

        /// <summary>
        /// Both fields are passed by ref to the create and destroy functions, so the native side
        /// can write the handle value into them.
        /// </summary>
        private IntPtr daHandle = IntPtr.Zero;
        private IntPtr dlHandle = IntPtr.Zero;

        //------------------BootRom Command START------------------------
        #region BootRom Command

        public int DACreate()
        {
            // The handle made at construction is destroyed first; the new one replaces it in
            // daHandle, and its value is returned as an int.
            DA_Destroy(ref daHandle);
            DA_Create(ref daHandle);
            // IntPtr.ToInt32 throws OverflowException in a 64-bit process when the handle value
            // does not fit in an int.
            return daHandle.ToInt32();
        }

        public int DLCreate()
        {
            // The handle made at construction is destroyed first; the new one replaces it in
            // dlHandle, and its value is returned as an int.
            DL_Destroy(ref dlHandle);
            DL_Create(ref dlHandle);
            return dlHandle.ToInt32();
        }

        /// <summary>
        /// DA_SetStartAddr runs on the same handle before the load; its return code is ignored, and
        /// only the load's code decides the result.
        /// </summary>
        public bool DALoad(string daFilePath)
        {
            DA_SetStartAddr(daHandle, 0xC00);
            int ret = DA_LoadByFilepath(daHandle, daFilePath);
            // Any non-zero code is a failure, whichever field it sits in, as in DLLoad.
            if (ret != GetFTHNDReturnCode(FTHNDReturnCode.FTHND_OK))
                return false;
            return true;
        }


        /**
         * @brief Try to load scatter file
         */
        public void DLLoadScatter(string scatterFilePath)
        {
            // The native return code is discarded, so a scatter file that fails to load is not
            // reported here.
            DL_LoadScatter(dlHandle, scatterFilePath);
        }

        public void DLSetPacketLength(ushort length)
        {
            // Passes the length straight through on the DL handle and discards the return code.
            DL_SetPacketLength(dlHandle, length);
        }

        /// <summary>
        /// Loads into ROM index 0, the same slot Dispose unloads.
        /// </summary>
        public bool DLLoad(string romFilePath)
        {
            int ret = DL_Rom_LoadByFilepath(dlHandle, 0, romFilePath);
            // ROM index 0 is enabled only when the load succeeded.
            DL_Rom_SetEnableAttr(dlHandle, 0, ret == GetFTHNDReturnCode(FTHNDReturnCode.FTHND_OK) ? _BOOL._TRUE : _BOOL._FALSE);
            // Any non-zero code is a failure, whether it is an FTHND code in bits 8 to 15 or an FT
            // or BROM code in the other bits.
            if (ret != GetFTHNDReturnCode(FTHNDReturnCode.FTHND_OK))
                return false;
            return true;
        }

        /// <summary>
        /// Only fills a struct for FlashDownload; no port is opened here. The port number is cut to
        /// its first byte, so on a little-endian machine port 3 gives 3 and port 260 gives 4, and
        /// the handle bytes past the first stay zero.
        /// </summary>
        public COM_PORT_SETTING SetComPara(int portNumber, UART_BAUDRATE baudrate)
        {
            COM_PORT_SETTING cps = new COM_PORT_SETTING();
            cps.com.number = BitConverter.GetBytes(portNumber)[0];
            cps.baudrate = baudrate;
            cps.ms_read_timeout = 0xFFFFFFF;
            cps.ms_write_timeout = 0xFFFFFFF;
            return cps;
        }
        /// <summary>
        /// Copies daHandle at call time. The delegates are marshalled as native function pointers,
        /// and the returned struct holds the references, so the caller must keep them reachable
        /// until FlashDownload returns. da_info and p_bbchip_name keep their defaults: a zeroed
        /// struct and a null string.
        /// </summary>
        public FLASHTOOL_ARG SetFlashArg(BBCHIP_TYPE chipType, CALLBACK_BROM_WRITE_BUF_INIT bromWriteBufInitDelegate, CALLBACK_BROM_WRITE_BUF bromWriteBufDelegate, CALLBACK_BEFORE_PROCESS beforeProcessDelegate, CALLBACK_SET_HIGHSPEED_BAUDRATE setHighSpeedBaudrateDelegate, CALLBACK_IN_BROM_STAGE inBromStageDelegate)
        {
            FLASHTOOL_ARG flashArg = new FLASHTOOL_ARG();
            flashArg.bbchip = chipType;
            flashArg.ext_clock = EXT_CLOCK.EXT_13M;
            flashArg.p_bank0_mem_cfg = IntPtr.Zero;
            flashArg.p_bank1_mem_cfg = IntPtr.Zero;
            flashArg.da_handle = daHandle;
            flashArg.cb_download_da_init = bromWriteBufInitDelegate;
            flashArg.cb_download_da_init_arg = IntPtr.Zero;
            flashArg.cb_download_da = bromWriteBufDelegate;
            flashArg.cb_download_da_arg = IntPtr.Zero;
            flashArg.cb_before_process = beforeProcessDelegate;
            flashArg.cb_before_process_arg = IntPtr.Zero;
            flashArg.cb_set_high_speed_baudrate = setHighSpeedBaudrateDelegate;
            flashArg.cb_set_high_speed_baudrate_arg = IntPtr.Zero;
            flashArg.ms_boot_timeout = 0xFFFFFFF;
            flashArg.max_start_cmd_retry_count = 1;
            flashArg.cb_in_brom_stage = inBromStageDelegate;
            // The chip type is packed into the pointer-sized user argument, so the in-BROM-stage
            // callback receives it as usr_arg and can cast it back to BBCHIP_TYPE; the other
            // callbacks set here get IntPtr.Zero.
            flashArg.cb_in_brom_stage_arg = (IntPtr)(int)flashArg.bbchip;
            flashArg.m_baudrate_full_sync_count = 1;
            flashArg.m_speedup_brom_baudrate = _BOOL._TRUE;
            return flashArg;
        }

        /// <summary>
        /// Copies dlHandle at call time, so call DLLoad on it before FlashDownload; rom_info stays
        /// zeroed.
        /// </summary>
        public FLASHTOOL_DOWNLOAD_ARG SetDownloadArg(CALLBACK_FLASH_DOWNLOAD_INIT flashDownloadInitDelegate, CALLBACK_FLASH_DOWNLOAD flashDownloadDelegate, CALLBACK_FLASH_FORMAT_INIT flashFormatInitDelegate, CALLBACK_FLASH_FORMAT flashFormatDelegate)
        {
            FLASHTOOL_DOWNLOAD_ARG flashDlArg = new FLASHTOOL_DOWNLOAD_ARG();
            flashDlArg.dl_handle = dlHandle;
            flashDlArg.download_accuracy = ACCURACY.ACCURACY_AUTO;
            flashDlArg.cb_download_flash_init = flashDownloadInitDelegate;
            flashDlArg.cb_download_flash_init_arg = IntPtr.Zero;
            flashDlArg.cb_download_flash = flashDownloadDelegate;
            flashDlArg.cb_download_flash_arg = IntPtr.Zero;
            // FAT formatting is off, yet fmt_fat is still filled with the automatic option, begin
            // address 0 and length 1 * 1024 * 1024 = 1,048,576.
            flashDlArg.enable_fat_format = _BOOL._FALSE;
            flashDlArg.fmt_fat.option = FORMAT_FAT_OPTION.FORMAT_FAT_AUTO;
            flashDlArg.fmt_fat.fat_begin_addr = 0;
            flashDlArg.fmt_fat.fat_length = 1 * 1024 * 1024;
            // The watchdog timeout is off and its interval is zero.
            flashDlArg.enable_wdt_timeout = _BOOL._FALSE;
            flashDlArg.ms_wdt_timeout_interval = 0;
            flashDlArg.cb_format_report_init = flashFormatInitDelegate;
            flashDlArg.cb_format_report_init_arg = IntPtr.Zero;
            flashDlArg.cb_format_report = flashFormatDelegate;
            flashDlArg.cb_format_report_arg = IntPtr.Zero;
            flashDlArg.enable_tgt_res_layout_check = _BOOL._TRUE;
            flashDlArg.enable_bbchip_eco_check = _BOOL._TRUE;
            return flashDlArg;
        }
        #endregion
        //------------------BootRom Command END------------------------

        //------------------BootRom Callback START------------------------
        #region BootRom Callback

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int CALLBACK_BROM_WRITE_BUF(byte finished_percentage, uint sent_bytes, uint total_bytes, IntPtr usr_arg);

        /// <summary>
        /// Each callback uses StdCall and returns int; the native side receives them as function
        /// pointers through FLASHTOOL_ARG or FLASHTOOL_DOWNLOAD_ARG.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int CALLBACK_BROM_WRITE_BUF_INIT(IntPtr usr_arg);

        /// <summary>
        /// p_baudrate is by reference, so the callback can write a baudrate back to its native
        /// caller.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int CALLBACK_SET_HIGHSPEED_BAUDRATE(byte BaudrateId, ref uint p_baudrate, IntPtr usr_arg);

        /// <summary>
        /// The DA report arrives by reference, so the callback works on the caller's copy rather
        /// than a private one.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int CALLBACK_BEFORE_PROCESS(ref DA_REPORT_T p_da_report, IntPtr usr_arg);


        #endregion
        //------------------BootRom Callback END------------------------
        //-----------------FlashTool Callback START------------------------
        #region FlashTool Callback
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int CALLBACK_FLASH_DOWNLOAD(byte finished_percentage, uint sent_bytes, uint total_bytes, IntPtr usr_arg);

        /// <summary>
        /// The flash download pair mirrors the BROM pair: init takes only usr_arg, and progress
        /// takes a percentage and byte counts.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int CALLBACK_FLASH_DOWNLOAD_INIT(IntPtr usr_arg);

        /// <summary>
        /// Format progress reports only a percentage, with no byte counts.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int CALLBACK_FLASH_FORMAT(byte finished_percentage, IntPtr usr_arg);

        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int CALLBACK_FLASH_FORMAT_INIT(IntPtr usr_arg);

        /// <summary>
        /// brom_handle is a fixed 32-bit value, while hCOM is pointer-sized.
        /// </summary>
        [UnmanagedFunctionPointer(CallingConvention.StdCall)]
        public delegate int CALLBACK_IN_BROM_STAGE(UInt32 brom_handle, IntPtr hCOM, IntPtr usr_arg);

        /// <summary>
        /// Forwards everything by reference to FlashDownload and returns its raw code, which
        /// GetReturnCodeMessage or the *_RET masks decode. stopFlag is a blittable int, so the
        /// native side works on the caller's variable during the call.
        /// </summary>
        public int GPSDownload(ref COM_PORT_SETTING cps, ref FLASHTOOL_ARG fArg, ref FLASHTOOL_DOWNLOAD_ARG fdArg, ref int stopFlag, ref DA_REPORT_T daReport)
        {
            int ret = FlashDownload(ref cps, ref fArg, ref fdArg, ref stopFlag, ref daReport);
            return ret;
        }
        /// <summary>
        /// Holds delegates and a string besides plain fields, so when passed by ref it is copied to
        /// native memory and back rather than pinned; keep the field order matched to the native
        /// structure.
        /// </summary>
        public struct FLASHTOOL_ARG
        {
            public BBCHIP_TYPE bbchip;
            public EXT_CLOCK ext_clock;// If ext_clock == EXT_AUTO, DA will ignore p_mem_cfg_file and internally use EXT_26M2.
            public IntPtr p_bank0_mem_cfg; // external ram bank0 mem cfg, reserved, set it to NULL.
            public IntPtr p_bank1_mem_cfg; // external ram bank1 mem cfg. reserved, set it to NULL.
            public IntPtr da_handle; // The DA handle which has been loaded a DA binary.
            public CALLBACK_BROM_WRITE_BUF_INIT cb_download_da_init;
            public IntPtr cb_download_da_init_arg;
            public CALLBACK_BROM_WRITE_BUF cb_download_da;
            public IntPtr cb_download_da_arg;
            public CALLBACK_BEFORE_PROCESS cb_before_process; // NOTE: In the scenario of starting BootrRom and downloading DA sequentially, use this callback to blow efuse, set secure attributes and check security callback. 						  // You should do our own blowing and check HERE.  Before blowing, check ALREADY_DA_ENABLED first. 
            public IntPtr cb_before_process_arg;
            public CALLBACK_SET_HIGHSPEED_BAUDRATE cb_set_high_speed_baudrate;
            public IntPtr cb_set_high_speed_baudrate_arg;
            public uint ms_boot_timeout; // (Unit: 10 miliseconds), '0' means setting infinite timeout.
            public uint max_start_cmd_retry_count;
            public DA_INFO da_info; // The same DA info associated with da_handle
            [MarshalAs(UnmanagedType.LPStr)]
            public string p_bbchip_name; // bbchip name in string
            public CALLBACK_IN_BROM_STAGE cb_in_brom_stage;
            public IntPtr cb_in_brom_stage_arg;
            public byte m_baudrate_full_sync_count;
            public _BOOL m_speedup_brom_baudrate;
        }

        /// <summary>
        /// Also copied in and out when passed; dl_handle links it to the ROM loaded by DLLoad.
        /// </summary>
        public struct FLASHTOOL_DOWNLOAD_ARG
        {
            public IntPtr dl_handle; // The DL handle which has been initialized.
            public CALLBACK_FLASH_DOWNLOAD_INIT cb_download_flash_init;
            public IntPtr cb_download_flash_init_arg;
            public ACCURACY download_accuracy;
            public CALLBACK_FLASH_DOWNLOAD cb_download_flash;
            public IntPtr cb_download_flash_arg;
            public CALLBACK_FLASH_FORMAT_INIT cb_format_report_init;
            public IntPtr cb_format_report_init_arg;
            public CALLBACK_FLASH_FORMAT cb_format_report;
            public IntPtr cb_format_report_arg;
            /// <summary>
            /// rom_info is embedded by value, so its inline buffers add to this struct's size.
            /// </summary>
            public ROM_INFO rom_info;
            public _BOOL enable_tgt_res_layout_check;
            public _BOOL enable_bbchip_eco_check;
            public _BOOL enable_fat_format; // If this option is enabled, DA will format FAT region after re-partitioning is finished. Default is disabled.
            public FORMAT_FAT_CONFIG_T fmt_fat;
            public _BOOL enable_wdt_timeout;
            public ushort ms_wdt_timeout_interval;
        }

        public struct FORMAT_FAT_CONFIG_T
        {
            public FORMAT_FAT_OPTION option;
            public UInt32 fat_begin_addr;
            public UInt32 fat_length;
        }

        #endregion
        //------------------FlashTool Callback END---------------------
        //------------------FlashTool Return Code START---------------------
        #region FlashTool Return Code
        public static int FT_RET(int ret)
        {
            // Keeps the low byte: 0x00010203 gives 0x03.
            return (ret) & 0xFF;
        }

        public static int GetFTReturnCode(FTReturnCode code)
        {
            // Going through the member name yields the same number as a direct int cast; a value
            // with no name turns into digits that parse back to that value.
            int res = (int)Enum.Parse(typeof(FTReturnCode), code.ToString(), true);
            return res;
        }

        public static int FTHND_RET(int ret)
        {
            // Keeps bits 8 to 15 in place without shifting: 0x00010203 gives 0x0200.
            return (ret) & 0xFF00;
        }

        public static int GetFTHNDReturnCode(FTHNDReturnCode code)
        {
            int res = (int)Enum.Parse(typeof(FTHNDReturnCode), code.ToString(), true);
            return res;
        }

        public static int BROM_RET(int ret)
        {
            // Keeps bits 16 to 23 in place: 0x00010203 gives 0x010000.
            return (ret) & 0xFF0000;
        }

        public static int GetBromReturnCode(BromReturnCode code)
        {
            int res = (int)Enum.Parse(typeof(BromReturnCode), code.ToString(), true);
            return res;
        }

        public static string GetReturnCodeMessage(int value)
        {
            // Tries the FT byte first and falls back to the BROM bits only when FTReturnCode has
            // no member for it; the FTHND bits are never looked up. For 0x00010203 it looks up
            // 0x03, then 0x010000, and returns null if neither enum defines its value.
            string ret = Enum.GetName(typeof(FTReturnCode), FT_RET(value));
            if (ret == null || ret.Equals(string.Empty))
            {
                ret = Enum.GetName(typeof(BromReturnCode), BROM_RET(value));
            }
            return ret;
        }
        #endregion
        //------------------FlashTool Return Code END------------------------
        [DllImport("brom_dll.dll")]
        extern static int DA_Create(ref IntPtr daHandle);
        /// <summary>
        /// The create and destroy functions take the handle by reference so the native side can
        /// write it; the other functions take it by value.
        /// </summary>
        [DllImport("brom_dll.dll")]
        extern static int DA_Destroy(ref IntPtr daHandle);
        [DllImport("brom_dll.dll")]
        extern static int DA_IsReady(IntPtr daHandle, ref DA_INFO daInfo, _BOOL checkIfUpdated);
        [DllImport("brom_dll.dll")]
        extern static int DA_SetStartAddr(IntPtr daHandle, uint daStartAddr);
        /// <summary>
        /// LPStr sends the path as a null-terminated ANSI string, so characters outside the current
        /// code page are not kept.
        /// </summary>
        [DllImport("brom_dll.dll")]
        extern static int DA_LoadByFilepath(IntPtr daHandle, [In][MarshalAs(UnmanagedType.LPStr)]string daFilePath);
        [DllImport("brom_dll.dll")]
        extern static int DA_Unload(IntPtr daHandle);


        [DllImport("brom_dll.dll")]
        extern static int DL_Create(ref IntPtr dlHandle);
        [DllImport("brom_dll.dll")]
        extern static int DL_IsReady(IntPtr dlHandle, ref ROM_INFO p_rom_info, _BOOL checkIfUpdated);
        /// <summary>
        /// index selects the ROM slot; this class only uses slot 0.
        /// </summary>
        [DllImport("brom_dll.dll")]
        extern static int DL_Rom_Unload(IntPtr dlHandle, ushort index);
        [DllImport("brom_dll.dll")]
        extern static int DL_Destroy(ref IntPtr dlHandle);
        [DllImport("brom_dll.dll")]
        extern static int DL_LoadScatter(IntPtr dlHandle, [In][MarshalAs(UnmanagedType.LPStr)]string scatterFilePath);
        [DllImport("brom_dll.dll")]
        extern static int DL_SetPacketLength(IntPtr dlHandle, ushort length);
        [DllImport("brom_dll.dll")]
        extern static int DL_Rom_LoadByFilepath(IntPtr dlHandle, ushort index, [In][MarshalAs(UnmanagedType.LPStr)]string romFilePath);
        [DllImport("brom_dll.dll")]
        extern static int DL_Rom_SetEnableAttr(IntPtr dlHandle, ushort index, _BOOL attr);

        /// <summary>
        /// All five arguments go as pointers; GPSDownload is the only caller here.
        /// </summary>
        [DllImport("brom_dll.dll")]
        extern static int FlashDownload(ref COM_PORT_SETTING p_com_setting, ref FLASHTOOL_ARG p_arg, ref FLASHTOOL_DOWNLOAD_ARG p_dl_arg, ref int p_stopflag, ref DA_REPORT_T p_da_report);
        /// <summary>
        /// Comes from brom.dll, not from brom_dll.dll like the functions above.
        /// </summary>
        [DllImport("brom.dll")]
        extern static int GetROMSetting(string cfgFilePath, [In, Out][MarshalAs(UnmanagedType.LPStruct)] ref ROMSetting romSetting, IntPtr dlHandle);

        /// <summary>
        /// These three imports are public and bound to a fixed library path; the two loaders below
        /// use Cdecl while this one uses the platform default.
        /// </summary>
        [DllImport("E:\\Project\\MTKLibrary\\test\\MTKLib\\Debug\\MTKLib.dll")]
        public static extern int getCTestInstance();

        /// <summary>
        /// The bool return is marshalled as a 4-byte Win32 BOOL by default.
        /// </summary>
        [DllImport("E:\\Project\\MTKLibrary\\test\\MTKLib\\Debug\\MTKLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LOAD_DA_FILE(string wcp_DA_File_Path);

        [DllImport("E:\\Project\\MTKLibrary\\test\\MTKLib\\Debug\\MTKLib.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern bool LOAD_SCAT_FILE(string scat_File_Path);

        private const int MAX_LOAD_SECTIONS = 35;
        /// <summary>
        /// Sizes every fixed array in the ROM setting structs at 35 slots; the two length constants
        /// below are character counts without the terminator, which the struct attributes add as +
        /// 1.
        /// </summary>
        private const int MAX_NUM_ROM_FILES = 35;
        private const int MAX_ROM_NAME_LEN = 128;
        private const int MAX_ROM_FILE_PATH_LEN = 512;
    }
}
