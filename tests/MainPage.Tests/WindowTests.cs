using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using static MainPage.Tests.Harness;

namespace MainPage.Tests
{
    public class WindowTests
    {
        [Fact]
        public void ScanListsTheNamedDevicesAndSelectsTheFirst()
        {
            // Each stand-in device shows col01 and col03; the keyboard is no ShareCode device.
            string list = Plug(NeedsUpdate, "046d c31c 0110 00 01 02", UpToDate);
            using (RX36_3003 window = Open())
            {
                ComboBox devices = Find<ComboBox>(window, "DevicePName");
                Assert.Equal(2, devices.Items.Count);
                Assert.All(devices.Items.Cast<string>(), path => Assert.Contains("vid_12cf&pid_0219&mi_00&col03", path));
                Assert.Equal(0, devices.SelectedIndex);
                Assert.Equal(devices.Items[0], Find<Label>(window, "DevicePath").Text);
                Assert.Equal(new[] { "Please press F Key to run firmware update!", devices.Items[0] + " need update firmware!!" }, Messages(window));
                Assert.True(Find<Button>(window, "FWWrite").Enabled);
                Assert.True(Find<GroupBox>(window, "DeviceInfo").Enabled);
                // "00,C4,00" to each listed device, then the selected one's request of its version.
                string[] log = Log(list);
                Assert.Equal(3, log.Length);
                Assert.All(log.Take(2), write => Assert.StartsWith("00 c4 00", write));
                Assert.Equal("00 c4 08 00 00 00 00 00", log[2]);
            }
        }

        [Fact]
        public void DeviceWithTheNewFirmwareNeedsNoUpdate()
        {
            Plug(UpToDate);
            using (RX36_3003 window = Open())
            {
                Assert.Equal(new[] { Find<ComboBox>(window, "DevicePName").Items[0] + " not need update firmware!!" }, Messages(window));
                Assert.False(Find<Button>(window, "FWWrite").Enabled);
            }
        }

        [Fact]
        public void SecondShareCodeEntryIsMainVersionTwo()
        {
            Plug("0c45 7500 2002 00 c4 10 00 00 00 00 00");
            using (RX36_3003 window = Open())
            {
                Assert.Equal(2, Functions.MainVersion);
                Assert.True(Find<GroupBox>(window, "DeviceInfo").Enabled);
                Assert.False(Find<Button>(window, "FWWrite").Enabled);
                Assert.Empty(Messages(window));
            }
        }

        [Fact]
        public void PluggingADeviceInRescansTheList()
        {
            string list = Plug(NeedsUpdate);
            using (RX36_3003 window = Open())
            {
                File.WriteAllLines(list, new[] { NeedsUpdate, UpToDate });
                DevicesChanged(window);
                Assert.Equal(2, Find<ComboBox>(window, "DevicePName").Items.Count);
            }
        }

        [Fact]
        public void UnpluggingTheLastDeviceDisablesTheGroupAndClearsTheMessages()
        {
            string list = Plug(NeedsUpdate);
            using (RX36_3003 window = Open())
            {
                Assert.NotEmpty(Messages(window));
                File.WriteAllText(list, "");
                DevicesChanged(window);
                Assert.Empty(Find<ComboBox>(window, "DevicePName").Items);
                Assert.False(Find<GroupBox>(window, "DeviceInfo").Enabled);
                Assert.Empty(Messages(window));
            }
        }

        [Fact]
        public void ClicksReturnTheFocusToTheUpdateButton()
        {
            Plug(NeedsUpdate);
            using (RX36_3003 window = Open())
            {
                Button update = Find<Button>(window, "FWWrite");
                foreach (string name in new[] { "ProgramMsg", "DevicePName", "ProgressBarM" })
                {
                    Control clicked = window.Controls.Find(name, true)[0];
                    Find<ComboBox>(window, "DevicePName").Focus();
                    Assert.False(update.Focused);
                    Mouse(clicked, "OnMouseClick", 5, 5);
                    Assert.True(update.Focused, name);
                }
            }
        }

        [Fact]
        public void StartOpensOneCopyThatScans()
        {
            string list = Plug(NeedsUpdate);
            using (Process first = Start())
            {
                Assert.True(Until(() => Log(list).Length == 2), "the first copy selects its device");
                using (Process second = Start())
                {
                    // The second copy shows "<title> Running !" and waits on it, without scanning.
                    Wait(4000);
                    Assert.False(second.HasExited);
                    Assert.Equal(2, Log(list).Length);
                    second.Kill();
                }
                first.Kill();
            }
        }

        private static Process Start()
        {
            // The Makefile's copy of the mono host named MainPage: Mono names another process by
            // its host and its own by its assembly, so only then do the copies see each other.
            ProcessStartInfo start = new ProcessStartInfo(Path.Combine(Define.ProgramFolder, "MainPage"), "\"" + typeof(RX36_3003).Assembly.Location + "\"");
            start.UseShellExecute = false;
            return Process.Start(start);
        }
    }
}
