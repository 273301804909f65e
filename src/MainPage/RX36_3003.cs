/*
 * Finds HID devices, lets the user pick one, checks its identity and firmware state, and then runs
 * a firmware update that a timer drives. Load starts the one-shot StartListDevice timer. Its tick
 * fills DevicePName from HIDFunction.ListForHidDevice and selects the first entry, which runs
 * DevicePName_SelectedIndexChanged to read the device identity into Define.VID/PID/SN and enable
 * controls by Functions.MainVersion. FWWrite_Click sends a fixed series of feature reports, writes
 * the embedded firmware to Functions.FWfilePath, loads it into Functions.filebtemp, starts the
 * update and enables the ISP timer, whose ticks poll Functions.SONIXISP for progress and a result
 * code. WndProc turns device plug and unplug messages into a delayed rescan, and it holds the
 * rescan back while an update is running.
 */
using System;
using System.Collections;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using MainPage.Properties;

namespace MainPage
{
    public partial class RX36_3003 : Form
    {
        private ArrayList filetemp = new ArrayList();
        private ArrayList filetemp2 = new ArrayList();
        private string[] str;
 
        //ISP Variable
        private ArrayList ffiletemp = new ArrayList();
        /// <summary>
        /// Only its Created flag is read here, in WndProc, as one of the conditions that hold back
        /// a direct rescan.
        /// </summary>
        private Form eform= new Form();
        /// <summary>
        /// Filled by ListForHidDevice. Device[0].Count is taken as the number of devices found, and
        /// Device[1] holds the entries shown in DevicePName and used for DevicePath, so a combo
        /// index is also an index into these lists.
        /// </summary>
        private ArrayList[] Device;
        /// <summary>
        /// Last code returned by Functions.SONIXISP. In ISP_Tick, 0 reports nothing, -1 means still
        /// updating, and other listed values index UpdateFirmware.FWERRCODE.
        /// </summary>
        private int ISPReturn;
        /// <summary>
        /// Copied from Functions.RAMHiByte and RAMLowByte each time a device is selected.
        /// </summary>
        private int SRAMHiByte;
        private int SRAMLowByte;
        private Stopwatch WatchTime = new Stopwatch();
        /// <summary>
        /// Copied from Define.CommandDelay on each selection.
        /// </summary>
        private int delay;
        /// <summary>
        /// Reset to 0 before each update is started.
        /// </summary>
        private long WatchTemp = 0;
        /// <summary>
        /// Replaced on each selection by the GetFeature result, and byte 2 of that result decides
        /// whether MainVersion 1 devices offer an update.
        /// </summary>
        private byte[] databuffer = new byte[6];
        /// <summary>
        /// The caller's title replaces the caption that InitializeComponent set.
        /// </summary>
        public RX36_3003(string Title)
        {
            InitializeComponent();
            this.Text = Title;
               
        }
        /// <summary>
        /// One-shot rescan. The timer disables itself before listing, so each time it is enabled it
        /// produces exactly one scan.
        /// </summary>
        private void StartListDevice_Tick(object sender, EventArgs e)
        {
            DevicePName.Items.Clear();
            //Depend on you device report descriptor
            Functions.PlugDevice = false;
            StartListDevice.Enabled = false;
            Device = HIDFunction.ListForHidDevice(0u, 3u);
            // With no devices found, the else branch disables the device group, clears the log and
            // resets the progress bar.
            if (Device[0].Count != 0)
            {
                // Device[0].Count bounds the loop while Device[1] supplies the text, so both lists
                // must have the same length.
                for (int Index = 0; Device[0].Count > Index; Index++)
                {
                    DevicePName.Items.Add(Device[1][Index]);

                }
                if (DevicePName.Items.Count > 0)
                {
                    // After Items.Clear the index is -1, so setting it to 0 is always a change and
                    // raises SelectedIndexChanged once on every scan that finds devices.
                    DevicePName.SelectedIndex = -1;
                    DevicePName.SelectedIndex = 0;
                }
            }
            else//~if (Device[0].Count != 0)~//         
                if (Device[0].Count == 0)
            {
                closebutton();
                ProgramMsg.Items.Clear();
                ProgressBarM.Value = 0;
            }//~if (Device[0].Count == 0)~//
        }
        //抓USB插拔訊息
        protected override void WndProc(ref Message m)
        {
            // The base handler runs first, so the form's normal message processing is unchanged;
            // the device-change handling only adds to it.
            base.WndProc(ref m);
            //USB 插拔的 Message Number = 537(WM_DEVICECHANGE)
            if (m.Msg == Win32Sets.WM_DEVICECHANGE)
            {
                //USB Message Number
                switch (m.WParam.ToInt32())
                {
                    //Device list changed = DBT_DEVNODES_CHANGED
                    case 0x0007:
                        // Each device-list change resets the rescan delay to 1200 ms.
                        StartListDevice.Interval = 1200;
                        // If an update is running, eform exists or a rescan is already pending,
                        // the code only marks PlugDevice. A pending rescan is restarted by
                        // switching Enabled off and on, so a burst of messages produces one scan
                        // 1200 ms after the last message.
                        if (ISP.Enabled || eform.Created || StartListDevice.Enabled)
                        {
                            Functions.PlugDevice = true;
                            if (StartListDevice.Enabled)
                            {
                                StartListDevice.Enabled = false;
                                StartListDevice.Enabled = true;
                                break;
                            }
                        }
                        else
                        {
                            // Otherwise the selected device's identity (mode 1) is read and
                            // compared with the stored VID, PID and SN. Whether or not it matches,
                            // the group is disabled and a rescan is scheduled.
                            Define.CompareDevice=HIDFunction.GetDevice(DevicePName.SelectedIndex, 1);
                            if (Define.CompareDevice.VendorID == Define.VID && Define.CompareDevice.ProductID==Define.PID && Define.CompareDevice.VersionNumber == Define.SN)//Check its it our device
                            {
                                closebutton();
                                StartListDevice.Enabled = true;
                            }
                            else
                            {
                                closebutton();
                                StartListDevice.Enabled = true;
                                break;
                            }
                        }
                        break;
                }
            }//~if (m.Msg == 537)~//        
        }
 
      
        /// <summary>
        /// Closing is refused while the ISP timer runs. Otherwise the extracted firmware file and
        /// the ISP DLL are deleted before the form closes.
        /// </summary>
        private void RX36_3003_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ISP.Enabled)
            {
                e.Cancel = true;
                // New messages go in at index 0, so the newest line is always at the top of the
                // log.
                ProgramMsg.Items.Insert(0, "韌體更新中,無法關閉!");
            }
            else
            try
            {
                File.Delete(Functions.FWfilePath);
                File.Delete(Define.ISPDLL);
            }
            catch (UnauthorizedAccessException)
            {
                // An UnauthorizedAccessException from either delete is caught here, and the form
                // still closes. If the first delete throws, the second one is skipped.
                e.Cancel = false;
            }
        }
        private void RX36_3003_Load(object sender, EventArgs e)
        {
            // Single-instance check: more than one process with this process's name means another
            // copy is running, so this one shows a message and closes.
            Process process = Process.GetCurrentProcess();
            Process[] processes = Process.GetProcessesByName(process.ProcessName);
            // Turns off the WinForms check for control access from threads other than the UI
            // thread, for the whole process.
            Control.CheckForIllegalCrossThreadCalls = false;
            if (processes.Length > 1)
            {
                MessageBox.Show(this.Text + " Running !",  this.Text, MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                Close();
            }
            else
            {
                try
                {
                    // Removes any ISP DLL left on disk before scanning starts; an access error is
                    // ignored.
                    File.Delete(Define.ISPDLL);
                }
                catch (UnauthorizedAccessException) { }
               
               
                // The first device scan runs 1200 ms after load rather than at once.
                StartListDevice.Enabled = true;
                FWWrite.Focus();
            }
        }
        /// <summary>
        /// Enables the device group only for MainVersion values 1 to 5; any other value leaves the
        /// group in its current state.
        /// </summary>
        private void openbutton()
        {
            //Device Info
            switch (Functions.MainVersion)
            {
                case 1:
                    DeviceInfo.Enabled = true;
                    break;
                case 2:
                    DeviceInfo.Enabled = true;
                    break;
                case 3:
                    DeviceInfo.Enabled = true;
                    break;
                case 4:
                    DeviceInfo.Enabled = true;
                     break;
                case 5:
                    DeviceInfo.Enabled = true;
                    break;
            }
        }
        /// <summary>
        /// Disabling the group also disables the combo box and the update button inside it, which
        /// stops re-clicks and device changes.
        /// </summary>
        private void closebutton()
        {
            //~Device Info~// 
            DeviceInfo.Enabled = false;
        }
        private void FWWrite_Click(object sender, EventArgs e)
        {
            // The group is disabled first, so nothing in it can be used while the blocking report
            // series and the update start-up run.
            closebutton();
            // Seventy-six 5-byte feature reports go to the selected device in this fixed order,
            // each followed by a 5 ms pause. That is 380 ms of sleeping on the UI thread, in
            // addition to transfer time.
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xdb, 0x6d, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xdc, 0xa5, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xdd, 0xf1, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xde, 0x50, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xdf, 0x80, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xe0, 0x01, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xe1, 0x30, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xe2, 0x01, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xe3, 0x03, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xe4, 0x05, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xe5, 0x07, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xe6, 0x09, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xe7, 0x09, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xe8, 0x0a, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xe9, 0x50, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xea, 0x83, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xeb, 0x2b, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xec, 0x20, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xed, 0x4e, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xee, 0x6c, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xef, 0x07, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xf0, 0x3c, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xf1, 0x5a, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xf2, 0x32, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xf3, 0x01, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xf4, 0x1f, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xf5, 0x09, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xf6, 0xbc, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xf7, 0x31, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xf8, 0x80, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xf9, 0xff, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xfa, 0x2c, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xfb, 0x51, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xfc, 0x81, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xfd, 0x85, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xfe, 0x00, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xff, 0x00, 0x3f }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xc4, 0x09, 0xa5, 0xc3 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xba, 0x6d, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xbb, 0xa5, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x80, 0xf1, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x81, 0x50, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x82, 0x80, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x83, 0x01, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x84, 0x30, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x85, 0x01, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x86, 0x03, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x87, 0x05, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x88, 0x07, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x89, 0x09, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x8a, 0x09, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x8b, 0x0a, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x8c, 0x50, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x8d, 0x83, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x8e, 0x2b, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x8f, 0x20, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x90, 0x4e, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x91, 0x6c, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x92, 0x07, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x93, 0x3c, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x94, 0x5a, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x95, 0x32, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x96, 0x01, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x97, 0x1f, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x98, 0x09, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x99, 0xbc, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x9a, 0x31, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x9b, 0x80, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x9c, 0xff, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x9d, 0x2c, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x9e, 0x51, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0x9f, 0x81, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xa0, 0x85, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xa1, 0x00, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xde, 0xa2, 0x00, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
            Functions.SetFeature(new byte[] { 0x00, 0xc4, 0x09, 0xa5, 0x00 }, DevicePName.SelectedIndex);
            System.Threading.Thread.Sleep(5);
                        try
            {
                // Writes the embedded firmware resource to FWfilePath starting at offset 0, then
                // adds the Hidden attribute to the file. An IOException shows its message, and the
                // code still goes on to the read step.
                FileStream fsInput = new FileStream(Functions.FWfilePath, FileMode.OpenOrCreate);
                if (File.Exists(Functions.FWfilePath))
                {
                    using (BinaryWriter init = new BinaryWriter(fsInput))
                    {
                        // This local array hides the filetemp field within the using block.
                        byte[] filetemp = Resources.GM20V2_AA_33B2__20130521_R1;
                        init.Write(filetemp, 0, filetemp.Length);
                        init.Flush();
                        init.Close();
                        //Set Hidden
                        File.SetAttributes(Functions.FWfilePath, File.GetAttributes(Functions.FWfilePath) | FileAttributes.Hidden);
                    }
                    fsInput.Close();
                }
            }
            catch (IOException a)
            {
                MessageBox.Show("Error:" + a.Message);
            }
            // The file is reopened and read back into the shared buffer Functions.filebtemp, so
            // the update uses the bytes as they are on disk.
            try
            {
                FileStream inputFile = new FileStream(Functions.FWfilePath, FileMode.Open);
                    if (File.Exists(Functions.FWfilePath))
                    {
                        using (BinaryReader reader = new BinaryReader(inputFile))
                        {
                            Int32 length = Convert.ToInt32(reader.BaseStream.Length);
                            // A file over 24832 bytes stops the click here. The update is not
                            // started, and the device group stays disabled.
                            if (length > 24832)
                            {
                                ProgramMsg.Items.Insert(0, "檔案太大");
                                return;
                            }
                            Functions.filebtemp = new byte[length];
                            for (int a = 0; a < length; a++)
                            {
                                // Copies the file one byte at a time; the array length equals the
                                // stream length taken above.
                                Functions.filebtemp[a] = reader.ReadByte();
                            }
                                reader.Close(); 
                            }
                        ProgressBarM.Minimum = 0;
                        // Sets the bar's range to 0–100, because the designer set Maximum to 0.
                        ProgressBarM.Maximum = 100;
                        ProgressBarM.Value = 0;
                        WatchTemp = 0;
                        // The DLL is loaded and the ISP timer is enabled before UpdatedFirmware is
                        // called. The timer's ticks run on the UI thread, so polling only begins
                        // after this handler returns.
                        Functions.ISPDLLLoad();
                        ISP.Enabled = true;
                        // True logs Functions.ProgramMessage and false logs "fail". In both cases
                        // the ISP timer stays enabled and keeps polling.
                        bool ISPOK = Functions.UpdatedFirmware(DevicePName.SelectedIndex, Define.VID , Define.PID );//Send UpdateFirmware Comment
                        if (ISPOK)
                        {
                            ProgramMsg.Items.Insert(0, Functions.ProgramMessage);
                        }
                        else ProgramMsg.Items.Insert(0, "fail");
                    }
                    
                    else MessageBox.Show("[" + Functions.filePath + "]不存在.", "讀取失敗");
                
            }
            catch (IOException ex)
            {
                MessageBox.Show("錯誤訊息:" + ex.Message, "IOException例外");
            }
        
        }
  
        /// <summary>
        /// Runs every 500 ms while an update is in progress, and polls the selected device for a
        /// status code and progress value.
        /// </summary>
        private void ISP_Tick(object sender, EventArgs e)
        {
            ISPReturn = Functions.SONIXISP(DevicePName.SelectedIndex , Define.VID, Define.PID);
            // A value of 100 or more is replaced by the bar's current value, so polling never
            // moves the bar to 100. For example, ProgressValue 100 with the bar at 87 leaves both
            // at 87; only codes 24 and 27 fill the bar.
            if (Functions.ProgressValue >= 100)
            { Functions.ProgressValue = ProgressBarM.Value; }
            ProgressBarM.Value = Functions.ProgressValue;
           
            if (ISPReturn != 0)
            {
                // Codes not listed, including 0, log nothing and leave the timer running, so
                // polling continues.
                switch (ISPReturn)
                {
                    case -1:
                        // -1 adds Define.Updating to the log on every tick and keeps polling.
                        ProgramMsg.Items.Insert(0, Define.Updating);
                        break;
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                    case 12:
                    case 13:
                    case 14:
                    case 15:
                    case 16:
                    case 17:
                    case 18:
                    case 19:
                    case 20:
                    case 21:
                    case 22:
                    case 23:
                    case 25:
                    case 26:
                    case 28:
                        // These codes log their FWERRCODE text and stop polling. The device group
                        // stays disabled, so the user must wait for a rescan to try again.
                        ProgramMsg.Items.Insert(0, UpdateFirmware.FWERRCODE[ISPReturn]);
                        ISP.Enabled = false;
                        break;
                    case 24:
                    case 27:
                        // Codes 24 and 27 fill the bar, log their own text and stop polling. Both
                        // show the FWERRCODE[24] message, then the application exits.
                        ProgressBarM.Value = 100;
                        ProgramMsg.Items.Insert(0, UpdateFirmware.FWERRCODE[ISPReturn]);
                        ISP.Enabled = false;
                        MessageBox.Show(UpdateFirmware.FWERRCODE[24], "MESSAGE"  );
                        Application.Exit();
                        break;
                }

            }

        }
        /// <summary>
        /// Runs for every scan that finds devices and for every user choice. It clears the log and
        /// sends "00,C4,00" to every listed device, not just the selected one.
        /// </summary>
        private void DevicePName_SelectedIndexChanged(object sender, EventArgs e)
        {
            ProgramMsg.Items.Clear();
            for (int Index = 0; DevicePName.Items.Count > Index; Index++)
            {
                    Functions.Send("00,C4,00", Index);
            }
            // An index of -1 skips all identity checks and leaves the controls as they are.
            if (DevicePName.SelectedIndex >= 0)
            {
                //Wireless devcie
                Define.CompareDevice = HIDFunction.GetDevice(DevicePName.SelectedIndex, 2);
                Functions.VersionSelect(Define.CompareDevice.VendorID, Define.CompareDevice.ProductID, Define.CompareDevice.VersionNumber);
                // An all-zero identity is treated as a device this form does not handle. The group
                // is disabled and another scan is scheduled.
                if (Define.CompareDevice.VendorID == 0 && Define.CompareDevice.ProductID == 0 && Define.CompareDevice.VersionNumber == 0)//Check its is our device
                {
                    closebutton();
                    StartListDevice.Enabled = true;
                }
                else
                {
                // These stored values are compared again in WndProc and passed to UpdatedFirmware
                // and SONIXISP.
                Define.VID = Define.CompareDevice.VendorID;
                Define.PID = Define.CompareDevice.ProductID;
                Define.SN = Define.CompareDevice.VersionNumber;
            SRAMHiByte = Functions.RAMHiByte;//Get IC RAM Hi Byte
                SRAMLowByte = Functions.RAMLowByte;//Get IC Ram Low Byte
                delay = Define.CommandDelay;  //Delay Value When PC IO Command Transfer To USB or USB to PC //by IC define
           
                // Must run before the SetFeature/GetFeature pair below, which use the selected
                // report setup and Functions.ReportID.
                Functions.FeatureReport(DevicePName.SelectedIndex );//Set Report Selection Feature\Interrupt
                DevicePath.Text = Device[1][DevicePName.SelectedIndex].ToString();//Update Device Path           
                // A 4-byte feature request is sent, and the device's reply is read back into
                // databuffer.
                Functions.SetFeature(new byte[] {0x00,0xC4,0x08,0x00}, DevicePName.SelectedIndex);
                databuffer  = Functions.GetFeature(Functions.ReportID, DevicePName.SelectedIndex);
                // MainVersion 1: if byte 2 of the reply equals 0x20, the button is disabled with a
                // "not need update" message; any other value enables it with prompts. The group
                // stays enabled either way, so the combo box remains usable.
                if (Functions.MainVersion == 1)
                {
                    //Device Info
                    DeviceInfo.Enabled = true;
                    //SonixWireless Version
                    if (databuffer[2] == 0x20)
                    {
                        FWWrite.Enabled = false;
                        ProgramMsg.Items.Insert(0, DevicePName.Items[DevicePName.SelectedIndex] + " not need update firmware!!");
                    }
                    else
                    {
                        openbutton();
                        FWWrite.Enabled = true;
                        ProgramMsg.Items.Insert(0, DevicePName.Items[DevicePName.SelectedIndex] + " need update firmware!!");
                        ProgramMsg.Items.Insert(0, "Please press F Key to run firmware update!");
                    }
                }
                else if (Functions.MainVersion == 3)
                {
                    // MainVersion 3 and 4 always enable the button. Version 2 disables it. Any
                    // other version only enables the group and leaves the button's previous
                    // Enabled state unchanged.
                    DeviceInfo.Enabled = true;
                    FWWrite.Enabled = true;
                    ProgramMsg.Items.Insert(0, "Please press F Key to run firmware update!");
                }
                else if (Functions.MainVersion == 2)
                {
                    DeviceInfo.Enabled = true;
                    FWWrite.Enabled = false;
                }
                 else if (Functions.MainVersion == 4)
                {
                    DeviceInfo.Enabled = true;
                    FWWrite.Enabled = true;
                }
                else
                {
                    DeviceInfo.Enabled = true;
                }
                FWWrite.Focus();
          }
            }  
                }
        /// <summary>
        /// This handler and the two below put focus back on FWWrite after clicks and pointer moves.
        /// The button's text carries the &amp;F mnemonic that the log prompt refers to.
        /// </summary>
        private void RX36_3003_MouseClick(object sender, MouseEventArgs e)
        {
            FWWrite.Focus();
        }

        private void FWWrite_MouseLeave(object sender, EventArgs e)
        {
            FWWrite.Focus();
        }

        private void RX36_3003_MouseEnter(object sender, EventArgs e)
        {
            FWWrite.Focus();
        }
        //------------------program end-----------------------
    }//~public partial class RX36_3003 : Form//
}//~namespace MainPage//
