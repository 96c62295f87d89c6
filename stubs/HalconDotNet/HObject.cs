// Stand-in for MVTec HALCON's HObject and iconic objects (HalconDotNet is not served by any package
// registry here). An HObject is a tuple of iconic objects: 8-bit gray images with a domain, regions
// (run-length encoded) and XLD contours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HalconDotNet
{
    /// <summary>
    /// Carries only a message in this stub, unlike HALCON's HOperatorException, which also carries
    /// an error number read with GetErrorCode.
    /// </summary>
    public class HOperatorException : Exception
    {
        public HOperatorException(string message) : base(message) { }
    }

    public class HObject : IDisposable
    {
        // null: not initialized
        internal List<HIconic> items;

        public HObject() { }
        internal HObject(IEnumerable<HIconic> objects) { items = objects.ToList(); }
        internal HObject(HIconic obj) { items = new List<HIconic> { obj }; }

        public bool IsInitialized() { return items != null; }

        public void Dispose()
        {
            if (items != null)
            {
                foreach (var item in items) item.Release();
            }
            items = null;
        }

        public HObject Clone()
        {
            return new HObject(Items.Select(o => o.Copy()));
        }

        public int CountObj() { return items == null ? 0 : items.Count; }

        public HObject SelectObj(int index)
        {
            if (index < 1 || index > CountObj())
            {
                throw new HOperatorException("SelectObj: index " + index + " out of range");
            }
            return new HObject(items[index - 1].Copy());
        }

        public HObject RemoveObj(int index)
        {
            var list = Items.ToList();
            if (index >= 1 && index <= list.Count)
            {
                list.RemoveAt(index - 1);
            }
            return new HObject(list.Select(o => o.Copy()));
        }

        // Throws HALCON's error for an uninitialized object.
        internal List<HIconic> Items
        {
            get
            {
                if (items == null)
                {
                    throw new HOperatorException("Uninitialized iconic object");
                }
                return items;
            }
        }
    }

    internal abstract class HIconic
    {
        public abstract HIconic Copy();
        public virtual void Release() { }
    }

    /// <summary>Horizontal run of a region: row, first and last column (inclusive).</summary>
    internal struct HRun
    {
        public int Row, C0, C1;
        public HRun(int row, int c0, int c1) { Row = row; C0 = c0; C1 = c1; }
    }

    /// <summary>A region as sorted, non-overlapping runs (row, then column).</summary>
    internal sealed class HRegion : HIconic
    {
        public readonly List<HRun> Runs;

        public HRegion() { Runs = new List<HRun>(); }

        /// <summary>Sorts and merges the given runs.</summary>
        public HRegion(IEnumerable<HRun> runs)
        {
            Runs = new List<HRun>();
            var list = runs.Where(r => r.C1 >= r.C0).ToList();
            bool sorted = true;
            for (int i = 1; i < list.Count && sorted; i++)
            {
                sorted = list[i - 1].Row < list[i].Row || list[i - 1].Row == list[i].Row && list[i - 1].C0 <= list[i].C0;
            }
            foreach (var r in sorted ? list : list.OrderBy(r => r.Row).ThenBy(r => r.C0).ToList())
            {
                int n = Runs.Count;
                if (n > 0 && Runs[n - 1].Row == r.Row && r.C0 <= Runs[n - 1].C1 + 1)
                {
                    if (r.C1 > Runs[n - 1].C1) Runs[n - 1] = new HRun(r.Row, Runs[n - 1].C0, r.C1);
                }
                else
                {
                    Runs.Add(r);
                }
            }
        }

        /// <summary>Region of the pixels of [row0..row1] x [col0..col1] where inside(row, col) holds.</summary>
        public static HRegion FromPredicate(int row0, int row1, int col0, int col1, Func<int, int, bool> inside)
        {
            var runs = new List<HRun>();
            for (int r = row0; r <= row1; r++)
            {
                int start = int.MinValue;
                for (int c = col0; c <= col1 + 1; c++)
                {
                    bool ins = c <= col1 && inside(r, c);
                    if (ins && start == int.MinValue) start = c;
                    else if (!ins && start != int.MinValue)
                    {
                        runs.Add(new HRun(r, start, c - 1));
                        start = int.MinValue;
                    }
                }
            }
            return new HRegion(runs);
        }

        public static HRegion Rectangle(int row0, int col0, int row1, int col1)
        {
            var runs = new List<HRun>();
            for (int r = row0; r <= row1; r++) runs.Add(new HRun(r, col0, col1));
            return new HRegion(runs);
        }

        public long Area { get { long a = 0; foreach (var r in Runs) a += r.C1 - r.C0 + 1; return a; } }

        public bool Contains(int row, int col)
        {
            int lo = 0, hi = Runs.Count - 1;
            while (lo <= hi)
            {
                int mid = (lo + hi) / 2;
                var r = Runs[mid];
                if (r.Row < row || r.Row == row && r.C1 < col) lo = mid + 1;
                else if (r.Row > row || r.C0 > col) hi = mid - 1;
                else return true;
            }
            return false;
        }

        public IEnumerable<(int Row, int Col)> Points()
        {
            foreach (var r in Runs)
                for (int c = r.C0; c <= r.C1; c++) yield return (r.Row, c);
        }

        public override HIconic Copy() { var r = new HRegion(); r.Runs.AddRange(Runs); return r; }

        /// <summary>Bounding box (inclusive); false for an empty region.</summary>
        public bool Box(out int row0, out int col0, out int row1, out int col1)
        {
            row0 = col0 = row1 = col1 = 0;
            if (Runs.Count == 0) return false;
            row0 = Runs[0].Row;
            row1 = Runs[Runs.Count - 1].Row;
            col0 = Runs.Min(r => r.C0);
            col1 = Runs.Max(r => r.C1);
            return true;
        }

        public HRegion Union(HRegion b) { return Combine(this, b, (x, y) => x || y); }
        public HRegion Intersect(HRegion b) { return Combine(this, b, (x, y) => x && y); }
        public HRegion Subtract(HRegion b) { return Combine(this, b, (x, y) => x && !y); }
        public HRegion Shift(int dr, int dc) { return new HRegion(Runs.Select(r => new HRun(r.Row + dr, r.C0 + dc, r.C1 + dc))); }

        /// <summary>Set operation row by row: a pixel is in the result where op(in a, in b) holds.</summary>
        public static HRegion Combine(HRegion a, HRegion b, Func<bool, bool, bool> op)
        {
            var res = new List<HRun>();
            var xs = new List<int>();
            int i = 0, j = 0, na = a.Runs.Count, nb = b.Runs.Count;
            while (i < na || j < nb)
            {
                int row = Math.Min(i < na ? a.Runs[i].Row : int.MaxValue, j < nb ? b.Runs[j].Row : int.MaxValue);
                int i1 = i, j1 = j;
                xs.Clear();
                for (; i1 < na && a.Runs[i1].Row == row; i1++) { xs.Add(a.Runs[i1].C0); xs.Add(a.Runs[i1].C1 + 1); }
                for (; j1 < nb && b.Runs[j1].Row == row; j1++) { xs.Add(b.Runs[j1].C0); xs.Add(b.Runs[j1].C1 + 1); }
                xs.Sort();
                int ia = i, ib = j;
                for (int k = 0; k + 1 < xs.Count; k++)
                {
                    int x = xs[k];
                    if (x == xs[k + 1]) continue;
                    while (ia < i1 && a.Runs[ia].C1 < x) ia++;
                    while (ib < j1 && b.Runs[ib].C1 < x) ib++;
                    if (op(ia < i1 && a.Runs[ia].C0 <= x, ib < j1 && b.Runs[ib].C0 <= x)) res.Add(new HRun(row, x, xs[k + 1] - 1));
                }
                i = i1;
                j = j1;
            }
            return new HRegion(res);
        }

        /// <summary>Connected components (8- or 4-neighbourhood), in the order of their first run.</summary>
        public List<HRegion> Components(bool eight)
        {
            int n = Runs.Count, d = eight ? 1 : 0;
            var parent = Enumerable.Range(0, n).ToArray();
            Func<int, int> find = x => { while (parent[x] != x) x = parent[x] = parent[parent[x]]; return x; };
            int prev = 0, prevEnd = 0;
            for (int k = 0; k < n;)
            {
                int e = k;
                while (e < n && Runs[e].Row == Runs[k].Row) e++;
                if (prevEnd > prev && Runs[prev].Row == Runs[k].Row - 1)
                {
                    int p = prev;
                    for (int q = k; q < e; q++)
                    {
                        while (p < prevEnd && Runs[p].C1 + d < Runs[q].C0) p++;
                        for (int pp = p; pp < prevEnd && Runs[pp].C0 <= Runs[q].C1 + d; pp++) parent[find(pp)] = find(q);
                    }
                }
                prev = k;
                prevEnd = e;
                k = e;
            }
            var groups = new Dictionary<int, List<HRun>>();
            var order = new List<int>();
            for (int k = 0; k < n; k++)
            {
                int root = find(k);
                if (!groups.ContainsKey(root)) { groups[root] = new List<HRun>(); order.Add(root); }
                groups[root].Add(Runs[k]);
            }
            return order.Select(root => new HRegion(groups[root])).ToList();
        }

        /// <summary>Minkowski sum with a disc of the given radius, built row by row.</summary>
        public HRegion DilateCircle(double radius)
        {
            if (Runs.Count == 0) return new HRegion();
            int R = (int)radius, r0 = Runs[0].Row, r1 = Runs[Runs.Count - 1].Row;
            var start = new int[r1 - r0 + 2];
            for (int k = 0, row = r0; row <= r1 + 1; row++)
            {
                while (k < Runs.Count && Runs[k].Row < row) k++;
                start[row - r0] = k;
            }
            var res = new List<HRun>();
            var tmp = new List<HRun>();
            for (int y = r0 - R; y <= r1 + R; y++)
            {
                tmp.Clear();
                for (int dy = -R; dy <= R; dy++)
                {
                    int src = y + dy;
                    if (src < r0 || src > r1) continue;
                    int w = (int)Math.Sqrt(radius * radius - dy * dy);
                    for (int k = start[src - r0]; k < start[src - r0 + 1]; k++) tmp.Add(new HRun(y, Runs[k].C0 - w, Runs[k].C1 + w));
                }
                tmp.Sort((p, q) => p.C0.CompareTo(q.C0));
                res.AddRange(new HRegion(tmp).Runs);
            }
            return new HRegion(res);
        }

        /// <summary>Erosion by a disc: the complement (in a frame around the region) dilated and taken away.</summary>
        public HRegion ErodeCircle(double radius)
        {
            int row0, col0, row1, col1, m = (int)radius + 1;
            if (!Box(out row0, out col0, out row1, out col1)) return new HRegion();
            var outside = Rectangle(row0 - m, col0 - m, row1 + m, col1 + m).Subtract(this);
            return Subtract(outside.DilateCircle(radius));
        }
    }

    /// <summary>An 8-bit gray image (row-major) with its domain.</summary>
    internal sealed class HImage : HIconic
    {
        /// <summary>
        /// Images in this stub are always one channel of bytes, unlike HALCON, which also has other
        /// pixel types and multichannel images.
        /// </summary>
        public int Width, Height;
        public byte[] Gray;
        public HRegion Domain;
        // Pinned data handed out by GetImagePointer1; freed on Dispose.
        internal System.Runtime.InteropServices.GCHandle pin;

        public HImage(int width, int height, byte[] gray, HRegion domain = null)
        {
            Width = width;
            Height = height;
            Gray = gray ?? new byte[width * height];
            Domain = domain ?? HRegion.Rectangle(0, 0, height - 1, width - 1);
        }

        public byte this[int row, int col] { get { return Gray[row * Width + col]; } }

        /// <summary>Bilinear gray value at a subpixel position inside the image.</summary>
        public double Bilinear(double row, double col)
        {
            int r0 = Math.Max(0, Math.Min((int)row, Height - 2)), c0 = Math.Max(0, Math.Min((int)col, Width - 2));
            int r1 = Math.Min(r0 + 1, Height - 1), c1 = Math.Min(c0 + 1, Width - 1);
            double fr = row - r0, fc = col - c0;
            return (this[r0, c0] * (1 - fc) + this[r0, c1] * fc) * (1 - fr) + (this[r1, c0] * (1 - fc) + this[r1, c1] * fc) * fr;
        }

        public override HIconic Copy() { return new HImage(Width, Height, (byte[])Gray.Clone(), (HRegion)Domain.Copy()); }

        public override void Release()
        {
            if (pin.IsAllocated) pin.Free();
        }

        ~HImage() { Release(); }
    }

    /// <summary>An XLD contour: a polyline of subpixel points (rows are Y, columns X).</summary>
    internal sealed class HXld : HIconic
    {
        public double[] Rows, Cols;

        public HXld(double[] rows, double[] cols) { Rows = rows; Cols = cols; }

        public override HIconic Copy() { return new HXld((double[])Rows.Clone(), (double[])Cols.Clone()); }
    }

    /// <summary>Handles (shape models, metrology models, calibration data) kept by number.</summary>
    internal static class HHandles
    {
        private static readonly Dictionary<long, object> table = new Dictionary<long, object>();
        private static long next = 1;

        public static HTuple Add(object value)
        {
            lock (table)
            {
                table[next] = value;
                return new HTuple(next++);
            }
        }

        public static T Get<T>(HTuple handle) where T : class
        {
            lock (table)
            {
                object value;
                if (handle == null || handle.Length != 1 || !table.TryGetValue(handle.L, out value) || !(value is T))
                {
                    throw new HOperatorException("Invalid handle");
                }
                return (T)value;
            }
        }

        public static void Remove(HTuple handle)
        {
            lock (table)
            {
                table.Remove(handle.L);
            }
        }
    }
}
