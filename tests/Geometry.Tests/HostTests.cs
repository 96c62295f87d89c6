/*
 * Runs GeometryHost.Program.Start in-process against a temporary product folder. One test checks
 * that "register" saves the shot and "template" exports the saved template. The other checks that
 * "run" prints one line per input image.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using HalconDotNet;
using Xunit;

namespace Geometry.Tests
{
    /// <summary>
    /// The host's commands (start.sh) on a product saved as 创建模板 saves it.
    /// </summary>
    public class HostTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test gets its own folder.
        /// </summary>
        private readonly string folder = Path.Combine(Path.GetTempPath(), "HostTests" + Guid.NewGuid().ToString("N"));

        public HostTests()
        {
            Directory.CreateDirectory(folder);
            // Product "p" in this folder is what every command names in its first two arguments.
            ProductFixture.Create(folder, "p");
        }

        public void Dispose()
        {
            // The delete is recursive, so it also removes the images the commands wrote.
            Directory.Delete(folder, true);
        }

        private string[] Start(params string[] args)
        {
            var output = new StringWriter();
            // A nonzero exit code fails the test before any output is read.
            Assert.Equal(0, GeometryHost.Program.Start(args, output));
            // Empty entries are dropped, so a trailing newline does not add a blank line.
            return output.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
        }

        private static byte[] Pixels(string file)
        {
            HOperatorSet.ReadImage(out HObject image, file);
            // Only the first channel's pointer is taken.
            HOperatorSet.GetImagePointer1(image, out HTuple pointer, out HTuple type, out HTuple width, out HTuple height);
            // The copy is width × height bytes, one byte per pixel, so pixels compare correctly
            // only for 8-bit single-channel images.
            var pixels = new byte[width.I * height.I];
            Marshal.Copy(new IntPtr(pointer.L), pixels, 0, pixels.Length);
            return pixels;
        }

        [Fact]
        public void RegisterThenTemplate_WritesTheRegistrationImageAndGivesTheTemplate()
        {
            string shot = Path.Combine(folder, "shot.bmp"), template = Path.Combine(folder, "out.bmp");
            ProductFixture.Draw(shot, (200, 150, 30));

            Start(folder, "p", "register", shot);
            Start(folder, "p", "template", template);

            // "register" stores the shot under the product's prefixed file name in the folder, and
            // the path uses a backslash separator.
            Assert.Equal(Pixels(shot), Pixels(folder + "\\pGeometryTemplateRegistrationImage.bmp"));
            // "template" copies the saved template image to the given path.
            Assert.Equal(Pixels(folder + "\\pGeometryTemplate.bmp"), Pixels(template));
        }

        [Fact]
        public void Run_PrintsXYALinePerMatch_And未找到ForNone()
        {
            string shot = Path.Combine(folder, "shot.bmp"), blank = Path.Combine(folder, "blank.bmp");
            ProductFixture.Draw(shot, (200, 150, 30));
            ProductFixture.Draw(blank);

            // The shot contains a drawn part and the blank one does not, so exactly one line comes
            // back per image.
            string[] lines = Start(folder, "p", "run", shot, blank);

            Assert.Equal(2, lines.Length);
            // A match prints three space-separated numbers with two decimals, parsed with the
            // invariant culture.
            Assert.Matches(@"^-?\d+\.\d\d -?\d+\.\d\d -?\d+\.\d\d$", lines[0]);
            double[] xya = lines[0].Split(' ').Select(v => double.Parse(v, CultureInfo.InvariantCulture)).ToArray();
            // X, Y and the angle each have to lie within 1.0 of the drawn 200, 150 and 30.
            Assert.Equal(200, xya[0], 1.0);
            Assert.Equal(150, xya[1], 1.0);
            Assert.Equal(30, xya[2], 1.0);
            Assert.Equal("未找到", lines[1]);
        }
    }
}
