// Camera stand-in (a device is not rebuilt here): each Grab returns the next .bmp of its folder,
// in name order, round and round, read with HOperatorSet.ReadImage. Grab matches the module's
// MatchModelInterface.MatchInterface.Grab delegate.
using System;
using System.IO;
using HalconDotNet;

namespace Camera
{
    public class FolderCamera
    {
        private readonly string[] files;
        private int next;

        public FolderCamera(string folder)
        {
            files = Directory.GetFiles(folder, "*.bmp");
            if (files.Length == 0)
            {
                throw new FileNotFoundException("no .bmp files in " + folder);
            }
            Array.Sort(files, StringComparer.Ordinal);
        }

        public HObject Grab()
        {
            HOperatorSet.ReadImage(out HObject image, files[next]);
            next = (next + 1) % files.Length;
            return image;
        }
    }
}
