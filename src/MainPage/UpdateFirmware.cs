/*
 * Declares entry points of the native QuasatiaUpdate.dll for the SnxISP_ functions, plus static
 * string tables. Each extern is resolved from the DLL on its first call, so a missing DLL or entry
 * point surfaces as an exception at that call rather than at startup. Strings go out as ANSI,
 * null-terminated buffers, and IDs as 16-bit unsigned values.
 */
using System;
using System.Runtime.InteropServices;

namespace MainPage
{
    class UpdateFirmware
    {       
        /// <summary>
        /// Bool returns without MarshalAs use the default four-byte Win32 BOOL, where any nonzero
        /// value reads as true.
        /// </summary>
        [DllImport("QuasatiaUpdate.dll")]
        public static extern bool SnxISP_SetPassword([MarshalAs(UnmanagedType.LPStr)]string strPassword);

        [DllImport("QuasatiaUpdate.dll")]
        public static extern bool SnxISP_SetChipName([MarshalAs(UnmanagedType.LPStr)]string strName);

        /// <summary>
        /// UnmanagedType.U2 passes the ID as a 16-bit unsigned value, matching the size of a
        /// ushort.
        /// </summary>
        [DllImport("QuasatiaUpdate.dll")]
        public static extern bool SnxISP_SetVendorID([MarshalAs(UnmanagedType.U2)]ushort VID);

        [DllImport("QuasatiaUpdate.dll")]
        public static extern bool SnxISP_SetProductID([MarshalAs(UnmanagedType.U2)]ushort PID);

        /// <summary>
        /// Takes a file name rather than file bytes; because of the ANSI conversion, characters
        /// outside the current code page may not survive the call unchanged.
        /// </summary>
        [DllImport("QuasatiaUpdate.dll")]
        public static extern bool SnxISP_LoadSN8FileData([MarshalAs(UnmanagedType.LPStr)]string SN8FileName);

        /// <summary>
        /// The array is passed as a pointer to its first element, so the native side gets no length
        /// from the array itself, only the separate ushort argument.
        /// </summary>
        [DllImport("QuasatiaUpdate.dll")]
        public static extern bool SnxISP_LoadBuffer([MarshalAs(UnmanagedType.LPArray)]byte[] strFile, [MarshalAs(UnmanagedType.U2)]ushort buffer);

        /// <summary>
        /// Only VID carries an explicit MarshalAs, but PID as a plain ushort marshals to the same
        /// 16-bit form.
        /// </summary>
        [DllImport("QuasatiaUpdate.dll")]
        public static extern int SnxISP_GetDevNum([MarshalAs(UnmanagedType.U2)]ushort VID, ushort PID);
        
        /// <summary>
        /// The StringBuilder acts as an output buffer: the caller must give it enough capacity
        /// before the call, since the native side writes into a buffer of that size.
        /// </summary>
        [DllImport("QuasatiaUpdate.dll")]
        public static extern bool SnxISP_GetDevName(int index, [MarshalAs(UnmanagedType.LPStr)]System.Text.StringBuilder strName);

        [DllImport("QuasatiaUpdate.dll")]
        public static extern bool SnxISP_SetDevNum(int index);

        /// <summary>
        /// Explicit UnmanagedType.Bool sends the flag as a four-byte integer, 0 or 1.
        /// </summary>
        [DllImport("QuasatiaUpdate.dll")]
        public static extern void SnxISP_SetXtalEnable([MarshalAs(UnmanagedType.Bool)]bool Result);
        
        /// <summary>
        /// Returns a 16-bit code rather than a bool, unlike the setters above.
        /// </summary>
        [DllImport("QuasatiaUpdate.dll")]
        public static extern ushort SnxISP_StartISP();

        [DllImport("QuasatiaUpdate.dll")]
        public static extern ushort SnxISP_GetLastErrorCode();

        //返回1~100整数
        [DllImport("QuasatiaUpdate.dll")]
        public static extern ushort SnxISP_GetISPProcessPos();

        [DllImport("QuasatiaUpdate.dll")]
        public static extern bool SnxISP_IsWorkFinished();

        [DllImport("QuasatiaUpdate.dll")]
        public static extern ushort SnxISP_GetSN8CheckSum();




        /// <summary>
        /// Single-entry table, so index 0 is its only valid index.
        /// </summary>
        internal static String[] UpFirmwarePArr = { "20111024" };
        /// <summary>
        /// Three entries, valid indexes 0 to 2.
        /// </summary>
        internal static String[] UpFirmwareNArr = { "SN8F2271B", "SN8F2288", "SN8F2255B" };
        /// <summary>
        /// Holds 29 messages, so valid indexes run 0 to 28. Only indexes 24 and 27 hold the
        /// success text; every other index shows the failure prompt.
        /// </summary>
        internal static String[] FWERRCODE = { "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Firmware update sucesses!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Update Fail,Please unplug and plug your device!!"
                                        , "Firmware update sucesses!!"
                                        , "Update Fail,Please unplug and plug your device!!"};
    }
}
