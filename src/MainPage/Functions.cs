using System;
using System.IO;
using MainPage.Properties;

namespace MainPage
{
    /// <summary>
    /// Feature reports to and from the listed devices, and the firmware update through the ISP
    /// library.
    /// </summary>
    class Functions
    {
        internal static bool PlugDevice;
        internal static byte ReportID;
        internal static int MainVersion;
        internal static int RAMHiByte;
        internal static int RAMLowByte;
        internal static String FWfilePath = Path.Combine(Define.ProgramFolder, "GM20V2_AA_33B2__20130521_R1.bin");
        internal static String filePath = FWfilePath;
        internal static byte[] filebtemp;
        internal static String ProgramMessage;
        internal static int ProgressValue;
        /// <summary>
        /// The feature report length from the last FeatureReport.
        /// </summary>
        private static int FeatureLength;
        private static bool UpdatingShown;

        /// <summary>
        /// Writes one feature report to listed device index, padded to the feature report length.
        /// </summary>
        internal static bool SetFeature(byte[] data, int index)
        {
            IntPtr handle = HIDFunction.OpenDevice(index);
            if (handle == HIDFunction.INVALID_HANDLE_VALUE)
                return false;
            byte[] report = new byte[Math.Max(FeatureLength, data.Length)];
            data.CopyTo(report, 0);
            bool written = HIDFunction.HidD_SetFeature(handle, report, report.Length);
            HIDFunction.CloseHandle(handle);
            return written;
        }

        /// <summary>
        /// Reads feature report reportID from listed device index; zeros after the ID when it fails.
        /// </summary>
        internal static byte[] GetFeature(byte reportID, int index)
        {
            byte[] report = new byte[FeatureLength];
            report[0] = reportID;
            IntPtr handle = HIDFunction.OpenDevice(index);
            if (handle != HIDFunction.INVALID_HANDLE_VALUE)
            {
                HIDFunction.HidD_GetFeature(handle, report, report.Length);
                HIDFunction.CloseHandle(handle);
            }
            return report;
        }

        /// <summary>
        /// Sends a command of comma-separated hex bytes ("00,C4,00") as a feature report.
        /// </summary>
        internal static bool Send(String command, int index)
        {
            String[] parts = command.Split(',');
            byte[] data = new byte[parts.Length];
            for (int i = 0; i < parts.Length; i++)
                data[i] = Convert.ToByte(parts[i], 16);
            return SetFeature(data, index);
        }

        /// <summary>
        /// Reads the HID caps of listed device index: the feature report length and ReportID that
        /// SetFeature and GetFeature use.
        /// </summary>
        internal static void FeatureReport(int index)
        {
            IntPtr handle = HIDFunction.OpenDevice(index);
            IntPtr preparsed;
            if (handle == HIDFunction.INVALID_HANDLE_VALUE)
                return;
            if (HIDFunction.HidD_GetPreparsedData(handle, out preparsed))
            {
                HIDFunction.HIDP_CAPS caps;
                if (HIDFunction.HidP_GetCaps(preparsed, out caps) == HIDFunction.HIDP_STATUS_SUCCESS)
                {
                    FeatureLength = caps.FeatureReportByteLength;
                    ReportID = 0;
                    ushort count = caps.NumberFeatureValueCaps;
                    byte[] valueCaps = new byte[HIDFunction.HIDP_VALUE_CAPS_SIZE * count];
                    if (count > 0 && HIDFunction.HidP_GetValueCaps(HIDFunction.HidP_Feature, valueCaps, ref count, preparsed) == HIDFunction.HIDP_STATUS_SUCCESS)
                        ReportID = valueCaps[2];
                }
                HIDFunction.HidD_FreePreparsedData(preparsed);
            }
            HIDFunction.CloseHandle(handle);
        }

        /// <summary>
        /// MainVersion = i + 1 for the ShareCode entry i that names VID, PID and SN; else 0.
        /// </summary>
        internal static void VersionSelect(ushort VID, ushort PID, ushort SN)
        {
            MainVersion = 0;
            for (int i = 0; i < ShareCode.VIDAry.Length; i++)
            {
                if (Convert.ToUInt16(ShareCode.VIDAry[i], 16) == VID && Convert.ToUInt16(ShareCode.PIDAry[i], 16) == PID && ShareCode.SNAry[i] == SN)
                {
                    MainVersion = i + 1;
                    break;
                }
            }
        }

        /// <summary>
        /// Writes the ISP library to Define.ISPDLL. One already there (and perhaps loaded by an
        /// earlier update) is used as it is.
        /// </summary>
        internal static void ISPDLLLoad()
        {
            if (!File.Exists(Define.ISPDLL))
                File.WriteAllBytes(Define.ISPDLL, Resources.QuasatiaUpdate);
        }

        /// <summary>
        /// The library numbers the devices that carry VID and PID, the window every listed one:
        /// listed device index is the library's device number of those listed before it.
        /// </summary>
        private static void SelectISPDevice(int index, ushort VID, ushort PID)
        {
            String id = String.Format("vid_{0:x4}&pid_{1:x4}", VID, PID);
            int number = 0;
            for (int i = 0; i < index; i++)
            {
                if (HIDFunction.DevicePaths[i].ToString().ToLower().Contains(id))
                    number++;
            }
            UpdateFirmware.SnxISP_SetVendorID(VID);
            UpdateFirmware.SnxISP_SetProductID(PID);
            UpdateFirmware.SnxISP_SetDevNum(number);
        }

        /// <summary>
        /// Hands the library the password, the chip of the selected device's ShareCode entry, the
        /// device and the image in filebtemp, and starts it. A start that fails leaves its code for
        /// SONIXISP.
        /// </summary>
        internal static bool UpdatedFirmware(int index, ushort VID, ushort PID)
        {
            UpdatingShown = false;
            UpdateFirmware.SnxISP_SetPassword(UpdateFirmware.UpFirmwarePArr[0]);
            UpdateFirmware.SnxISP_SetChipName(MainVersion > 0 ? UpdateFirmware.UpFirmwareNArr[MainVersion - 1] : "");
            SelectISPDevice(index, VID, PID);
            UpdateFirmware.SnxISP_LoadBuffer(filebtemp, (ushort)filebtemp.Length);
            bool started = UpdateFirmware.SnxISP_StartISP() != 0;
            if (started)
                ProgramMessage = "Start firmware update, please don't unplug your device!!";
            return started;
        }

        /// <summary>
        /// One poll of the update on listed device index: sets ProgressValue and returns 0 to keep
        /// polling, -1 once when the update is under way, or the library's code when it is finished.
        /// </summary>
        internal static int SONIXISP(int index, ushort VID, ushort PID)
        {
            SelectISPDevice(index, VID, PID);
            ProgressValue = UpdateFirmware.SnxISP_GetISPProcessPos();
            if (UpdateFirmware.SnxISP_IsWorkFinished())
                return UpdateFirmware.SnxISP_GetLastErrorCode();
            if (UpdatingShown || ProgressValue == 0)
                return 0;
            UpdatingShown = true;
            return -1;
        }
    }
}
