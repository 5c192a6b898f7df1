namespace ObnoNor
{
    /// <summary>
    /// 程序使用的枚举
    /// </summary>
    public static class MyEnum
    {
        /// <summary>
        /// Station status of a module in TRACK_GPS, in line order. CheckCodeInfo lets a module
        /// through from 1 to 6: below 1 it may not be tested yet, from 7 on it needs no test.
        /// </summary>
        public enum GPSStatus
        {
            NONE = 0,
            GPS_DL = 1,
            GPS_FIX_CNO = 2,
            PACKED = 7
        }

        /// <summary>
        /// PLC work mode; Paras.config stores the name.
        /// </summary>
        public enum PLCMode
        {
            SemiAuto,
            Manual,
            Robot
        }

        /// <summary>
        /// GPS chip platform of the module
        /// </summary>
        public enum GPSPlatform
        {
            MTK
        }
    }
}
