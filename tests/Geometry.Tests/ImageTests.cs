/*
 * Exercises the image helpers in halconArithmetic on small synthetic gray images. It covers
 * thresholding and circle fitting, border-blob removal, the image-to-machine affine calibration,
 * ROI cropping, and saving a registration image through GeometryMatch. Each test builds its input
 * from a formula and checks the result against values derived from that same formula.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Geometry;
using Geometry.类;
using HalconDotNet;
using ImageControl;
using ImageControl.ROI;
using Xunit;

namespace Geometry.Tests
{
    public class ImageTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ImageTests" + Guid.NewGuid().ToString("N"));

        public ImageTests() { Directory.CreateDirectory(dir); }

        public void Dispose() { Directory.Delete(dir, true); }

        // Draws a gray image pixel by pixel, saves it as .bmp and reads it back.
        private HObject Draw(int w, int h, Func<int, int, int> gray)
        {
            // Every call overwrites the same file, which is fine because each image is read back
            // before the next draw.
            string file = Path.Combine(dir, "drawn.bmp");
            using (var bmp = new Bitmap(w, h, PixelFormat.Format24bppRgb))
            {
                for (int y = 0; y < h; y++)
                    for (int x = 0; x < w; x++) bmp.SetPixel(x, y, Color.FromArgb(gray(x, y), gray(x, y), gray(x, y)));
                return ProductFixture.SaveAndRead(bmp, file);
            }
        }

        [Fact]
        public void DiscThroughBinaryzationAndSelectCircleRegion_GivesItsCentreAndRadius()
        {
            // A disc of radius 40 centred at column 100, row 70 is drawn at 220 on a background of
            // 20, so the 128–255 threshold keeps only the disc.
            HObject image = Draw(200, 160, (x, y) => (x - 100) * (x - 100) + (y - 70) * (y - 70) <= 40 * 40 ? 220 : 20);
            // The mask spans the whole 200 × 160 image.
            HOperatorSet.GenRectangle1(out HObject mask, 0, 0, 159, 199);

            halconArithmetic.binaryzation(image, mask, out HObject region, 128, 255);
            halconArithmetic.SelectCircleRegion(region, out HObject circle);
            // x is the column and y the row, as the asserts show.
            halconArithmetic.GetRegionCircle(circle, out double x, out double y, out double radius);

            Assert.InRange(x, 99, 101);
            Assert.InRange(y, 69, 71);
            Assert.InRange(radius, 39, 41);
        }

        [Fact]
        public void RemoveBoundray_DropsTheBlobTouchingTheBorderAndKeepsTheInnerOne()
        {
            // The left blob spans columns 0–20 and touches the left edge. The inner blob spans
            // columns 60–90 and rows 20–40.
            HObject image = Draw(120, 80, (x, y) => x <= 20 && y >= 30 && y <= 50 || x >= 60 && x <= 90 && y >= 20 && y <= 40 ? 255 : 0);
            HOperatorSet.Threshold(image, out HObject bright, 128, 255);
            HOperatorSet.Connection(bright, out HObject blobs);
            // The border region is the full 120 × 80 image.
            HOperatorSet.GenRectangle1(out HObject border, 0, 0, 79, 119);

            halconArithmetic.RemoveBoundray(blobs, border, out HObject kept);

            Assert.Equal(1, kept.CountObj());
            halconArithmetic.GetRegionCenter(kept, out double x, out double y);
            // The inner blob's centre is ((60+90)/2, (20+40)/2) = (75, 30), and it is exact
            // because the blob is a symmetric rectangle.
            Assert.Equal(75, x, 6);
            Assert.Equal(30, y, 6);
        }

        [Fact]
        public void ComputeTransformationMatrix_MapsImagePointsToMachinePointsWithTheOffset()
        {
            // Machine X = 0.5 col - 0.1 row + 10, Y = 0.2 col + 0.4 row - 5.
            double[] cols = { 0, 100, 0, 100, 50 }, rows = { 0, 0, 80, 80, 40 };
            double[] mx = new double[5], my = new double[5];
            for (int i = 0; i < 5; i++)
            {
                mx[i] = 0.5 * cols[i] - 0.1 * rows[i] + 10;
                my[i] = 0.2 * cols[i] + 0.4 * rows[i] - 5;
            }

            // The five points fit the affine map exactly, so the reported error is near zero.
            Assert.True(halconArithmetic.ComputeTransformationMatrix(cols, rows, mx, my, out HTuple mat, out double error));
            // The offset (2, 3) is added to X and subtracted from Y. For column 30, row 60: X = 15
            // − 6 + 10 + 2 = 21, and Y = 6 + 24 − 5 − 3 = 22.
            halconArithmetic.ImagePointToMechanical(30, 60, mat, out double X, out double Y, new PointF(2, 3));
            halconArithmetic.ImagePointToMechanical(new PointF(30, 60), mat, out PointF p, new PointF(2, 3));

            Assert.InRange(error, 0, 1e-4);
            Assert.Equal(0.5 * 30 - 0.1 * 60 + 10 + 2, X, 6);
            Assert.Equal(0.2 * 30 + 0.4 * 60 - 5 - 3, Y, 6);
            // The PointF overload must agree with the double overload to three places.
            Assert.Equal((float)X, p.X, 3);
            Assert.Equal((float)Y, p.Y, 3);
        }

        [Fact]
        public void CropImage_GivesTheRoiSizeAndItsPixels()
        {
            // Each pixel value depends on both x and y, so a crop shifted by even one pixel would
            // fail. The modulo keeps values in byte range.
            Func<int, int, int> gray = (x, y) => (3 * x + 7 * y) % 256;
            HObject image = Draw(120, 80, gray);
            // Centre (60.5, 40.5), 40 x 20: pixel centres 41..80 and 31..50 lie inside.
            var roi = new ROIRect(new LorvoniaPoint(60.5f, 40.5f), 0, 40, 20, Color.Red);

            halconArithmetic.CropImage(image, roi, out HObject crop);

            HOperatorSet.GetImageSize(crop, out HTuple w, out HTuple h);
            Assert.Equal(40, w.I);
            Assert.Equal(20, h.I);
            using (Bitmap bmp = Auxiliary.HObject2Bitmap(crop))
            {
                for (int y = 0; y < 20; y++)
                    for (int x = 0; x < 40; x++) Assert.Equal(gray(x + 41, y + 31), bmp.GetPixel(x, y).R);
            }

            // turned by 30° (in radians, as 创建模板 builds its ROIs) it is cut upright at its size,
            // give or take the turned region's pixel edges
            roi.angle = (float)ROIArithmetic.angleToRad(30);
            halconArithmetic.CropImage(image, roi, out HObject turned);
            HOperatorSet.GetImageSize(turned, out w, out h);
            Assert.InRange(w.I, 39, 42);
            Assert.InRange(h.I, 19, 22);
        }

        [Fact]
        public void SaveRegisterImage_WritesABmpThatReadsBackWithTheSamePixels()
        {
            Func<int, int, int> gray = (x, y) => (x * y + x) % 256;
            // LoadParms sets the folder and the name "p", and SaveRegisterImage builds its output
            // path from them.
            var match = new GeometryMatch();
            match.LoadParms(dir, "p");
            using (var bmp = new Bitmap(50, 30, PixelFormat.Format24bppRgb))
            {
                for (int y = 0; y < 30; y++)
                    for (int x = 0; x < 50; x++) bmp.SetPixel(x, y, Color.FromArgb(gray(x, y), gray(x, y), gray(x, y)));
                // The bitmap is converted to an 8-bit HObject before it is saved.
                Auxiliary.Bitmap2HObjectBpp8(bmp, out HObject image);
                match.SaveRegisterImage(image);
            }

            HOperatorSet.ReadImage(out HObject read, dir + "\\pGeometryTemplateRegistrationImage.bmp");

            using (Bitmap back = Auxiliary.HObject2Bitmap(read))
            {
                Assert.Equal(new Size(50, 30), back.Size);
                for (int y = 0; y < 30; y++)
                    for (int x = 0; x < 50; x++) Assert.Equal(gray(x, y), back.GetPixel(x, y).R);
            }
        }
    }
}
