// Stand-in for MVTec HALCON's HOperatorSet: images, regions, contours and 2-D transforms, in managed C#.
// Pixel (row, column) is the pixel's centre; rows are Y (down), columns X. Files go through FileStream.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace HalconDotNet
{
    public static partial class HOperatorSet
    {
        #region 辅助

        internal static IEnumerable<HImage> Images(HObject obj)
        {
            var list = obj.Items.OfType<HImage>().ToList();
            if (list.Count == 0 || list.Count != obj.Items.Count)
            {
                throw new HOperatorException("Image expected");
            }
            return list;
        }

        internal static HImage FirstImage(HObject obj) { return Images(obj).First(); }

        // Regions of an object tuple (an image counts as its domain).
        internal static List<HRegion> Regions(HObject obj)
        {
            return obj.Items.Select(o => o is HImage ? ((HImage)o).Domain : o as HRegion ?? throw new HOperatorException("Region expected")).ToList();
        }

        // Union of all regions; an empty tuple is the empty region.
        internal static HRegion AllRegions(HObject obj)
        {
            return Regions(obj).Aggregate(new HRegion(), (a, b) => a.Union(b));
        }

        private static HObject Objects(IEnumerable<HIconic> items) { return new HObject(items); }

        private static HRegion ImageRect(HImage img) { return HRegion.Rectangle(0, 0, img.Height - 1, img.Width - 1); }

        private static double[] Mat(HTuple homMat2D)
        {
            var m = homMat2D.ToDArr();
            if (m.Length != 6) throw new HOperatorException("Homogeneous 2-D matrix expected");
            return m;
        }

        // a ∘ b: b is applied first.
        private static double[] Mul(double[] a, double[] b)
        {
            return new[]
            {
                a[0] * b[0] + a[1] * b[3], a[0] * b[1] + a[1] * b[4], a[0] * b[2] + a[1] * b[5] + a[2],
                a[3] * b[0] + a[4] * b[3], a[3] * b[1] + a[4] * b[4], a[3] * b[2] + a[4] * b[5] + a[5],
            };
        }

        private static double[] Invert(double[] m)
        {
            double det = m[0] * m[4] - m[1] * m[3];
            if (Math.Abs(det) < 1e-12) throw new HOperatorException("Matrix is not invertible");
            double a = m[4] / det, b = -m[1] / det, d = -m[3] / det, e = m[0] / det;
            return new[] { a, b, -a * m[2] - b * m[5], d, e, -d * m[2] - e * m[5] };
        }

        private static double[] Rotation(double phi)
        {
            double cs = Math.Cos(phi), sn = Math.Sin(phi);
            return new[] { cs, -sn, 0, sn, cs, 0 };
        }

        // Output image of size width x height: each pixel samples the source at inv(row, col), bilinear.
        // The domain holds the pixels whose nearest source pixel lies in the source domain.
        private static HImage Warp(HImage src, double[] inv, int width, int height)
        {
            var gray = new byte[width * height];
            var inside = new bool[width * height];
            for (int r = 0; r < height; r++)
            {
                for (int c = 0; c < width; c++)
                {
                    double sr = inv[0] * r + inv[1] * c + inv[2], sc = inv[3] * r + inv[4] * c + inv[5];
                    int nr = (int)Math.Floor(sr + 0.5), nc = (int)Math.Floor(sc + 0.5);
                    if (nr < 0 || nc < 0 || nr >= src.Height || nc >= src.Width || !src.Domain.Contains(nr, nc)) continue;
                    double v = src.Bilinear(Math.Max(0, Math.Min(src.Height - 1, sr)), Math.Max(0, Math.Min(src.Width - 1, sc)));
                    gray[r * width + c] = (byte)Math.Max(0, Math.Min(255, Math.Round(v)));
                    inside[r * width + c] = true;
                }
            }
            return new HImage(width, height, gray, HRegion.FromPredicate(0, height - 1, 0, width - 1, (r, c) => inside[r * width + c]));
        }

        private static HRegion TransRegion(HRegion region, double[] m)
        {
            int row0, col0, row1, col1;
            if (!region.Box(out row0, out col0, out row1, out col1)) return new HRegion();
            var inv = Invert(m);
            double minR = double.MaxValue, maxR = double.MinValue, minC = double.MaxValue, maxC = double.MinValue;
            foreach (var p in new[] { (row0 - 0.5, col0 - 0.5), (row0 - 0.5, col1 + 0.5), (row1 + 0.5, col0 - 0.5), (row1 + 0.5, col1 + 0.5) })
            {
                double r = m[0] * p.Item1 + m[1] * p.Item2 + m[2], c = m[3] * p.Item1 + m[4] * p.Item2 + m[5];
                minR = Math.Min(minR, r); maxR = Math.Max(maxR, r); minC = Math.Min(minC, c); maxC = Math.Max(maxC, c);
            }
            return HRegion.FromPredicate((int)Math.Floor(minR), (int)Math.Ceiling(maxR), (int)Math.Floor(minC), (int)Math.Ceiling(maxC), (r, c) =>
                region.Contains((int)Math.Floor(inv[0] * r + inv[1] * c + inv[2] + 0.5), (int)Math.Floor(inv[3] * r + inv[4] * c + inv[5] + 0.5)));
        }

        private static HRegion Circle(double row, double col, double radius)
        {
            return HRegion.FromPredicate((int)Math.Floor(row - radius), (int)Math.Ceiling(row + radius), (int)Math.Floor(col - radius), (int)Math.Ceiling(col + radius),
                (r, c) => (r - row) * (r - row) + (c - col) * (c - col) <= radius * radius + 1e-6);
        }

        // Smallest enclosing circle of the run ends (randomised incremental).
        private static void MinCircle(HRegion region, out double row, out double col, out double radius)
        {
            var pts = region.Runs.SelectMany(r => new[] { (r.Row + 0.0, r.C0 + 0.0), (r.Row + 0.0, r.C1 + 0.0) }).Distinct().ToList();
            row = col = radius = 0;
            if (pts.Count == 0) return;
            var rnd = new Random(1);
            pts = pts.OrderBy(p => rnd.Next()).ToList();
            double cr = pts[0].Item1, cc = pts[0].Item2, rr = 0;
            Func<(double, double), bool> inCircle = p => Math.Sqrt((p.Item1 - cr) * (p.Item1 - cr) + (p.Item2 - cc) * (p.Item2 - cc)) <= rr + 1e-7;
            Action<(double, double), (double, double)> two = (a, b) =>
            {
                cr = (a.Item1 + b.Item1) / 2; cc = (a.Item2 + b.Item2) / 2;
                rr = Math.Sqrt((a.Item1 - b.Item1) * (a.Item1 - b.Item1) + (a.Item2 - b.Item2) * (a.Item2 - b.Item2)) / 2;
            };
            for (int i = 1; i < pts.Count; i++)
            {
                if (inCircle(pts[i])) continue;
                cr = pts[i].Item1; cc = pts[i].Item2; rr = 0;
                for (int j = 0; j < i; j++)
                {
                    if (inCircle(pts[j])) continue;
                    two(pts[i], pts[j]);
                    for (int k = 0; k < j; k++)
                    {
                        if (inCircle(pts[k])) continue;
                        var (ay, ax) = pts[i]; var (by, bx) = pts[j]; var (qy, qx) = pts[k];
                        double d = 2 * (ax * (by - qy) + bx * (qy - ay) + qx * (ay - by));
                        if (Math.Abs(d) < 1e-12)
                        {
                            two(pts[i], pts[k]);
                            if (!inCircle(pts[j])) two(pts[j], pts[k]);
                            continue;
                        }
                        double a2 = ax * ax + ay * ay, b2 = bx * bx + by * by, q2 = qx * qx + qy * qy;
                        cc = (a2 * (by - qy) + b2 * (qy - ay) + q2 * (ay - by)) / d;
                        cr = (a2 * (qx - bx) + b2 * (ax - qx) + q2 * (bx - ax)) / d;
                        rr = Math.Sqrt((ax - cc) * (ax - cc) + (ay - cr) * (ay - cr));
                    }
                }
            }
            row = cr; col = cc; radius = rr;
        }

        #endregion

        #region 图像

        public static void ReadImage(out HObject image, HTuple fileName)
        {
            try
            {
                // The file name is opened exactly as given, with no extension added and no image
                // search path, unlike HALCON.
                using (var fs = new FileStream(fileName.S, FileMode.Open, FileAccess.Read))
                using (var bmp = new Bitmap(fs))
                {
                    int w = bmp.Width, h = bmp.Height;
                    // Every file, colour ones included, becomes one gray channel here, weighted
                    // 0.299, 0.587 and 0.114 for red, green and blue (the locked bytes are in
                    // blue, green, red order); HALCON reads a colour file as a three-channel
                    // image.
                    var data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.ReadOnly, PixelFormat.Format24bppRgb);
                    var line = new byte[data.Stride];
                    var gray = new byte[w * h];
                    for (int y = 0; y < h; y++)
                    {
                        Marshal.Copy(new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), line, 0, data.Stride);
                        for (int x = 0; x < w; x++)
                        {
                            gray[y * w + x] = (byte)((line[3 * x] * 114 + line[3 * x + 1] * 587 + line[3 * x + 2] * 299 + 500) / 1000);
                        }
                    }
                    bmp.UnlockBits(data);
                    image = new HObject(new HImage(w, h, gray));
                }
            }
            catch (Exception ex) when (!(ex is HOperatorException))
            {
                throw new HOperatorException("ReadImage: cannot read " + fileName.S + ": " + ex.Message);
            }
        }

        // Writes a gray bitmap; pixels outside the domain get fillColor (unless it is negative).
        public static void WriteImage(HObject image, HTuple format, HTuple fillColor, HTuple fileName)
        {
            if (format.S != "bmp") throw new HOperatorException("WriteImage: only bmp is supported");
            var img = FirstImage(image);
            string name = fileName.S.EndsWith(".bmp", StringComparison.OrdinalIgnoreCase) ? fileName.S : fileName.S + ".bmp";
            int w = img.Width, h = img.Height, fill = fillColor.I;
            using (var bmp = new Bitmap(w, h, PixelFormat.Format24bppRgb))
            {
                var data = bmp.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
                var line = new byte[data.Stride];
                for (int y = 0; y < h; y++)
                {
                    for (int x = 0; x < w; x++)
                    {
                        byte v = fill >= 0 && !img.Domain.Contains(y, x) ? (byte)fill : img[y, x];
                        line[3 * x] = line[3 * x + 1] = line[3 * x + 2] = v;
                    }
                    Marshal.Copy(line, 0, new IntPtr(data.Scan0.ToInt64() + (long)y * data.Stride), data.Stride);
                }
                bmp.UnlockBits(data);
                using (var fs = new FileStream(name, FileMode.Create, FileAccess.Write))
                {
                    bmp.Save(fs, ImageFormat.Bmp);
                }
            }
        }

        public static void GetImageSize(HObject image, out HTuple width, out HTuple height)
        {
            var list = Images(image).ToList();
            width = new HTuple(list.Select(i => i.Width).ToArray());
            height = new HTuple(list.Select(i => i.Height).ToArray());
        }

        // The pointer stays valid until the image is disposed.
        public static void GetImagePointer1(HObject image, out HTuple pointer, out HTuple type, out HTuple width, out HTuple height)
        {
            var img = FirstImage(image);
            if (!img.pin.IsAllocated) img.pin = GCHandle.Alloc(img.Gray, GCHandleType.Pinned);
            pointer = new HTuple(img.pin.AddrOfPinnedObject());
            type = "byte";
            width = img.Width;
            height = img.Height;
        }

        // Copies width * height bytes from the pointer.
        public static void GenImage1(out HObject image, HTuple type, HTuple width, HTuple height, HTuple pixelPointer)
        {
            if (type.S != "byte") throw new HOperatorException("GenImage1: only byte images are supported");
            var gray = new byte[width.I * height.I];
            Marshal.Copy(pixelPointer.IP, gray, 0, gray.Length);
            image = new HObject(new HImage(width.I, height.I, gray));
        }

        // Box filter; the borders are mirrored. The domain is kept.
        public static void MeanImage(HObject image, out HObject imageMean, HTuple maskWidth, HTuple maskHeight)
        {
            imageMean = Objects(Images(image).Select(img =>
            {
                int w = img.Width, h = img.Height, mw = maskWidth.I, mh = maskHeight.I;
                Func<int, int, int> mirror = (i, n) => Math.Max(0, Math.Min(n - 1, i < 0 ? -i : i >= n ? 2 * n - 2 - i : i));
                var tmp = new int[w * h];
                for (int r = 0; r < h; r++)
                    for (int c = 0; c < w; c++)
                    {
                        int s = 0;
                        for (int k = c - mw / 2; k < c - mw / 2 + mw; k++) s += img[r, mirror(k, w)];
                        tmp[r * w + c] = s;
                    }
                var gray = new byte[w * h];
                for (int r = 0; r < h; r++)
                    for (int c = 0; c < w; c++)
                    {
                        int s = 0;
                        for (int k = r - mh / 2; k < r - mh / 2 + mh; k++) s += tmp[mirror(k, h) * w + c];
                        gray[r * w + c] = (byte)((s + mw * mh / 2) / (mw * mh));
                    }
                return (HIconic)new HImage(w, h, gray, (HRegion)img.Domain.Copy());
            }));
        }

        // phi in degrees, counter-clockwise on screen, about the image centre; same size.
        public static void RotateImage(HObject image, out HObject imageRotate, HTuple phi, HTuple interpolation)
        {
            imageRotate = Objects(Images(image).Select(img =>
            {
                double cr = (img.Height - 1) / 2.0, cc = (img.Width - 1) / 2.0;
                var m = Mul(new double[] { 1, 0, cr, 0, 1, cc }, Mul(Rotation(phi.D * Math.PI / 180), new double[] { 1, 0, -cr, 0, 1, -cc }));
                // The interpolation argument is ignored and sampling is always bilinear, whereas
                // HALCON honours modes such as "nearest_neighbor" and "constant".
                return (HIconic)Warp(img, Invert(m), img.Width, img.Height);
            }));
        }

        // "column": left and right swap; "row": top and bottom swap.
        public static void MirrorImage(HObject image, out HObject imageMirror, HTuple mode)
        {
            bool column = mode.S == "column";
            if (!column && mode.S != "row") throw new HOperatorException("MirrorImage: unsupported mode " + mode.S);
            imageMirror = Objects(Images(image).Select(img =>
            {
                int w = img.Width, h = img.Height;
                var gray = new byte[w * h];
                for (int r = 0; r < h; r++)
                    for (int c = 0; c < w; c++) gray[r * w + c] = column ? img[r, w - 1 - c] : img[h - 1 - r, c];
                var domain = new HRegion(img.Domain.Runs.Select(x => column ? new HRun(x.Row, w - 1 - x.C1, w - 1 - x.C0) : new HRun(h - 1 - x.Row, x.C0, x.C1)));
                return (HIconic)new HImage(w, h, gray, domain);
            }));
        }

        // adaptImageSize "true": the output grows so that nothing is cut at the right or bottom.
        public static void AffineTransImage(HObject image, out HObject imageAffineTrans, HTuple homMat2D, HTuple interpolation, HTuple adaptImageSize)
        {
            var m = Mat(homMat2D);
            imageAffineTrans = Objects(Images(image).Select(img =>
            {
                int w = img.Width, h = img.Height;
                if (adaptImageSize.S == "true")
                {
                    double maxR = 0, maxC = 0;
                    foreach (var p in new[] { (-0.5, -0.5), (-0.5, w - 0.5), (h - 0.5, -0.5), (h - 0.5, w - 0.5) })
                    {
                        maxR = Math.Max(maxR, m[0] * p.Item1 + m[1] * p.Item2 + m[2]);
                        maxC = Math.Max(maxC, m[3] * p.Item1 + m[4] * p.Item2 + m[5]);
                    }
                    h = Math.Max(1, (int)Math.Ceiling(maxR + 0.5 - 1e-6));
                    w = Math.Max(1, (int)Math.Ceiling(maxC + 0.5 - 1e-6));
                }
                // As in RotateImage, the interpolation argument is ignored and sampling is
                // bilinear.
                return (HIconic)Warp(img, Invert(m), w, h);
            }));
        }

        // The new domain is the old one intersected with the region.
        public static void ReduceDomain(HObject image, HObject region, out HObject imageReduced)
        {
            var reg = AllRegions(region);
            imageReduced = Objects(Images(image).Select(img => (HIconic)new HImage(img.Width, img.Height, img.Gray, img.Domain.Intersect(reg))));
        }

        public static void ChangeDomain(HObject image, HObject newDomain, out HObject imageNew)
        {
            var reg = AllRegions(newDomain);
            imageNew = Objects(Images(image).Select(img => (HIconic)new HImage(img.Width, img.Height, img.Gray, ImageRect(img).Intersect(reg))));
        }

        // Cuts the image to the bounding box of its domain.
        public static void CropDomain(HObject image, out HObject imagePart)
        {
            imagePart = Objects(Images(image).Select(img =>
            {
                int r0, c0, r1, c1;
                if (!img.Domain.Box(out r0, out c0, out r1, out c1)) throw new HOperatorException("CropDomain: empty domain");
                int w = c1 - c0 + 1, h = r1 - r0 + 1;
                var gray = new byte[w * h];
                for (int r = 0; r < h; r++) Array.Copy(img.Gray, (r0 + r) * img.Width + c0, gray, r * w, w);
                return (HIconic)new HImage(w, h, gray, img.Domain.Shift(-r0, -c0));
            }));
        }

        public static void GenEmptyObj(out HObject emptyObject)
        {
            emptyObject = new HObject(new HIconic[0]);
        }

        #endregion

        #region 区域

        public static void GenRectangle1(out HObject rectangle, HTuple row1, HTuple column1, HTuple row2, HTuple column2)
        {
            rectangle = new HObject(HRegion.Rectangle((int)Math.Round(row1.D), (int)Math.Round(column1.D), (int)Math.Round(row2.D), (int)Math.Round(column2.D)));
        }

        // Pixels whose centre lies in the rectangle; phi turns the length1 axis counter-clockwise from the column axis.
        public static void GenRectangle2(out HObject rectangle, HTuple row, HTuple column, HTuple phi, HTuple length1, HTuple length2)
        {
            double r0 = row.D, c0 = column.D, l1 = length1.D, l2 = length2.D, cs = Math.Cos(phi.D), sn = Math.Sin(phi.D);
            double ext = Math.Abs(l1 * cs) + Math.Abs(l2 * sn) + 1, ext2 = Math.Abs(l1 * sn) + Math.Abs(l2 * cs) + 1;
            rectangle = new HObject(HRegion.FromPredicate((int)Math.Floor(r0 - ext2), (int)Math.Ceiling(r0 + ext2), (int)Math.Floor(c0 - ext), (int)Math.Ceiling(c0 + ext), (r, c) =>
            {
                double dr = r - r0, dc = c - c0;
                return Math.Abs(dc * cs - dr * sn) <= l1 + 1e-9 && Math.Abs(dc * sn + dr * cs) <= l2 + 1e-9;
            }));
        }

        // One region per image, taken within the image's domain.
        public static void Threshold(HObject image, out HObject region, HTuple minGray, HTuple maxGray)
        {
            double lo = minGray.D, hi = maxGray.D;
            region = Objects(Images(image).Select(img => (HIconic)new HRegion(img.Domain.Runs.SelectMany(run =>
            {
                var runs = new List<HRun>();
                for (int c = run.C0, start = -1; c <= run.C1 + 1; c++)
                {
                    bool ins = c <= run.C1 && img[run.Row, c] >= lo && img[run.Row, c] <= hi;
                    if (ins && start < 0) start = c;
                    else if (!ins && start >= 0) { runs.Add(new HRun(run.Row, start, c - 1)); start = -1; }
                }
                return runs;
            }))));
        }

        // Each region of the first tuple with all regions of the second (an empty tuple is the empty region).
        private static HObject PerRegion(HObject region1, HObject region2, Func<HRegion, HRegion, HRegion> op)
        {
            var all = AllRegions(region2);
            var list = Regions(region1);
            if (list.Count == 0) list.Add(new HRegion());
            return Objects(list.Select(r => (HIconic)op(r, all)));
        }

        public static void Union2(HObject region1, HObject region2, out HObject regionUnion)
        {
            regionUnion = PerRegion(region1, region2, (a, b) => a.Union(b));
        }

        public static void Difference(HObject region, HObject sub, out HObject regionDifference)
        {
            regionDifference = PerRegion(region, sub, (a, b) => a.Subtract(b));
        }

        public static void Intersection(HObject region1, HObject region2, out HObject regionIntersection)
        {
            regionIntersection = PerRegion(region1, region2, (a, b) => a.Intersect(b));
        }

        public static void AreaCenter(HObject regions, out HTuple area, out HTuple row, out HTuple column)
        {
            var list = Regions(regions);
            area = new HTuple(list.Select(r => (int)r.Area).ToArray());
            row = new HTuple(list.Select(r => r.Area == 0 ? 0 : r.Runs.Sum(x => (double)x.Row * (x.C1 - x.C0 + 1)) / r.Area).ToArray());
            column = new HTuple(list.Select(r => r.Area == 0 ? 0 : r.Runs.Sum(x => (x.C0 + x.C1) / 2.0 * (x.C1 - x.C0 + 1)) / r.Area).ToArray());
        }

        // 8-neighbourhood.
        public static void Connection(HObject region, out HObject connectedRegions)
        {
            // The neighbourhood is fixed at 8 here; HALCON takes it from the system setting
            // "neighborhood", which defaults to 8.
            connectedRegions = Objects(Regions(region).SelectMany(r => r.Components(true)));
        }

        // Fills the holes: everything but the outer part of the complement in a frame around the region.
        public static void FillUp(HObject region, out HObject regionFillUp)
        {
            regionFillUp = Objects(Regions(region).Select(r =>
            {
                int r0, c0, r1, c1;
                if (!r.Box(out r0, out c0, out r1, out c1)) return (HIconic)new HRegion();
                var frame = HRegion.Rectangle(r0 - 1, c0 - 1, r1 + 1, c1 + 1);
                var outer = frame.Subtract(r).Components(false).First(x => x.Contains(r0 - 1, c0 - 1));
                return frame.Subtract(outer);
            }));
        }

        public static void OpeningCircle(HObject region, out HObject regionOpening, HTuple radius)
        {
            regionOpening = Objects(Regions(region).Select(r => (HIconic)r.ErodeCircle(radius.D).DilateCircle(radius.D)));
        }

        // Only the feature "area".
        public static void SelectShape(HObject regions, out HObject selectedRegions, HTuple features, HTuple operation, HTuple min, HTuple max)
        {
            // The operation argument is ignored; with the single feature allowed here, HALCON's
            // "and" and "or" give the same result anyway.
            if (features.S != "area") throw new HOperatorException("SelectShape: only the feature area is supported");
            double lo = min.D, hi = max.D;
            selectedRegions = Objects(Regions(regions).Where(r => r.Area >= lo && r.Area <= hi).Select(r => (HIconic)r.Copy()));
        }

        // "outer_circle" (smallest enclosing circle) or "rectangle1" (bounding box).
        public static void ShapeTrans(HObject region, out HObject regionTrans, HTuple type)
        {
            string t = type.S;
            if (t != "outer_circle" && t != "rectangle1") throw new HOperatorException("ShapeTrans: unsupported type " + t);
            regionTrans = Objects(Regions(region).Select(r =>
            {
                int r0, c0, r1, c1;
                if (!r.Box(out r0, out c0, out r1, out c1)) return (HIconic)new HRegion();
                if (t == "rectangle1") return HRegion.Rectangle(r0, c0, r1, c1);
                double cr, cc, rad;
                MinCircle(r, out cr, out cc, out rad);
                return Circle(cr, cc, rad);
            }));
        }

        public static void SmallestCircle(HObject regions, out HTuple row, out HTuple column, out HTuple radius)
        {
            var res = Regions(regions).Select(r =>
            {
                double cr, cc, rad;
                MinCircle(r, out cr, out cc, out rad);
                return new[] { cr, cc, rad };
            }).ToList();
            row = new HTuple(res.Select(x => x[0]).ToArray());
            column = new HTuple(res.Select(x => x[1]).ToArray());
            radius = new HTuple(res.Select(x => x[2]).ToArray());
        }

        // "inner": the region's pixels with a 4-neighbour outside it.
        public static void Boundary(HObject region, out HObject regionBorder, HTuple boundaryType)
        {
            if (boundaryType.S != "inner") throw new HOperatorException("Boundary: only inner is supported");
            regionBorder = Objects(Regions(region).Select(r =>
                (HIconic)r.Subtract(r.Intersect(r.Shift(1, 0)).Intersect(r.Shift(-1, 0)).Intersect(r.Shift(0, 1)).Intersect(r.Shift(0, -1)))));
        }

        public static void GetRegionPoints(HObject region, out HTuple rows, out HTuple columns)
        {
            var pts = (Regions(region).FirstOrDefault() ?? throw new HOperatorException("GetRegionPoints: region expected")).Points().ToList();
            rows = new HTuple(pts.Select(p => p.Row).ToArray());
            columns = new HTuple(pts.Select(p => p.Col).ToArray());
        }

        public static void AffineTransRegion(HObject region, out HObject regionAffineTrans, HTuple homMat2d, HTuple interpolate)
        {
            var m = Mat(homMat2d);
            // The interpolate argument is ignored; membership always comes from rounding the
            // inverse-mapped pixel to the nearest source pixel.
            regionAffineTrans = Objects(Regions(region).Select(r => (HIconic)TransRegion(r, m)));
        }

        public static void SelectObj(HObject objects, out HObject objectSelected, HTuple index)
        {
            objectSelected = objects.SelectObj(index.I);
        }

        #endregion

        #region 轮廓与二维变换

        public static void GetContourXld(HObject contour, out HTuple row, out HTuple col)
        {
            var xld = contour.Items.FirstOrDefault() as HXld ?? throw new HOperatorException("GetContourXld: contour expected");
            row = new HTuple(xld.Rows);
            col = new HTuple(xld.Cols);
        }

        // One cross contour per point; size is the length of the bars, angle turns it.
        public static void GenCrossContourXld(out HObject cross, HTuple row, HTuple col, HTuple size, HTuple angle)
        {
            double[] rows = row.ToDArr(), cols = col.ToDArr();
            double h = size.D / 2, cs = Math.Cos(angle.D), sn = Math.Sin(angle.D);
            cross = Objects(rows.Select((r, i) =>
            {
                double c = cols[i];
                return (HIconic)new HXld(new[] { r + h * sn, r - h * sn, r, r - h * cs, r + h * cs }, new[] { c - h * cs, c + h * cs, c, c - h * sn, c + h * sn });
            }));
        }

        public static void AffineTransContourXld(HObject contours, out HObject contoursAffineTrans, HTuple homMat2D)
        {
            var m = Mat(homMat2D);
            contoursAffineTrans = Objects(contours.Items.Select(o =>
            {
                var x = o as HXld ?? throw new HOperatorException("AffineTransContourXld: contour expected");
                return (HIconic)new HXld(x.Rows.Select((r, i) => m[0] * r + m[1] * x.Cols[i] + m[2]).ToArray(), x.Rows.Select((r, i) => m[3] * r + m[4] * x.Cols[i] + m[5]).ToArray());
            }));
        }

        public static void HomMat2dIdentity(out HTuple homMat2DIdentity)
        {
            homMat2DIdentity = new HTuple(new double[] { 1, 0, 0, 0, 1, 0 });
        }

        public static void HomMat2dTranslate(HTuple homMat2D, HTuple tx, HTuple ty, out HTuple homMat2DTranslate)
        {
            homMat2DTranslate = new HTuple(Mul(new double[] { 1, 0, tx.D, 0, 1, ty.D }, Mat(homMat2D)));
        }

        // Rotation about (px, py), applied after the given transform.
        public static void HomMat2dRotate(HTuple homMat2D, HTuple phi, HTuple px, HTuple py, out HTuple homMat2DRotate)
        {
            var rot = Mul(new double[] { 1, 0, px.D, 0, 1, py.D }, Mul(Rotation(phi.D), new double[] { 1, 0, -px.D, 0, 1, -py.D }));
            homMat2DRotate = new HTuple(Mul(rot, Mat(homMat2D)));
        }

        // Rotation by angle2 - angle1 that moves (row1, column1) to (row2, column2).
        public static void VectorAngleToRigid(HTuple row1, HTuple column1, HTuple angle1, HTuple row2, HTuple column2, HTuple angle2, out HTuple homMat2D)
        {
            var m = Rotation(angle2.D - angle1.D);
            m[2] = row2.D - (m[0] * row1.D + m[1] * column1.D);
            m[5] = column2.D - (m[3] * row1.D + m[4] * column1.D);
            homMat2D = new HTuple(m);
        }

        // Least-squares affine transform from (px, py) to (qx, qy); at least three point pairs.
        public static void VectorToHomMat2d(HTuple px, HTuple py, HTuple qx, HTuple qy, out HTuple homMat2D)
        {
            double[] x = px.ToDArr(), y = py.ToDArr(), u = qx.ToDArr(), v = qy.ToDArr();
            int n = x.Length;
            if (n < 3 || y.Length != n || u.Length != n || v.Length != n) throw new HOperatorException("VectorToHomMat2d: at least three point pairs are needed");
            double mx = x.Average(), my = y.Average(), mu = u.Average(), mv = v.Average();
            double sxx = 0, sxy = 0, syy = 0, sxu = 0, syu = 0, sxv = 0, syv = 0;
            for (int i = 0; i < n; i++)
            {
                double dx = x[i] - mx, dy = y[i] - my;
                sxx += dx * dx; sxy += dx * dy; syy += dy * dy;
                sxu += dx * (u[i] - mu); syu += dy * (u[i] - mu); sxv += dx * (v[i] - mv); syv += dy * (v[i] - mv);
            }
            double det = sxx * syy - sxy * sxy;
            if (det <= 1e-10 * (sxx + syy) * (sxx + syy)) throw new HOperatorException("VectorToHomMat2d: the points are collinear");
            double a = (sxu * syy - syu * sxy) / det, b = (syu * sxx - sxu * sxy) / det;
            double d = (sxv * syy - syv * sxy) / det, e = (syv * sxx - sxv * sxy) / det;
            homMat2D = new HTuple(new[] { a, b, mu - a * mx - b * my, d, e, mv - d * mx - e * my });
        }

        public static void AffineTransPoint2d(HTuple homMat2D, HTuple px, HTuple py, out HTuple qx, out HTuple qy)
        {
            var m = Mat(homMat2D);
            double[] x = px.ToDArr(), y = py.ToDArr();
            qx = new HTuple(x.Select((p, i) => m[0] * p + m[1] * y[i] + m[2]).ToArray());
            qy = new HTuple(x.Select((p, i) => m[3] * p + m[4] * y[i] + m[5]).ToArray());
        }

        #endregion
    }
}
