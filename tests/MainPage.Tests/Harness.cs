using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using Thread = System.Threading.Thread;
using System.Windows.Forms;

namespace MainPage.Tests
{
    /// <summary>
    /// A fresh device list for the HID stand-in (HID_DEVICE_LIST) and the window that runs on it,
    /// driven through its own message loop.
    /// </summary>
    static class Harness
    {
        public const string NeedsUpdate = "12cf 0219 0001 00 c4 10 00 00 00 00 00";
        public const string UpToDate = "12cf 0219 0001 00 c4 20 00 00 00 00 00";

        public static string Plug(params string[] devices)
        {
            string list = Path.Combine(Path.GetTempPath(), "devices-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllLines(list, devices);
            Environment.SetEnvironmentVariable("HID_DEVICE_LIST", list);
            return list;
        }

        public static string[] Log(string list)
        {
            return File.Exists(list + ".log") ? File.ReadAllLines(list + ".log") : new string[0];
        }

        /// <summary>
        /// Runs the message loop until done() holds; false when it still doesn't after the time.
        /// </summary>
        public static bool Until(Func<bool> done, int seconds = 15)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.Elapsed.TotalSeconds > seconds)
                    return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }

        public static void Wait(int milliseconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            Until(() => watch.ElapsedMilliseconds > milliseconds);
        }

        /// <summary>
        /// Shows the window as Program.Main does and waits for its first scan.
        /// </summary>
        public static RX36_3003 Open()
        {
            RX36_3003 window = new RX36_3003("GAMING MOUSE MEMORY WRITER");
            window.Show();
            Until(() => !Timer(window, "StartListDevice").Enabled);
            return window;
        }

        public static T Find<T>(Control window, string name) where T : Control
        {
            return (T)window.Controls.Find(name, true)[0];
        }

        public static string[] Messages(Form window)
        {
            return Find<ListBox>(window, "ProgramMsg").Items.Cast<object>().Select(item => item.ToString()).ToArray();
        }

        public static Timer Timer(Form window, string name)
        {
            return (Timer)typeof(RX36_3003).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(window);
        }

        /// <summary>
        /// WM_DEVICECHANGE with DBT_DEVNODES_CHANGED, as Windows sends it when a device comes or goes,
        /// then the rescan it schedules.
        /// </summary>
        public static void DevicesChanged(RX36_3003 window)
        {
            object[] message = { Message.Create(window.Handle, Win32Sets.WM_DEVICECHANGE, new IntPtr(0x0007), IntPtr.Zero) };
            typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(window, message);
            Until(() => !Timer(window, "StartListDevice").Enabled);
        }

        /// <summary>
        /// Raises a control's own mouse event (OnMouseClick, OnMouseDown, ...).
        /// </summary>
        public static void Mouse(Control control, string raise, int x, int y, MouseButtons button = MouseButtons.Left)
        {
            MethodInfo method = typeof(Control).GetMethod(raise, BindingFlags.NonPublic | BindingFlags.Instance);
            method.Invoke(control, new object[] { new MouseEventArgs(button, 1, x, y, 0) });
        }
    }
}
