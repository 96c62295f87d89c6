using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Geometry.类;
using HalconDotNet;
using ImageControl;
using ImageControl.ROI;

namespace Geometry.Tests
{
    /// <summary>
    /// A product saved as 创建模板's 完成 saves it: an L-shaped plate with a disc (asymmetric),
    /// its 150x100 template cut around (320, 240) of a 640x480 registration image.
    /// </summary>
    internal static class ProductFixture
    {
        /// <summary>
        /// Draws a 640x480 dark image with one product per (x, y, angle): the template's reference
        /// point (its centre) at pixel (x, y), turned counter-clockwise by angle degrees; saves it
        /// as .bmp at file and reads it.
        /// </summary>
        internal static HObject Draw(string file, params (float x, float y, float angle)[] products)
        {
            using (var bmp = new Bitmap(640, 480))
            using (var g = Graphics.FromImage(bmp))
            {
                g.Clear(Color.FromArgb(40, 40, 40));
                foreach (var p in products)
                {
                    // pixel (x, y) covers x..x+1 in drawing coordinates
                    g.ResetTransform();
                    g.TranslateTransform(p.x + 0.5f, p.y + 0.5f);
                    g.RotateTransform(-p.angle);
                    g.FillPolygon(Brushes.White, new[] { new PointF(-60, -40), new PointF(60, -40), new PointF(60, -10), new PointF(0, -10), new PointF(0, 40), new PointF(-60, 40) });
                    g.FillEllipse(Brushes.White, 23, 8, 24, 24);
                }
                return SaveAndRead(bmp, file);
            }
        }

        /// <summary>Saves bmp as .bmp at file (through a FileStream) and reads it.</summary>
        internal static HObject SaveAndRead(Bitmap bmp, string file)
        {
            using (var fs = new FileStream(file, FileMode.Create))
            {
                bmp.Save(fs, ImageFormat.Bmp);
            }
            HOperatorSet.ReadImage(out HObject image, file);
            return image;
        }

        /// <summary>Writes the four files of product name into folder (find angles -180..180°).</summary>
        internal static void Create(string folder, string name)
        {
            string path = folder + "\\" + name;
            HObject image = Draw(path + 创建模板.templateRegistrationImageFileName + ".bmp", (320, 240, 0));
            halconArithmetic.CropImage(image, new ROIRect(new LorvoniaPoint(320, 240), 0, 150, 100, Color.LimeGreen), out HObject template);
            // centre of gravity as 创建模板.CreatModel takes it
            HOperatorSet.GetImageSize(template, out HTuple w, out HTuple h);
            HOperatorSet.GenRectangle1(out HObject rect, 0, 0, h, w);
            HOperatorSet.AreaCenter(rect, out HTuple area, out HTuple row, out HTuple col);
            var modelPar = new modelParameter
            {
                angleStart = -180, angleExtent = 360, angleStep = 0.5, contrastMin = 30, contrastMax = 60,
                minSize = 20, minContrast = 10, numLevels = 4, optimization = "auto", metric = "use_polarity"
            };
            halconArithmetic.create_shape_model(template, col, row, out HTuple model, out HObject contours, out HObject contoursAtCentre, modelPar);

            var findPar = new findModelParameter
            {
                angleStart = -180, angleExtent = 360, minScore = 0.7, maxOverlap = 0.2, greediness = 0.7, minContrast = 10,
                FindROI = new ROIRect(new LorvoniaPoint(320, 240), 0, 630, 470, Color.LimeGreen),
                modelCenterOfGravity = new PointF((float)col.D, (float)row.D), angleOffest = 0
            };
            File<findModelParameter>.SaveFile(path + 创建模板.modelFindFileName, findPar);
            HOperatorSet.WriteImage(template, "bmp", 0, path + 创建模板.templateFileName);
            HOperatorSet.WriteImage(image, "bmp", 0, path + 创建模板.templateRegistrationImageFileName);
            HOperatorSet.WriteShapeModel(model, path + 创建模板.modelFileName);
        }
    }
}
