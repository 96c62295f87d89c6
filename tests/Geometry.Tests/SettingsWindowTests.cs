/*
 * Drives the GeometryMatch settings window on a product saved by ProductFixture.Create. Private
 * fields are read by reflection, and the drag is made by calling the control's protected mouse
 * handlers directly. The first test checks the shown match and the search ROI. It then drags the
 * ROI, saves, and reads the files back with a second GeometryMatch. The second test starts and
 * stops grabbing without a camera and checks that the loaded image is still held.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Geometry.类;
using HalconDotNet;
using ImageControl.ROI;
using Xunit;

namespace Geometry.Tests
{
    /// <summary>
    /// The settings window as a host opens it on a saved product, a drag of its search ROI
    /// and its Save.
    /// </summary>
    public class SettingsWindowTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance per test, so each test gets its own folder holding product
        /// P, and Dispose removes it.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "settings" + Guid.NewGuid().ToString("N"));

        public SettingsWindowTests()
        {
            Directory.CreateDirectory(folder);
            ProductFixture.Create(folder, "P");
        }

        public void Dispose()
        {
            Directory.Delete(folder, true);
        }

        private static object Field(object o, string name)
        {
            // Reads a private instance field by reflection; a wrong name makes GetField return
            // null and the call throw.
            return o.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o);
        }

        private static void Mouse(Control c, string handler, Point p)
        {
            // Calls Control's protected OnMouseDown, OnMouseMove or OnMouseUp with a single
            // left-button press at p, so the control's drag handling runs without real mouse
            // input.
            typeof(Control).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(c, new object[] { new MouseEventArgs(MouseButtons.Left, 1, p.X, p.Y, 0) });
        }

        [Fact]
        public void SavedProductShowsItsMatchAndSaveKeepsTheDraggedSearchROI()
        {
            // Declared outside the using so the measured shift can be compared with the saved file
            // after the form is disposed.
            float dx;
            using (var form = new GeometryMatch(folder, "P", null))
            {
                var view = (LorvoniaImageControl.ImageControl)Field(form, "imageControl1");
                var time = (TextBox)Field(form, "tB_time");
                var roi = Assert.IsType<ROIRect>(view.EditROI[0]);
                Assert.Equal(320, roi.points[0].X);
                Assert.EndsWith("ms", time.Text);
                // the match centre is drawn where the template was cut
                var shown = (List<ROIBase>)Field(view, "noEditROI");
                var centre = Assert.Single(shown.OfType<ROIPoint>());
                Assert.Equal(Color.Yellow, centre.color);
                Assert.InRange(centre.points[0].X, 318, 322);
                Assert.InRange(centre.points[0].Y, 238, 242);

                // drag the search ROI 40 screen pixels to the right: it re-matches on mouse-up
                time.Text = "";
                // Because tB_time was just cleared, the later "ms" check proves a new match ran on
                // mouse-up.
                var start = new Point(view.Width / 2, view.Height / 2);
                Mouse(view, "OnMouseDown", start);
                PointF from = view.GetCurrentImagePoint();
                Mouse(view, "OnMouseMove", new Point(start.X + 40, start.Y));
                // dx is the drag in image pixels, the change of the image point under the cursor,
                // not the 40 screen pixels.
                dx = view.GetCurrentImagePoint().X - from.X;
                Mouse(view, "OnMouseUp", new Point(start.X + 40, start.Y));
                Assert.True(dx > 10);
                Assert.EndsWith("ms", time.Text);

                Assert.True(form.Save());
            }
            // A separate GeometryMatch reads the files back, so the asserts see what Save wrote: X
            // moved by dx and Y still 240, to two decimals.
            var reader = new GeometryMatch();
            Assert.True(reader.LoadParms(folder, "P"));
            var saved = (findModelParameter)Field(reader, "findModel");
            Assert.Equal(320 + dx, saved.FindROI.points[0].X, 2);
            Assert.Equal(240, saved.FindROI.points[0].Y, 2);
        }

        [Fact]
        public void StartGrabWithoutACamera_LeavesTheShownImage()
        {
            using (var form = new GeometryMatch(folder, "P", null))
            {
                // With no camera, starting and stopping the grab 300 ms apart must leave
                // soureImage holding the image loaded with the product.
                form.StartGrab(true);
                Thread.Sleep(300);
                form.StartGrab(false);
                Assert.True(((HObject)Field(form, "soureImage")).IsInitialized());
            }
        }
    }
}
