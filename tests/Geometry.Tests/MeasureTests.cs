/*
 * Tests halconArithmetic.MeasurCircle on drawn grey discs and the camera-calibration setup calls.
 * Draw paints the discs into a throwaway folder and reads the image back through
 * ProductFixture.SaveAndRead. Measure wraps MeasurCircle with a fixed off-centre starting guess
 * and returns X, Y and radius, handing back the measure rectangles. The tests check the found
 * centre and radius, the choice of ring edge by transition, the -1 result when the threshold
 * exceeds the contrast, and the tuple CalibDataInit builds along with how a failed calibration
 * mark search is reported.
 */
using System;
using System.Drawing;
using System.IO;
using Geometry;
using Geometry.类;
using HalconDotNet;
using Xunit;

namespace Geometry.Tests
{
    public class MeasureTests
    {
        // A 200x200 image of gray bg with filled discs (radius, gray) drawn in turn about X 100, Y 90.
        private static HObject Draw(int bg, params (int Radius, int Gray)[] discs)
        {
            // A new folder per call keeps repeated draws from sharing one bitmap file. The finally
            // removes it after SaveAndRead has read the image, and also when drawing or reading
            // throws.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            try
            {
                using (var bmp = new Bitmap(200, 200))
                using (var g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.FromArgb(bg, bg, bg));
                    // Discs are painted in the given order, so a later, smaller disc overwrites
                    // the middle of an earlier one; the ring test relies on this.
                    foreach (var d in discs)
                    {
                        using (var brush = new SolidBrush(Color.FromArgb(d.Gray, d.Gray, d.Gray)))
                        {
                            // The bounding box is the square of side 2·Radius centred on (100,
                            // 90); for Radius 40 it spans X 60..140 and Y 50..130.
                            g.FillEllipse(brush, 100 - d.Radius, 90 - d.Radius, 2 * d.Radius, 2 * d.Radius);
                        }
                    }
                    return ProductFixture.SaveAndRead(bmp, Path.Combine(dir, "disc.bmp"));
                }
            }
            finally
            {
                Directory.Delete(dir, true);
            }
        }

        // MeasurCircle about a guess off the true centre; returns X, Y, radius.
        private static double[] Measure(HObject image, double radius, double threshold, edgeDir transition, out HObject rects)
        {
            // The guess (102, 88) is two pixels off the drawn centre on each axis, so a passing
            // test shows the fit moved the centre instead of returning the guess.
            var par = new measureParStruct
            {
                measureCenterX = 102, measureCenterY = 88, measureRadiu = radius, MeasureThreshold = threshold,
                MeasureEdgePointSelect = edgePointSelect.全部, MeasureTransition = transition, MinScore = 0.7
            };
            halconArithmetic.MeasurCircle(image, par, out double x, out double y, out double r, out HObject contour, out HObject edges, out rects);
            return new[] { x, y, r };
        }

        [Fact]
        public void MeasurCircle_FindsDrawnDiscCentreAndRadius()
        {
            HObject image = Draw(50, (40, 200));

            // Search radius 45 lies 5 pixels outside the true edge at 40; the disc-to-background
            // contrast is 200 − 50 = 150, well above threshold 20.
            double[] result = Measure(image, 45, 20, edgeDir.全部, out HObject rects);

            Assert.InRange(result[0], 99, 101);
            Assert.InRange(result[1], 89, 91);
            Assert.InRange(result[2], 39, 41);
            Assert.Equal(50, rects.CountObj());
        }

        [Fact]
        public void MeasurCircle_PicksRingEdgeByTransition()
        {
            // Light ring from radius 44 to 54 on black: dark to light going out at 44, light to dark at 54.
            HObject image = Draw(0, (54, 200), (44, 0));

            // Radius 49 sits midway between the two edges, so only the transition decides which
            // one is fitted: 黑到白 is expected at 44 and 白到黑 at 54.
            Assert.InRange(Measure(image, 49, 20, edgeDir.黑到白, out _)[2], 43, 45);
            Assert.InRange(Measure(image, 49, 20, edgeDir.白到黑, out _)[2], 53, 55);
        }

        [Fact]
        public void MeasurCircle_ThresholdAboveContrast_ReturnsMinusOnes()
        {
            HObject image = Draw(50, (40, 200));

            // Threshold 160 exceeds the only contrast in the image (150), so no edge qualifies and
            // MeasurCircle reports -1 for X, Y and radius.
            Assert.Equal(new double[] { -1, -1, -1 }, Measure(image, 45, 160, edgeDir.全部, out _));
        }

        [Fact]
        public void CalibDataInit_BuildsLineScanTuple_FindCalibObjectReportsMessage()
        {
            halconArithmetic.CalibDataInit(out HTuple startCamPar, out HTuple calibDataID, "caltab.descr",
                0.035, 0, 7e-6, 7e-6, 1024, 0, 2048, 1, 5e-5);

            // The expected text is a 12-element tuple: the nine numeric arguments in order, with a
            // 0 placed before the last one (5e-5) and another 0 appended.
            Assert.Equal("[\"line_scan\",0.035,0,7E-06,7E-06,1024,0,2048,1,0,5E-05,0]", startCamPar.ToString());
            HOperatorSet.GetCalibData(calibDataID, "camera", 0, "init_params", out HTuple initParams);
            Assert.Equal(startCamPar.ToString(), initParams.ToString());

            // An empty HObject gives FindCalibObject no image to search; it reports through
            // message and leaves all three outputs null, and CalibCamera on the same calibration
            // data then returns error -1.
            halconArithmetic.FindCalibObject(new HObject(), ref calibDataID, 0, out HTuple camPar, out HObject contours, out HObject cross, out string message);

            Assert.Contains("not part of the HALCON stand-in", message);
            Assert.Null(camPar);
            Assert.Null(contours);
            Assert.Null(cross);
            halconArithmetic.CalibCamera(calibDataID, out HTuple error, out HTuple cameraParams, out HTuple pose);
            Assert.Equal(-1, error.I);
        }
    }
}
