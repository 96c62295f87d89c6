// The host's part: the vision program that loads this module is not here, so this does what it
// does with the module, through the MatchModelInterface interfaces, and no more.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Camera;
using HalconDotNet;
using ImageControl;
using MatchModelInterface.MatchInterface;

namespace GeometryHost
{
    /// <summary>
    /// Entry point of the host. It reads the folder, the name and an optional command, then either
    /// runs one module action and exits, or opens the module's settings window.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// WinForms dialogs and Application.Run expect a single-threaded apartment, so Main carries
        /// STAThread.
        /// </summary>
        [STAThread]
        public static int Main(string[] args)
        {
            // the messages are Chinese, whatever the locale
            Console.OutputEncoding = new UTF8Encoding(false);
            // Start takes a TextWriter rather than writing to the console itself, so the results
            // can be captured by any writer; usage text still goes to stderr.
            return Start(args, Console.Out);
        }

        /// <summary>
        /// start.sh &lt;folder&gt; &lt;name&gt; [command]; prints to output, returns the exit code.
        /// </summary>
        public static int Start(string[] args, TextWriter output)
        {
            // Folder and name are both required; with fewer arguments the exit code is 2 from
            // Usage.
            if (args.Length < 2)
            {
                return Usage();
            }
            // a full path: under MONO_IOMAP, File.Exists misses "dir\\file" when dir has no '/'
            string folder = Path.GetFullPath(args[0]), name = args[1];
            // rest holds everything after folder and name. Its first item is taken as the command,
            // and an empty rest gives the empty command.
            List<string> rest = args.Skip(2).ToList();
            // An empty or unknown command falls through to Open with rest untouched, so an option
            // such as "--camera" in rest[0] is parsed there as an option rather than as a command.
            string command = rest.Count > 0 ? rest[0] : "";
            // 创建模板 writes its files into the folder
            Directory.CreateDirectory(folder);
            if (command == "center")
            {
                // The settings window's constructor loads the saved model and template.
                ISetModelCenter center = new Geometry.GeometryMatch(folder, name, null);
                // The center command passes null as the grab and returns 0 once SetModelCenter
                // comes back.
                center.SetModelCenter();
                return 0;
            }
            if (command == "run")
            {
                // Skip(1) drops the word "run", leaving image paths and the optional "--center"
                // flag.
                return Run(folder, name, rest.Skip(1).ToList(), output);
            }
            if (command == "register" || command == "template")
            {
                // Both register and template need exactly one path after the command word; any
                // other count prints usage.
                if (rest.Count != 2)
                {
                    return Usage();
                }
                // LoadParms sets the folder and name that both calls use.
                Geometry.GeometryMatch module = new Geometry.GeometryMatch();
                module.LoadParms(folder, name);
                if (command == "register")
                {
                    HOperatorSet.ReadImage(out HObject image, rest[1]);
                    ((ISaveRegisterImage)module).SaveRegisterImage(image);
                    return 0;
                }
                // If no template image is available the command prints a message and exits with 1.
                // Otherwise the path loses its extension first, so "out.bmp" becomes "out" and the
                // file is written as out.bmp.
                if (((ILoadTempImage)module).loadTemplateImage(out HObject template))
                {
                    // WriteImage adds ".bmp"
                    HOperatorSet.WriteImage(template, "bmp", 0, Path.ChangeExtension(rest[1], null));
                    return 0;
                }
                output.WriteLine("没有模板图像");
                return 1;
            }
            return Open(folder, name, rest, output);
        }

        //匹配每个图像文件，每个结果一行 X Y A
        private static int Run(string folder, string name, List<string> images, TextWriter output)
        {
            // Remove deletes the first "--center" wherever it appears and reports whether one was
            // found; the items left are treated as image paths.
            bool toCenter = images.Remove("--center");
            if (images.Count == 0)
            {
                return Usage();
            }
            // Parameters must load before any image is matched; on failure nothing is read and the
            // exit code is 1.
            IAlgorithmInterface algorithm = new Geometry.GeometryMatch();
            if (!algorithm.LoadParms(folder, name))
            {
                output.WriteLine("加载参数失败");
                return 1;
            }
            foreach (string file in images)
            {
                HOperatorSet.ReadImage(out HObject image, file);
                // The null argument means no display is given, and toCenter is the "--center"
                // flag. Each returned point becomes one line with two decimals in invariant
                // culture, so 12.5 prints as "12.50" on every locale, with Z as the third column.
                if (algorithm.RUN(image, null, out List<LorvoniaPoint> points, toCenter))
                {
                    foreach (LorvoniaPoint p in points)
                    {
                        output.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0:0.00} {1:0.00} {2:0.00}", p.X, p.Y, p.Z));
                    }
                }
                else
                {
                    // A miss prints a line and moves on to the next file, so the exit code stays 0
                    // even when nothing matched.
                    output.WriteLine("未找到");
                }
                // Each image is disposed as soon as its results are printed.
                image.Dispose();
            }
            return 0;
        }

        //设置窗口
        private static int Open(string folder, string name, List<string> options, TextWriter output)
        {
            // A null grab means the window opens without a camera.
            Grab grab = null;
            bool paramOnly = false, live = false;
            for (int i = 0; i < options.Count; i++)
            {
                // "--camera" is accepted only when a directory follows it; as the last item it
                // falls to the else branch and prints usage.
                if (options[i] == "--camera" && i + 1 < options.Count)
                {
                    // The pre-increment consumes the directory, so the loop does not read it again
                    // as an option.
                    grab = new FolderCamera(options[++i]).Grab;
                }
                else if (options[i] == "--param-only")
                {
                    paramOnly = true;
                }
                else if (options[i] == "--live")
                {
                    live = true;
                }
                else
                {
                    // Any unrecognised option stops startup with exit code 2.
                    return Usage();
                }
            }
            // live grabbing needs a camera
            if (live && grab == null)
            {
                return Usage();
            }
            Geometry.GeometryMatch window = new Geometry.GeometryMatch(folder, name, grab);
            IModuleInformation information = window;
            // The module's name and information text are printed before the window appears.
            output.WriteLine(information.GetName());
            output.WriteLine(information.GetInformation());
            // With "--param-only" SetSetParameter is called before the message loop starts.
            if (paramOnly)
            {
                ((ISetParameter)window).SetSetParameter();
            }
            if (live)
            {
                // Grabbing is hooked to Shown, so it starts only after the window is first
                // displayed.
                window.Shown += (s, e) => ((IStartGrab)window).StartGrab(true);
            }
            // Application.Run blocks until the window closes; the host then returns 0.
            Application.Run(window);
            return 0;
        }

        /// <summary>
        /// Usage writes to stderr, not to the output writer, and returns 2 for every argument
        /// error.
        /// </summary>
        private static int Usage()
        {
            Console.Error.WriteLine("usage: start.sh <folder> <name> [--camera <dir> [--live]] [--param-only]\n" +
                "       start.sh <folder> <name> center | run <image>... [--center] | register <image> | template <out.bmp>");
            return 2;
        }
    }
}
