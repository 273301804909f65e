using System;
using System.Windows.Forms;

namespace MainPage
{
    static class Program
    {
        /// <summary>
        /// Opens the writer's window; its Load closes a second copy.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new RX36_3003("GAMING MOUSE MEMORY WRITER"));
        }
    }
}
