using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using MainPage.Properties;
using Xunit;
using static MainPage.Tests.Harness;

namespace MainPage.Tests
{
    public class FirmwareUpdateTests
    {
        private const string Failure = "Update Fail,Please unplug and plug your device!!";

        [Fact]
        public void UpdateSendsTheSequenceFlashesTheImageAndExits()
        {
            string list = Plug(NeedsUpdate);
            RX36_3003 window = Open();
            int selection = Log(list).Length;
            string box = null;
            int progress = 0;
            string[] messages = null;
            // The success box is modal; this timer ticks inside its loop and answers it.
            Timer answer = new Timer { Interval = 100 };
            answer.Tick += (sender, e) =>
            {
                foreach (Form shown in Application.OpenForms.Cast<Form>().Where(form => form != window).ToArray())
                {
                    box = shown.Text;
                    progress = Find<ProgressBar>(window, "ProgressBarM").Value;
                    messages = Messages(window);
                    shown.Close();
                }
            };
            answer.Start();
            Find<Button>(window, "FWWrite").PerformClick();
            Assert.True(Until(() => !window.Visible, 30));
            answer.Dispose();

            string[] writes = Log(list).Skip(selection).Select(write => write.Substring(0, 14)).ToArray();
            Assert.Equal(76, writes.Length);
            // Addresses DB..FF with 3F, the C3 latch, then BA, BB, 80..A2 with the same values and 00.
            Func<int, int, string[]> run = (first, count) => Enumerable.Range(first, count).Select(address => address.ToString("x2")).ToArray();
            string[] addresses = run(0xdb, 37).Concat(new[] { "09", "ba", "bb" }).Concat(run(0x80, 35)).Concat(new[] { "09" }).ToArray();
            Assert.Equal(addresses, writes.Select(write => write.Substring(6, 2)));
            Assert.Equal(writes.Take(37).Select(write => write.Substring(9, 2)), writes.Skip(38).Take(37).Select(write => write.Substring(9, 2)));
            Assert.All(writes.Take(37), write => Assert.EndsWith("3f", write));
            Assert.All(writes.Skip(38).Take(37), write => Assert.EndsWith("00", write));
            Assert.Equal("00 c4 09 a5 c3", writes[37]);
            Assert.Equal("00 c4 09 a5 00", writes[75]);

            Assert.Equal(Resources.GM20V2_AA_33B2__20130521_R1, File.ReadAllBytes(list + ".image"));
            Assert.Equal("MESSAGE", box);
            Assert.Equal(100, progress);
            Assert.Equal("Firmware update sucesses!!", messages[0]);
            Assert.Contains(Define.Updating, messages);
            Assert.False(File.Exists(Functions.FWfilePath));
            Assert.False(File.Exists(Define.ISPDLL));
        }

        [Fact]
        public void UnpluggingDuringTheUpdateFailsAndCloseWaitsForIt()
        {
            string list = Plug(NeedsUpdate, UpToDate);
            using (RX36_3003 window = Open())
            {
                Find<Button>(window, "FWWrite").PerformClick();
                Assert.True(Until(() => Find<ProgressBar>(window, "ProgressBarM").Value >= 20));

                window.Close();
                Assert.True(window.Visible);
                Assert.Equal("韌體更新中,無法關閉!", Messages(window)[0]);
                Assert.True(File.Exists(Functions.FWfilePath) && File.Exists(Define.ISPDLL));

                // The other mouse, of the same VID and PID, stays.
                File.WriteAllLines(list, new[] { UpToDate });
                DevicesChanged(window);
                Assert.True(Until(() => !Timer(window, "ISP").Enabled));
                Assert.Equal(Failure, Messages(window)[0]);
                Assert.True(window.Visible);
                // No rescan while the update ran.
                Assert.Equal(2, Find<ComboBox>(window, "DevicePName").Items.Count);

                window.Close();
                Assert.False(window.Visible);
                Assert.False(File.Exists(Functions.FWfilePath));
                Assert.False(File.Exists(Define.ISPDLL));
            }
        }
    }
}
