using System;


namespace MainPage
{
    /// <summary>
    /// Win32 constants used for device-change notifications, file handles and raw mouse input.
    /// </summary>
    public class Win32Sets
    {
        #region LoadDyn_Win32DllEquates
        // Definitions required for calling the relevant Win32 API functions
        internal const Int32 WH_HARDWARE = 8;
        /// <summary>
        /// 537 is 0x0219. DEVICE_ARRIVAL and DEVICE_REMOVECOMPLETE repeat DBT_DEVICEARRIVAL and
        /// DBT_DEVICEREMOVECOMPLETE under other names.
        /// </summary>
        internal const Int32 WM_DEVICECHANGE = 537;                 // This is the number Windows uses to identify a WM_DEVICECHANGE message
        internal const Int32 DEVICE_ARRIVAL = 0x8000;              // WParam for above : A device has been inserted and is now available
        internal const Int32 DEVICE_REMOVECOMPLETE = 0x8004;        // WParam for above : Device has been removed

        internal const Int32 DIGCF_PRESENT = 2;
        internal const Int32 DIGCF_DEVICEINTERFACE = 16;
        internal const Int32 DEVTYP_DEVICEINTERFACE = 5;            // Device interface class
        internal const Int32 DEVICE_NOTIFY_WINDOW_HANDLE = 0;
        //***********************************
        internal const uint GENERIC_READ = 0x80000000;
        internal const uint GENERIC_WRITE = 0x40000000;
        internal const uint FILE_SHARE_WRITE = 0x2;
        internal const uint FILE_SHARE_READ = 0x1;
        /// <summary>
        /// FILE_FLAG_OVERLAPPED shares its value with GENERIC_WRITE, but the two go to different
        /// CreateFile parameters.
        /// </summary>
        internal const uint FILE_FLAG_OVERLAPPED = 0x40000000;
        internal const uint OPEN_EXISTING = 3;
        /// <summary>
        /// INFINITE is the largest uint, which wait functions read as "never time out".
        /// </summary>
        internal const uint INFINITE = 0xFFFFFFFF;   // Infinite timeout

        internal const int DBT_DEVTYP_DEVICEINTERFACE = 0x00000005;  // device interface class
        internal const int DBT_DEVTYP_HANDLE = 0x00000006;  // file system handle
        /// <summary>
        /// A window returns this from the DBT_DEVICEQUERYREMOVE message to refuse the removal. Any
        /// other return allows it.
        /// </summary>
        internal const int BROADCAST_QUERY_DENY = 0x424D5144; // Return this value to deny a query.
        internal const int DBT_DEVICEARRIVAL = 0x00008000;  // system detected a new device        
        internal const int DBT_DEVICEQUERYREMOVE = 0x00008001;  // wants to remove, may fail
        internal const int DBT_DEVICEREMOVECOMPLETE = 0x00008004;  // device is gone      
        internal const int DBT_DEVTYP_VOLUME = 0x00000002;  // logical volume

        internal const int WS_CLIPCHILDREN = 0x02000000;

        internal const int WM_INPUT = 0x00FF;


        /// <summary>
        /// With this flag, RegisterRawInputDevices needs a target window handle.
        /// </summary>
        internal const int RIDEV_INPUTSINK = 0x00000100;  //如当前窗体没处于活动状态也将继续接收WM_Input消息 内容列表 
        internal const int RID_INPUT = 0x10000003;  //获取WM_Input消息 的数据   
        /// <summary>
        /// These are raw mouse button bit flags, and several can be set in one report. Test them
        /// with bitwise AND, not equality.
        /// </summary>
        internal const int WM_MouseLeftDown = 0x0001;
        internal const int WM_MouseLeftUp = 0x0002;
        internal const int WM_MouseRightDown = 0x0004;
        internal const int WM_MouseRightUp = 0x0008;
        internal const int WM_MouseWheelDown = 0x0010;
        internal const int WM_MouseWheelUp = 0x0020;
        internal const int WM_MouseX1Down = 0x0040;
        internal const int WM_MouseX1Up = 0x0080;
        internal const int WM_MouseX2Down = 0x0100;
        internal const int WM_MouseX2Up = 0x0200;
        internal const int WM_MOUSEMOVE = 0x0200;

        internal static int SPI_SETMOUSESPEED = 0x0071;
        internal static int SPI_GETMOUSESPEED = 0x0070;  
        internal static int SPIF_SENDCHANGE   =0x0002; 
        internal static int WM_WINDOWPOSCHANGING  =0x0046; 
        internal static int WM_USERCHANGED     =0x0054;

#endregion
    }
    
}
