using System;
using System.IO;

namespace MainPage
{
    /// <summary>
    /// The selected device and the values the window keeps beside it.
    /// </summary>
    class Define
    {
        /// <summary>
        /// The folder of the program, where the DllImport of the ISP library looks first.
        /// </summary>
        internal static String ProgramFolder = Path.GetDirectoryName(typeof(Define).Assembly.Location);

        internal static HIDFunction.HIDD_ATTRIBUTES CompareDevice;
        internal static ushort VID;
        internal static ushort PID;
        internal static ushort SN;
        internal static String ISPDLL = Path.Combine(ProgramFolder, "QuasatiaUpdate.dll");
        internal static String Updating = "Firmware updating, please don't unplug your device!!";
        internal static int CommandDelay = 5;
    }
}
