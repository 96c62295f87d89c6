// Stand-in for MVTec HALCON's HObject and iconic objects (HalconDotNet is not served by any package
// registry here). An HObject is a tuple of iconic objects: 8-bit gray images with a domain, regions
// (run-length encoded) and XLD contours.
using System;
using System.Collections.Generic;
using System.Linq;

namespace HalconDotNet
{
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
            foreach (var r in runs.Where(r => r.C1 >= r.C0).OrderBy(r => r.Row).ThenBy(r => r.C0))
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
    }

    /// <summary>An 8-bit gray image (row-major) with its domain.</summary>
    internal sealed class HImage : HIconic
    {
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

        public override HIconic Copy() { return new HImage(Width, Height, (byte[])Gray.Clone(), (HRegion)Domain.Copy()); }

        public override void Release()
        {
            if (pin.IsAllocated) pin.Free();
        }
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
