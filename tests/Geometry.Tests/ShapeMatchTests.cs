/*
 * Tests matching of the saved shape model on drawn images of the fixture product. Each test gets
 * its own folder with product P. Run loads the parameters through GeometryMatch.LoadParms and
 * calls RUN without a display control. Near then compares the returned points with where each
 * product was drawn. Other tests call find_model directly with a changed ROI type, or rewrite the
 * model origin and angle offset before running.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Geometry.类;
using HalconDotNet;
using ImageControl;
using Xunit;

namespace Geometry.Tests
{
    public class ShapeMatchTests : IDisposable
    {
        private readonly string dir = Path.Combine(Path.GetTempPath(), "ShapeMatch" + Guid.NewGuid().ToString("N"));

        public ShapeMatchTests()
        {
            Directory.CreateDirectory(dir);
            ProductFixture.Create(dir, "P");
        }

        public void Dispose() { Directory.Delete(dir, true); }

        // LoadParms + RUN (no control) on a drawn image of the given products.
        private List<LorvoniaPoint> Run(bool found, params (float x, float y, float angle)[] products)
        {
            var match = new GeometryMatch();
            Assert.True(match.LoadParms(dir, "P"));
            // RUN gets a null control, so only its return value, which must equal found, and the
            // points are checked; each call overwrites test.bmp in the test's folder.
            Assert.Equal(found, match.RUN(ProductFixture.Draw(Path.Combine(dir, "test.bmp"), products), null, out List<LorvoniaPoint> points));
            return points;
        }

        private static bool Near(LorvoniaPoint p, float x, float y, float angle)
        {
            // Position must lie within 1.5 pixels in X and Y, and Z, the angle, within 1 degree.
            return Math.Abs(p.X - x) < 1.5 && Math.Abs(p.Y - y) < 1.5 && Math.Abs(p.Z - angle) < 1;
        }

        [Fact]
        public void RUN_FindsTheProductShiftedAndTurned()
        {
            var points = Run(true, (400, 200, 30));

            Assert.True(Near(points.Single(), 400, 200, 30), $"{points[0].X} {points[0].Y} {points[0].Z}");
        }

        [Fact]
        public void RUN_GivesOnePointPerCopy()
        {
            // The copies differ in both position and angle; -120 lies inside the saved search
            // range of -180..180.
            var points = Run(true, (170, 130, 0), (470, 340, -120));

            Assert.Equal(2, points.Count);
            Assert.Contains(points, p => Near(p, 170, 130, 0));
            Assert.Contains(points, p => Near(p, 470, 340, -120));
        }

        [Fact]
        public void RUN_ReturnsFalseOnABlankImage()
        {
            // On a blank image RUN returns false and an empty list, not null.
            Assert.Empty(Run(false));
        }

        [Fact]
        public void find_model_WithANonRectangleROI_SearchesTheWholeImageAndKeepsIt()
        {
            var par = new findModelParameter();
            Assert.True(File<findModelParameter>.ReadFile(dir + "\\P" + 创建模板.modelFindFileName, ref par));
            // Only the ROI type changes, to POINT; the test expects find_model still to find the
            // one product and to leave the image initialized.
            par.FindROI.ROIType = ROITypeEnum.POINT;
            HOperatorSet.ReadShapeModel(dir + "\\P" + 创建模板.modelFileName, out HTuple model);
            HObject image = ProductFixture.Draw(Path.Combine(dir, "test.bmp"), (400, 200, 30));

            halconArithmetic.find_model(image, model, par, out HTuple row, out HTuple column, out HTuple angle, out HTuple score, (LorvoniaImageControl.ImageControl)null);

            Assert.Equal(1, score.Length);
            Assert.True(image.IsInitialized());
        }

        [Fact]
        public void ModelOriginAndAngleOffset_MoveTheReportedPointAndAngle()
        {
            // origin 10 rows down and 20 columns right of the reference point; angle offset 30°
            string path = dir + "\\P";
            HOperatorSet.ReadShapeModel(path + 创建模板.modelFileName, out HTuple model);
            // The origin is moved 10 rows and 20 columns from the reference point, and the model
            // is written back so LoadParms reads the changed one.
            HOperatorSet.SetShapeModelOrigin(model, 10, 20);
            HOperatorSet.WriteShapeModel(model, path + 创建模板.modelFileName);
            var par = new findModelParameter();
            Assert.True(File<findModelParameter>.ReadFile(path + 创建模板.modelFindFileName, ref par));
            par.angleOffest = 30;
            File<findModelParameter>.SaveFile(path + 创建模板.modelFindFileName, par);

            // Expected X = 300 + 10 = 310, Y = 250 − 20 = 230 and angle 90 − 30 = 60, so the angle
            // offset is subtracted from the found angle.
            var points = Run(true, (300, 250, 90));

            // turned by 90° the offset (row 10, col 20) becomes (row -20, col 10)
            Assert.True(Near(points.Single(), 310, 230, 60), $"{points[0].X} {points[0].Y} {points[0].Z}");
        }
    }
}
