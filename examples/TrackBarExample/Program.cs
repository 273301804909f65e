using System;
using System.Windows.Forms;
using TrackBar = SetFormOpacity.TrackBar;

// Hosts the TrackBar on a form whose opacity follows the tracker: full at the left end, 20% at the right.
static class Program
{
    [STAThread]
    static void Main()
    {
        Form form = new Form { Text = "TrackBar: form opacity", ClientSize = new System.Drawing.Size(260, 60) };
        TrackBar trackBar = new TrackBar { Left = 10, Top = 10, Width = 240 };
        MouseEventHandler follow = (sender, e) => form.Opacity = 1.0 - 0.8 * trackBar.BarValue / trackBar.MaxBarValue;
        trackBar.MouseMove += follow;
        trackBar.MouseClick += follow;
        form.Controls.Add(trackBar);
        Application.Run(form);
    }
}
