using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using static MainPage.Tests.Harness;
using TrackBar = SetFormOpacity.TrackBar;

namespace MainPage.Tests
{
    /// <summary>
    /// At its 100x38 the tracker is 9x25 at (4 + BarValue, 6) and travels 0..81.
    /// </summary>
    public class TrackBarTests
    {
        /// <summary>
        /// Paints the control, which also places the tracker for hit tests, and returns the colour
        /// inside the tracker.
        /// </summary>
        private static Color Tracker(TrackBar trackBar)
        {
            using (Bitmap painted = new Bitmap(trackBar.Width, trackBar.Height))
            {
                trackBar.DrawToBitmap(painted, new Rectangle(Point.Empty, trackBar.Size));
                return painted.GetPixel(4 + trackBar.BarValue + 4, 14);
            }
        }

        [Fact]
        public void ClickJumpsWithinTheRangeOnly()
        {
            using (TrackBar trackBar = new TrackBar())
            {
                Mouse(trackBar, "OnMouseClick", 50, 19);
                Assert.Equal(50, trackBar.BarValue);
                Mouse(trackBar, "OnMouseClick", 82, 19);
                Assert.Equal(50, trackBar.BarValue);
            }
        }

        [Fact]
        public void DragMovesThePaintedTrackerUpToTheEnd()
        {
            using (TrackBar trackBar = new TrackBar())
            {
                Tracker(trackBar);
                Mouse(trackBar, "OnMouseDown", 60, 19);
                Mouse(trackBar, "OnMouseMove", 70, 19);
                Assert.Equal(0, trackBar.BarValue);

                Mouse(trackBar, "OnMouseClick", 30, 19);
                Tracker(trackBar);
                Mouse(trackBar, "OnMouseDown", 36, 19);
                Mouse(trackBar, "OnMouseMove", 56, 19);
                Assert.Equal(50, trackBar.BarValue);
                Mouse(trackBar, "OnMouseMove", 88, 19);
                Assert.Equal(50, trackBar.BarValue);
                Mouse(trackBar, "OnMouseMove", 87, 19);
                Assert.Equal(trackBar.MaxBarValue, trackBar.BarValue);
            }
        }

        [Fact]
        public void PressColoursTheTrackerAndLeaveResetsIt()
        {
            using (TrackBar trackBar = new TrackBar())
            {
                Color idle = Tracker(trackBar);
                Mouse(trackBar, "OnMouseDown", 8, 19);
                Assert.NotEqual(idle, Tracker(trackBar));
                typeof(Control).GetMethod("OnMouseLeave", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(trackBar, new object[] { EventArgs.Empty });
                Assert.Equal(idle, Tracker(trackBar));
            }
        }

        [Fact]
        public void ResizeRecomputesTheRange()
        {
            using (TrackBar trackBar = new TrackBar())
            {
                Assert.Equal(81, trackBar.MaxBarValue);
                trackBar.Size = new Size(200, 40);
                Assert.Equal(180, trackBar.MaxBarValue);
            }
        }
    }
}
