// Stand-in for MVTec HALCON's shape models, in managed C#: the model (edge points of the template on
// each pyramid level, relative to the reference point, with their gradient directions) and its
// search (coarse-to-fine over the image pyramid). Rows are Y, columns X; positive angles turn
// counter-clockwise on screen: (row, col) -> (cos*row - sin*col, sin*row + cos*col).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace HalconDotNet
{
    /// <summary>One pyramid level (2x2 mean): gray values and, for templates, the domain as a mask.</summary>
    internal sealed class ShapeLevelImage
    {
        public int W, H;
        public float[] G;
        public bool[] In;

        public static List<ShapeLevelImage> Pyramid(HImage image, int levels, bool withDomain)
        {
            var first = new ShapeLevelImage { W = image.Width, H = image.Height, G = image.Gray.Select(v => (float)v).ToArray() };
            if (withDomain)
            {
                first.In = new bool[first.G.Length];
                foreach (var p in image.Domain.Points())
                {
                    if (p.Row >= 0 && p.Row < first.H && p.Col >= 0 && p.Col < first.W) first.In[p.Row * first.W + p.Col] = true;
                }
            }
            var list = new List<ShapeLevelImage> { first };
            while (list.Count < levels && list[list.Count - 1].W >= 6 && list[list.Count - 1].H >= 6)
            {
                list.Add(list[list.Count - 1].Half());
            }
            return list;
        }

        private ShapeLevelImage Half()
        {
            var h = new ShapeLevelImage { W = W / 2, H = H / 2 };
            h.G = new float[h.W * h.H];
            h.In = In == null ? null : new bool[h.G.Length];
            for (int r = 0; r < h.H; r++)
            {
                for (int c = 0; c < h.W; c++)
                {
                    int i = 2 * r * W + 2 * c, j = r * h.W + c;
                    h.G[j] = (G[i] + G[i + 1] + G[i + W] + G[i + W + 1]) / 4;
                    if (In != null) h.In[j] = In[i] && In[i + 1] && In[i + W] && In[i + W + 1];
                }
            }
            return h;
        }

        /// <summary>Sobel gradient in gray values (a step of height h gives h) where the 3x3
        /// neighbourhood lies in the image and the domain; 0 elsewhere.</summary>
        public void Gradient(out float[] gr, out float[] gc)
        {
            gr = new float[W * H];
            gc = new float[W * H];
            for (int r = 1; r < H - 1; r++)
            {
                for (int c = 1; c < W - 1; c++)
                {
                    int i = r * W + c;
                    if (In != null && !(In[i - W - 1] && In[i - W] && In[i - W + 1] && In[i - 1] && In[i] && In[i + 1] && In[i + W - 1] && In[i + W] && In[i + W + 1]))
                    {
                        continue;
                    }
                    gc[i] = (G[i - W + 1] + 2 * G[i + 1] + G[i + W + 1] - G[i - W - 1] - 2 * G[i - 1] - G[i + W - 1]) / 4;
                    gr[i] = (G[i + W - 1] + 2 * G[i + W] + G[i + W + 1] - G[i - W - 1] - 2 * G[i - W] - G[i - W + 1]) / 4;
                }
            }
        }
    }

    internal sealed class ShapeModel
    {
        private sealed class Level { public float[] R, C, Ur, Uc; public double Radius; }
        private sealed class Search { public int W, H, P, PW, Lim; public float[] Gr, Gc, Rr, Rc; }
        private sealed class Turned { public int[] Off; public float[] Ur, Uc; }
        private sealed class Pose { public int R, C; public double A; public float S; }

        private static readonly string[] optimizations = { "none", "point_reduction_low", "point_reduction_medium", "point_reduction_high" };

        // Creation inputs, kept for WriteShapeModel (ReadShapeModel creates the model again from them).
        private readonly HImage template;
        private readonly int requestedLevels, low, high, minSize;
        private readonly string optimization;
        public readonly double AngleStart, AngleExtent, AngleStep;
        public readonly string Metric;
        public double MinContrast, OriginRow, OriginCol;

        private readonly double refRow, refCol;
        private readonly List<Level> levels = new List<Level>();
        private readonly List<HXld> chains = new List<HXld>();
        private readonly bool[] domain;
        private readonly List<float> areaR = new List<float>(), areaC = new List<float>();

        public int Levels { get { return levels.Count; } }

        public ShapeModel(HImage template, int numLevels, double angleStart, double angleExtent, double angleStep, string optimization, string metric, int low, int high, int minSize, double minContrast)
        {
            this.template = (HImage)template.Copy();
            requestedLevels = numLevels;
            AngleStart = angleStart;
            AngleExtent = angleExtent;
            AngleStep = angleStep > 0 ? angleStep : AutoAngleStep(template);
            this.optimization = optimization;
            Metric = metric;
            this.low = low;
            this.high = high;
            this.minSize = minSize;
            MinContrast = minContrast;

            var pyramid = ShapeLevelImage.Pyramid(template, Math.Max(1, numLevels), true);
            var level1 = pyramid[0];
            domain = level1.In;
            long area = 0;
            for (int i = 0; i < domain.Length; i++)
            {
                if (domain[i]) { area++; refRow += i / level1.W; refCol += i % level1.W; }
            }
            if (area == 0) throw new HOperatorException("CreateShapeModel: empty template domain");
            refRow /= area;
            refCol /= area;
            int grid = Math.Max(1, (int)Math.Sqrt(area / 256.0));
            for (int i = 0; i < domain.Length; i++)
            {
                int r = i / level1.W, c = i % level1.W;
                if (domain[i] && r % grid == 0 && c % grid == 0) { areaR.Add((float)(r - refRow)); areaC.Add((float)(c - refCol)); }
            }

            int thin = 1;
            for (int l = 0; l < pyramid.Count; l++)
            {
                var im = pyramid[l];
                var edges = Edges(im, low, high, Math.Max(1, minSize >> l), out float[] gr, out float[] gc, out float[] sr, out float[] sc);
                int n = edges.Sum(ch => ch.Count);
                if (l == 0)
                {
                    if (n == 0) throw new HOperatorException("CreateShapeModel: the template has no edges of this contrast");
                    thin = ThinFactor(optimization, n);
                    foreach (var ch in edges)
                    {
                        chains.Add(new HXld(ch.Select(i => i / im.W + sr[i] - refRow).ToArray(), ch.Select(i => i % im.W + sc[i] - refCol).ToArray()));
                    }
                }
                else if (n < 8)
                {
                    break;
                }
                // Thinned along each chain, in an order shuffled once so greedy scoring sees points
                // from the whole shape early.
                int k = Math.Max(1, Math.Min(thin, n / 16));
                var points = edges.SelectMany(ch => ch.Where((i, j) => j % k == 0)).ToList();
                var random = new Random(1);
                for (int j = points.Count - 1; j > 0; j--)
                {
                    int m = random.Next(j + 1), t = points[j];
                    points[j] = points[m];
                    points[m] = t;
                }
                double s = 1 << l, rr = (refRow - (s - 1) / 2) / s, rc = (refCol - (s - 1) / 2) / s;
                var lv = new Level { R = new float[points.Count], C = new float[points.Count], Ur = new float[points.Count], Uc = new float[points.Count] };
                for (int j = 0; j < points.Count; j++)
                {
                    int i = points[j];
                    double mag = Math.Sqrt(gr[i] * gr[i] + gc[i] * gc[i]);
                    lv.R[j] = (float)(i / im.W + sr[i] - rr);
                    lv.C[j] = (float)(i % im.W + sc[i] - rc);
                    lv.Ur[j] = (float)(gr[i] / mag);
                    lv.Uc[j] = (float)(gc[i] / mag);
                    lv.Radius = Math.Max(lv.Radius, Math.Sqrt(lv.R[j] * lv.R[j] + lv.C[j] * lv.C[j]));
                }
                levels.Add(lv);
            }
        }

        #region 模板

        /// <summary>Edge chains of a level (pixel indices in order): non-maximum suppression,
        /// hysteresis with [low, high], connected edges with fewer than minSize points dropped;
        /// sr, sc: subpixel offset of each edge point (peak of the magnitude along the gradient).</summary>
        private static List<List<int>> Edges(ShapeLevelImage im, double low, double high, int minSize, out float[] gr, out float[] gc, out float[] sr, out float[] sc)
        {
            int W = im.W, H = im.H;
            im.Gradient(out gr, out gc);
            sr = new float[W * H];
            sc = new float[W * H];
            var mag = new float[W * H];
            for (int i = 0; i < mag.Length; i++) mag[i] = (float)Math.Sqrt(gr[i] * gr[i] + gc[i] * gc[i]);
            var on = new bool[W * H];
            for (int r = 1; r < H - 1; r++)
            {
                for (int c = 1; c < W - 1; c++)
                {
                    int i = r * W + c;
                    float m = mag[i];
                    if (m <= 0 || m < low) continue;
                    // neighbours along the gradient, direction in 45° steps
                    int d = ((int)Math.Round(Math.Atan2(gr[i], gc[i]) / (Math.PI / 4)) + 8) % 4;
                    int o = d == 0 ? 1 : d == 1 ? W + 1 : d == 2 ? W : W - 1;
                    on[i] = m > mag[i - o] && m >= mag[i + o];
                    double t = Peak(mag[i - o], m, mag[i + o]);
                    sr[i] = (float)(o == 1 ? 0 : t);
                    sc[i] = (float)(o == W ? 0 : o == W - 1 ? -t : t);
                }
            }
            int[] nb = { -1, 1, -W, W, -W - 1, -W + 1, W - 1, W + 1 };
            var keep = new bool[W * H];
            var seen = new bool[W * H];
            var stack = new Stack<int>();
            var part = new List<int>();
            for (int i = 0; i < on.Length; i++)
            {
                if (!on[i] || seen[i]) continue;
                part.Clear();
                bool strong = false;
                seen[i] = true;
                stack.Push(i);
                while (stack.Count > 0)
                {
                    int j = stack.Pop();
                    part.Add(j);
                    strong |= mag[j] >= high;
                    foreach (int o in nb)
                    {
                        if (on[j + o] && !seen[j + o]) { seen[j + o] = true; stack.Push(j + o); }
                    }
                }
                if (strong && part.Count >= minSize) foreach (int j in part) keep[j] = true;
            }
            // Chains: walk from chain ends first, then from what is left (closed contours).
            var result = new List<List<int>>();
            var used = new bool[W * H];
            for (int pass = 0; pass < 2; pass++)
            {
                for (int i = 0; i < keep.Length; i++)
                {
                    if (!keep[i] || used[i] || pass == 0 && nb.Count(o => keep[i + o]) > 1) continue;
                    var chain = new List<int>();
                    for (int cur = i; cur >= 0;)
                    {
                        used[cur] = true;
                        chain.Add(cur);
                        int next = -1;
                        foreach (int o in nb)
                        {
                            if (keep[cur + o] && !used[cur + o]) { next = cur + o; break; }
                        }
                        cur = next;
                    }
                    result.Add(chain);
                }
            }
            return result;
        }

        /// <summary>Keeps every k-th point: "none" 1, point_reduction low/medium/high 2/3/4, "auto" by the number of points.</summary>
        private static int ThinFactor(string optimization, int points)
        {
            // A name outside the list is not rejected here but handled like "auto", with the
            // factor taken from the point count; HALCON reports an error for an optimization value
            // it does not know.
            int k = Array.IndexOf(optimizations, optimization) + 1;
            return k > 0 ? k : Math.Min(4, 1 + points / 1000);
        }

        private static double AutoAngleStep(HImage t)
        {
            return Math.Atan(2 / Math.Sqrt((double)t.Width * t.Width + (double)t.Height * t.Height));
        }

        public static int AutoLevels(HImage t)
        {
            int l = 1;
            while (l < 10 && Math.Min(t.Width, t.Height) >> l >= 8) l++;
            return l;
        }

        /// <summary>The eight values of DetermineShapeModelParams, in the order of num_levels,
        /// angle_step, scale_step, optimization, contrast_low, contrast_high, min_size, min_contrast.</summary>
        public static HTuple Determine(HImage t, string optimization)
        {
            var im = ShapeLevelImage.Pyramid(t, 1, true)[0];
            // contrast from the gradient magnitudes of the edge points
            var mags = Edges(im, 2, 2, 1, out float[] gr, out float[] gc, out float[] sr, out float[] sc).SelectMany(ch => ch)
                .Select(i => Math.Sqrt(gr[i] * gr[i] + gc[i] * gc[i])).OrderBy(m => m).ToList();
            double strong = mags.Count > 0 ? mags[(int)(mags.Count * 0.95)] : 20;
            int high = Math.Max(2, (int)Math.Round(strong / 2)), low = Math.Max(1, high / 2);
            var edges = Edges(im, low, high, 1, out gr, out gc, out sr, out sc);
            int longest = edges.Count > 0 ? edges.Max(ch => ch.Count) : 0;
            string opt = optimization == "auto" ? optimizations[ThinFactor("auto", edges.Sum(ch => ch.Count)) - 1] : optimization;
            return new HTuple(new object[] { AutoLevels(t), AutoAngleStep(t), 0.0, opt, low, high, Math.Max(3, longest / 10), Math.Max(1, low / 2) });
        }

        /// <summary>Level-1 edge chains relative to the origin.</summary>
        public HObject Contours()
        {
            return new HObject(chains.Select(x => (HIconic)new HXld(x.Rows.Select(v => v - OriginRow).ToArray(), x.Cols.Select(v => v - OriginCol).ToArray())));
        }

        #endregion

        #region 查找

        private Search Prepare(ShapeLevelImage im, Level lv, int lim)
        {
            var s = new Search { W = im.W, H = im.H, Lim = lim, P = lim + (int)Math.Ceiling(lv.Radius) + 2 };
            s.PW = s.W + 2 * s.P;
            s.Gr = new float[s.PW * (s.H + 2 * s.P)];
            s.Gc = new float[s.Gr.Length];
            s.Rr = new float[s.Gr.Length];
            s.Rc = new float[s.Gr.Length];
            im.Gradient(out float[] gr, out float[] gc);
            for (int r = 0; r < s.H; r++)
            {
                for (int c = 0; c < s.W; c++)
                {
                    int i = r * s.W + c, k = (r + s.P) * s.PW + c + s.P;
                    double m = Math.Sqrt(gr[i] * gr[i] + gc[i] * gc[i]);
                    s.Rr[k] = gr[i];
                    s.Rc[k] = gc[i];
                    if (m > 0 && m >= MinContrast) { s.Gr[k] = (float)(gr[i] / m); s.Gc[k] = (float)(gc[i] / m); }
                }
            }
            return s;
        }

        private static Turned Turn(Level lv, double a, int pw)
        {
            double co = Math.Cos(a), si = Math.Sin(a);
            int n = lv.R.Length;
            var t = new Turned { Off = new int[n], Ur = new float[n], Uc = new float[n] };
            for (int i = 0; i < n; i++)
            {
                double r = co * lv.R[i] - si * lv.C[i], c = si * lv.R[i] + co * lv.C[i];
                t.Off[i] = (int)Math.Floor(r + 0.5) * pw + (int)Math.Floor(c + 0.5);
                t.Ur[i] = (float)(co * lv.Ur[i] - si * lv.Uc[i]);
                t.Uc[i] = (float)(si * lv.Ur[i] + co * lv.Uc[i]);
            }
            return t;
        }

        /// <summary>Mean cosine between model and image gradient directions for the reference point at
        /// (r, c); 0 once greediness says minScore can no longer be reached.</summary>
        private float Score(Search s, Turned t, int r, int c, double minScore, double greed)
        {
            if (r < -s.Lim || c < -s.Lim || r >= s.H + s.Lim || c >= s.W + s.Lim) return 0;
            int b = (r + s.P) * s.PW + c + s.P, n = t.Off.Length;
            int[] off = t.Off;
            float[] ur = t.Ur, uc = t.Uc, gr = s.Gr, gc = s.Gc;
            // Any metric name other than the two polarity-ignoring ones is scored as
            // "use_polarity" here, without an error; HALCON rejects metric values outside its
            // list.
            int mode = Metric == "ignore_global_polarity" ? 1 : Metric == "ignore_local_polarity" ? 2 : 0;
            double f = greed >= 1 ? 1e30 : (1 - greed * minScore) / (1 - greed), sum = 0;
            for (int i = 0; i < n; i++)
            {
                int k = b + off[i];
                double v = ur[i] * gr[k] + uc[i] * gc[k];
                sum += mode == 2 && v < 0 ? -v : v;
                if ((i & 7) == 7 && (mode == 1 ? Math.Abs(sum) : sum) < Math.Min(n * (minScore - 1) + f * (i + 1), minScore * (i + 1))) return 0;
            }
            return (float)((mode == 1 ? Math.Abs(sum) : sum) / n);
        }

        /// <summary>Matches as (row, col, angle, score) of the origin, best first.</summary>
        public List<double[]> Find(HImage image, double a0, double ext, double minScore, int numMatches, double maxOverlap, bool subPixel, int top, int lowest, double greed)
        {
            var found = new List<double[]>();
            var runs = image.Domain.Runs;
            if (runs.Count == 0) return found;
            var pyramid = ShapeLevelImage.Pyramid(image, top <= 0 ? Levels : Math.Min(top, Levels), false);
            top = pyramid.Count;
            lowest = Math.Max(1, Math.Min(lowest, top));
            double offset = Math.Sqrt(OriginRow * OriginRow + OriginCol * OriginCol);
            var search = new Search[top];
            for (int l = lowest - 1; l < top; l++)
            {
                search[l] = Prepare(pyramid[l], levels[l], (int)Math.Ceiling(offset / (1 << l)) + 3);
            }
            Func<int, double> step = l => AngleStep * (1 << l);
            // a full circle wraps around; otherwise angles stay in [a0, a0 + ext]
            bool full = ext >= 2 * Math.PI - 1e-6;
            Func<double, double> fold = a => full ? a0 + ((a - a0) % (2 * Math.PI) + 2 * Math.PI) % (2 * Math.PI) : a;
            Func<double, bool> inRange = a => full || a >= a0 - 1e-9 && a <= a0 + ext + 1e-9;

            // full search at the top level: best angle per position, then local maxima
            int L = top - 1;
            var S = search[L];
            double sc = 1 << L, thrTop = minScore * 0.7;
            int dil = (int)Math.Ceiling(offset / sc) + 1;
            int r0 = Math.Max(-S.Lim, (int)Math.Floor((runs[0].Row - (sc - 1) / 2) / sc) - dil);
            int r1 = Math.Min(S.H - 1 + S.Lim, (int)Math.Ceiling((runs[runs.Count - 1].Row - (sc - 1) / 2) / sc) + dil);
            int c0 = Math.Max(-S.Lim, (int)Math.Floor((runs.Min(x => x.C0) - (sc - 1) / 2) / sc) - dil);
            int c1 = Math.Min(S.W - 1 + S.Lim, (int)Math.Ceiling((runs.Max(x => x.C1) - (sc - 1) / 2) / sc) + dil);
            int nr = r1 - r0 + 1, nc = c1 - c0 + 1;
            if (nr <= 0 || nc <= 0) return found;
            var best = new float[nr * nc];
            var bestA = new double[nr * nc];
            int na = ext > 0 ? (int)Math.Floor(ext / step(L) + 1e-9) + 1 : 1;
            for (int k = 0; k < na; k++)
            {
                double a = a0 + k * step(L);
                var t = Turn(levels[L], a, S.PW);
                for (int r = 0; r < nr; r++)
                {
                    for (int c = 0; c < nc; c++)
                    {
                        float s = Score(S, t, r + r0, c + c0, thrTop, greed);
                        if (s > best[r * nc + c]) { best[r * nc + c] = s; bestA[r * nc + c] = a; }
                    }
                }
            }
            var poses = new List<Pose>();
            for (int r = 0; r < nr; r++)
            {
                for (int c = 0; c < nc; c++)
                {
                    float s = best[r * nc + c];
                    bool max = s >= thrTop;
                    for (int dr = -1; dr <= 1 && max; dr++)
                        for (int dc = -1; dc <= 1 && max; dc++)
                            if (r + dr >= 0 && r + dr < nr && c + dc >= 0 && c + dc < nc) max = best[(r + dr) * nc + c + dc] <= s;
                    if (max) poses.Add(new Pose { R = r + r0, C = c + c0, A = bestA[r * nc + c], S = s });
                }
            }

            // candidates followed down to the lowest level
            foreach (var p in poses.OrderByDescending(x => x.S).Take(200))
            {
                var pose = p;
                for (int l = L - 1; l >= lowest - 1 && pose != null; l--)
                {
                    double thr = l == lowest - 1 ? minScore : minScore * 0.8;
                    Pose next = null;
                    // angle window: two steps, or the angular resolution of the level above
                    int dmax = Math.Max(2, (int)Math.Ceiling(Math.Atan(1 / Math.Max(1, levels[l + 1].Radius)) / step(l)));
                    for (int d = -dmax; d <= dmax; d++)
                    {
                        double a = fold(pose.A + d * step(l));
                        if (!inRange(a)) continue;
                        var t = Turn(levels[l], a, search[l].PW);
                        for (int r = 2 * pose.R - 2; r <= 2 * pose.R + 3; r++)
                        {
                            for (int c = 2 * pose.C - 2; c <= 2 * pose.C + 3; c++)
                            {
                                float s = Score(search[l], t, r, c, thr, greed);
                                if (s >= thr && (next == null || s > next.S)) next = new Pose { R = r, C = c, A = a, S = s };
                            }
                        }
                    }
                    pose = next;
                }
                if (pose == null || pose.S < minScore) continue;

                int lf = lowest - 1;
                double s1 = 1 << lf, st = step(lf), row = pose.R, col = pose.C, angle = pose.A;
                if (subPixel)
                {
                    // least squares: parabolas through the fit next to the pose, in row, column and
                    // angle (model directions against the image's gradients, sampled bilinearly, so
                    // the fit peaks on the edges' centres); steps halved each round
                    Func<double, double, double, double> f = (r, c, a) => ScoreAt(search[lf], levels[lf], r, c, a);
                    for (double h = 1, ha = Math.Max(st, Math.Atan(1 / Math.Max(1, levels[lf].Radius))); h > 0.1; h /= 2, ha /= 2)
                    {
                        row += h * Peak(f(row - h, col, angle), f(row, col, angle), f(row + h, col, angle));
                        col += h * Peak(f(row, col - h, angle), f(row, col, angle), f(row, col + h, angle));
                        if (inRange(angle - ha) && inRange(angle + ha)) angle += ha * Peak(f(row, col, angle - ha), f(row, col, angle), f(row, col, angle + ha));
                    }
                }
                found.Add(new[] { row * s1 + (s1 - 1) / 2, col * s1 + (s1 - 1) / 2, fold(angle), Math.Min(1, pose.S) });
            }

            // weaker of overlapping matches dropped; origins outside the domain dropped
            var result = new List<double[]>();
            foreach (var m in found.OrderByDescending(x => x[3]))
            {
                if (result.Any(x => Math.Abs(x[0] - m[0]) < 2 && Math.Abs(x[1] - m[1]) < 2 && Math.Abs(Math.IEEERemainder(x[2] - m[2], 2 * Math.PI)) < 0.1 || Overlap(m, x) > maxOverlap)) continue;
                double co = Math.Cos(m[2]), si = Math.Sin(m[2]);
                double orow = m[0] + co * OriginRow - si * OriginCol, ocol = m[1] + si * OriginRow + co * OriginCol;
                if (!image.Domain.Contains((int)Math.Floor(orow + 0.5), (int)Math.Floor(ocol + 0.5))) continue;
                result.Add(m);
                if (numMatches > 0 && result.Count == numMatches) break;
            }
            return result.Select(m =>
            {
                double co = Math.Cos(m[2]), si = Math.Sin(m[2]);
                return new[] { m[0] + co * OriginRow - si * OriginCol, m[1] + si * OriginRow + co * OriginCol, m[2], m[3] };
            }).ToList();
        }

        /// <summary>Fit of a subpixel pose: mean of model direction times image gradient, sampled bilinearly.</summary>
        private double ScoreAt(Search s, Level lv, double r, double c, double a)
        {
            double co = Math.Cos(a), si = Math.Sin(a), sum = 0;
            int rows = s.H + 2 * s.P;
            for (int i = 0; i < lv.R.Length; i++)
            {
                double pr = r + co * lv.R[i] - si * lv.C[i] + s.P, pc = c + si * lv.R[i] + co * lv.C[i] + s.P;
                int ir = (int)Math.Floor(pr), ic = (int)Math.Floor(pc), k = ir * s.PW + ic;
                if (ir < 0 || ic < 0 || ir + 1 >= rows || ic + 1 >= s.PW) continue;
                double fr = pr - ir, fc = pc - ic;
                double w00 = (1 - fr) * (1 - fc), w01 = (1 - fr) * fc, w10 = fr * (1 - fc), w11 = fr * fc;
                double gr = w00 * s.Rr[k] + w01 * s.Rr[k + 1] + w10 * s.Rr[k + s.PW] + w11 * s.Rr[k + s.PW + 1];
                double gc = w00 * s.Rc[k] + w01 * s.Rc[k + 1] + w10 * s.Rc[k + s.PW] + w11 * s.Rc[k + s.PW + 1];
                double v = (co * lv.Ur[i] - si * lv.Uc[i]) * gr + (si * lv.Ur[i] + co * lv.Uc[i]) * gc;
                sum += Metric == "ignore_local_polarity" ? Math.Abs(v) : v;
            }
            return (Metric == "ignore_global_polarity" ? Math.Abs(sum) : sum) / lv.R.Length;
        }

        private static double Peak(double a, double b, double c)
        {
            double den = a - 2 * b + c;
            return den < 0 ? Math.Max(-0.5, Math.Min(0.5, (a - c) / (2 * den))) : 0;
        }

        /// <summary>Share of match m's model area (template domain) lying in match x's.</summary>
        private double Overlap(double[] m, double[] x)
        {
            double cm = Math.Cos(m[2]), sm = Math.Sin(m[2]), cx = Math.Cos(x[2]), sx = Math.Sin(x[2]);
            int inside = 0;
            for (int i = 0; i < areaR.Count; i++)
            {
                double r = m[0] + cm * areaR[i] - sm * areaC[i] - x[0], c = m[1] + sm * areaR[i] + cm * areaC[i] - x[1];
                int tr = (int)Math.Floor(cx * r + sx * c + refRow + 0.5), tc = (int)Math.Floor(-sx * r + cx * c + refCol + 0.5);
                if (tr >= 0 && tr < template.Height && tc >= 0 && tc < template.Width && domain[tr * template.Width + tc]) inside++;
            }
            return inside / (double)areaR.Count;
        }

        #endregion

        #region 文件

        /// <summary>
        /// Files written here use this stub's own layout (the template image, its domain runs and
        /// the creation parameters, rebuilt into a model by Read), not HALCON's shape model file
        /// format, so model files cannot be exchanged between this stub and HALCON.
        /// </summary>
        public void Write(string fileName)
        {
            using (var w = new BinaryWriter(new FileStream(fileName, FileMode.Create, FileAccess.Write)))
            {
                w.Write("ShapeModel1");
                w.Write(template.Width);
                w.Write(template.Height);
                w.Write(template.Gray);
                w.Write(template.Domain.Runs.Count);
                foreach (var run in template.Domain.Runs) { w.Write(run.Row); w.Write(run.C0); w.Write(run.C1); }
                w.Write(requestedLevels);
                w.Write(AngleStart);
                w.Write(AngleExtent);
                w.Write(AngleStep);
                w.Write(optimization);
                w.Write(Metric);
                w.Write(low);
                w.Write(high);
                w.Write(minSize);
                w.Write(MinContrast);
                w.Write(OriginRow);
                w.Write(OriginCol);
            }
        }

        public static ShapeModel Read(string fileName)
        {
            try
            {
                using (var r = new BinaryReader(new FileStream(fileName, FileMode.Open, FileAccess.Read)))
                {
                    if (r.ReadString() != "ShapeModel1") throw new HOperatorException("ReadShapeModel: not a shape model file: " + fileName);
                    int w = r.ReadInt32(), h = r.ReadInt32();
                    byte[] gray = r.ReadBytes(w * h);
                    var runs = new HRun[r.ReadInt32()];
                    for (int i = 0; i < runs.Length; i++) runs[i] = new HRun(r.ReadInt32(), r.ReadInt32(), r.ReadInt32());
                    var model = new ShapeModel(new HImage(w, h, gray, new HRegion(runs)), r.ReadInt32(), r.ReadDouble(), r.ReadDouble(), r.ReadDouble(),
                        r.ReadString(), r.ReadString(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadDouble());
                    model.OriginRow = r.ReadDouble();
                    model.OriginCol = r.ReadDouble();
                    return model;
                }
            }
            catch (Exception e) when (!(e is HOperatorException))
            {
                throw new HOperatorException("ReadShapeModel: cannot read " + fileName + ": " + e.Message);
            }
        }

        #endregion
    }
}
