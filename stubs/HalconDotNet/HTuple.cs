// Stand-in for MVTec HALCON's HTuple (HalconDotNet is not served by any package registry here).
// Written from this project's callers: a tuple of int, long, double, string or handle values.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace HalconDotNet
{
    [Serializable]
    public class HTuple
    {
        private List<object> values = new List<object>();

        public HTuple() { }
        public HTuple(int value) { values.Add(value); }
        public HTuple(long value) { values.Add(value); }
        public HTuple(float value) { values.Add((double)value); }
        public HTuple(double value) { values.Add(value); }
        public HTuple(string value) { values.Add(value); }
        public HTuple(bool value) { values.Add(value ? 1 : 0); }
        public HTuple(IntPtr value) { values.Add(value.ToInt64()); }
        public HTuple(params int[] value) { values.AddRange(value.Cast<object>()); }
        public HTuple(params long[] value) { values.AddRange(value.Cast<object>()); }
        public HTuple(params double[] value) { values.AddRange(value.Cast<object>()); }
        public HTuple(params float[] value) { values.AddRange(value.Select(v => (object)(double)v)); }
        public HTuple(params string[] value) { values.AddRange(value); }
        public HTuple(HTuple other) { if (other != null) values.AddRange(other.values); }
        internal HTuple(IEnumerable<object> value) { values.AddRange(value); }

        public int Length { get { return values.Count; } }

        internal object Raw(int i) { return values[i]; }

        public HTuple this[int index]
        {
            get
            {
                if (index < 0 || index >= values.Count)
                {
                    throw new HOperatorException("HTuple index " + index + " out of range");
                }
                return new HTuple(new[] { values[index] });
            }
            set
            {
                while (values.Count <= index)
                {
                    values.Add(0);
                }
                values[index] = value.values.Count > 0 ? value.values[0] : 0;
            }
        }

        private static double ToDouble(object v)
        {
            if (v is string s)
            {
                return double.Parse(s, CultureInfo.InvariantCulture);
            }
            return Convert.ToDouble(v, CultureInfo.InvariantCulture);
        }

        private object First()
        {
            if (values.Count == 0)
            {
                throw new HOperatorException("HTuple is empty");
            }
            return values[0];
        }

        public double D { get { return ToDouble(First()); } }
        public float F { get { return (float)D; } }
        public int I { get { object v = First(); return v is double d ? (int)d : Convert.ToInt32(v is string ? ToDouble(v) : v); } }
        public long L { get { object v = First(); return v is double d ? (long)d : Convert.ToInt64(v is string ? ToDouble(v) : v); } }
        public string S { get { return Convert.ToString(First(), CultureInfo.InvariantCulture); } }
        public IntPtr IP { get { return new IntPtr(L); } }

        public double[] ToDArr() { return values.Select(ToDouble).ToArray(); }
        public float[] ToFArr() { return values.Select(v => (float)ToDouble(v)).ToArray(); }
        public int[] ToIArr() { return values.Select(v => v is double d ? (int)d : Convert.ToInt32(v)).ToArray(); }
        public long[] ToLArr() { return values.Select(v => v is double d ? (long)d : Convert.ToInt64(v)).ToArray(); }
        public string[] ToSArr() { return values.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)).ToArray(); }

        internal bool IsInteger(int i) { return values[i] is int || values[i] is long; }

        public static implicit operator HTuple(int value) { return new HTuple(value); }
        public static implicit operator HTuple(long value) { return new HTuple(value); }
        public static implicit operator HTuple(float value) { return new HTuple(value); }
        public static implicit operator HTuple(double value) { return new HTuple(value); }
        public static implicit operator HTuple(string value) { return new HTuple(value); }
        public static implicit operator HTuple(int[] value) { return new HTuple(value); }
        public static implicit operator HTuple(long[] value) { return new HTuple(value); }
        public static implicit operator HTuple(double[] value) { return new HTuple(value); }
        public static implicit operator HTuple(float[] value) { return new HTuple(value); }
        public static implicit operator HTuple(string[] value) { return new HTuple(value); }
        public static implicit operator HTuple(IntPtr value) { return new HTuple(value); }

        public static implicit operator int(HTuple t) { return t.I; }
        public static implicit operator float(HTuple t) { return t.F; }
        public static implicit operator double(HTuple t) { return t.D; }
        public static implicit operator string(HTuple t) { return t.S; }

        public override string ToString()
        {
            Func<object, string> fmt = v => v is string s ? (values.Count > 1 ? "\"" + s + "\"" : s) : Convert.ToString(v, CultureInfo.InvariantCulture);
            if (values.Count == 1)
            {
                return fmt(values[0]);
            }
            return "[" + string.Join(",", values.Select(fmt)) + "]";
        }

        #region 运算

        // Element-wise with a one-value tuple broadcast, as HALCON's tuple arithmetic.
        // With concat (operator +), a string on either side joins the texts, as HALCON does.
        private static HTuple Combine(HTuple a, HTuple b, Func<long, long, long> intOp, Func<double, double, double> realOp, bool concat = false)
        {
            int n = Math.Max(a.Length, b.Length);
            if (a.Length != n && a.Length != 1 || b.Length != n && b.Length != 1)
            {
                throw new HOperatorException("HTuple lengths do not match");
            }
            HTuple r = new HTuple();
            for (int i = 0; i < n; i++)
            {
                int ia = a.Length == 1 ? 0 : i, ib = b.Length == 1 ? 0 : i;
                if (concat && (a.values[ia] is string || b.values[ib] is string))
                {
                    r.values.Add(a[ia].S + b[ib].S);
                }
                else if (intOp != null && a.IsInteger(ia) && b.IsInteger(ib))
                {
                    long v = intOp(Convert.ToInt64(a.values[ia]), Convert.ToInt64(b.values[ib]));
                    r.values.Add(v >= int.MinValue && v <= int.MaxValue ? (object)(int)v : v);
                }
                else
                {
                    r.values.Add(realOp(ToDouble(a.values[ia]), ToDouble(b.values[ib])));
                }
            }
            return r;
        }

        public static HTuple operator +(HTuple a, HTuple b) { return Combine(a, b, (x, y) => x + y, (x, y) => x + y, true); }
        public static HTuple operator -(HTuple a, HTuple b) { return Combine(a, b, (x, y) => x - y, (x, y) => x - y); }
        public static HTuple operator *(HTuple a, HTuple b) { return Combine(a, b, (x, y) => x * y, (x, y) => x * y); }
        // Division is real, so that halves of integer image sizes keep their fraction.
        public static HTuple operator /(HTuple a, HTuple b) { return Combine(a, b, null, (x, y) => x / y); }
        public static HTuple operator -(HTuple a) { return Combine(new HTuple(0), a, (x, y) => x - y, (x, y) => x - y); }

        private static int Compare(HTuple a, HTuple b)
        {
            object x = a.First(), y = b.First();
            if (x is string || y is string)
            {
                return string.CompareOrdinal(Convert.ToString(x, CultureInfo.InvariantCulture), Convert.ToString(y, CultureInfo.InvariantCulture));
            }
            return ToDouble(x).CompareTo(ToDouble(y));
        }

        public static bool operator >(HTuple a, HTuple b) { return Compare(a, b) > 0; }
        public static bool operator <(HTuple a, HTuple b) { return Compare(a, b) < 0; }
        public static bool operator >=(HTuple a, HTuple b) { return Compare(a, b) >= 0; }
        public static bool operator <=(HTuple a, HTuple b) { return Compare(a, b) <= 0; }

        public HTuple TupleConcat(HTuple t)
        {
            HTuple r = new HTuple(this);
            r.values.AddRange(t.values);
            return r;
        }

        public HTuple TupleSelect(HTuple index)
        {
            return new HTuple(index.ToIArr().Select(i => this[i].values[0]));
        }

        public HTuple TupleLength() { return new HTuple(values.Count); }

        public HTuple TupleMax()
        {
            if (values.Count == 0)
            {
                throw new HOperatorException("TupleMax of an empty tuple");
            }
            int best = 0;
            for (int i = 1; i < values.Count; i++)
            {
                if (ToDouble(values[i]) > ToDouble(values[best])) best = i;
            }
            return this[best];
        }

        public HTuple TupleInt()
        {
            return new HTuple(values.Select(v => (object)(int)ToDouble(v)));
        }

        public HTuple TupleRad() { return new HTuple(values.Select(v => (object)(ToDouble(v) * Math.PI / 180.0))); }
        public HTuple TupleDeg() { return new HTuple(values.Select(v => (object)(ToDouble(v) * 180.0 / Math.PI))); }

        #endregion
    }
}
