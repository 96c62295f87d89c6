// Stand-in for MVTec HALCON's HOperatorSet: 2D metrology of circles (calipers across the circle,
// edges, a robust circle fit), in managed C#; and camera calibration as a plain stand-in only: the
// calibration data keeps what is set and GetCalibData returns it, but finding the calibration plate
// and calibrating are not part of the stand-in (FindCalibObject and CalibrateCameras throw).
using System;
using System.Collections.Generic;
using System.Linq;

namespace HalconDotNet
{
    public static partial class HOperatorSet
    {
        #region 圆测量

        /// <summary>A metrology model: the image size and its circles.</summary>
        private sealed class MetrologyModel
        {
            public int Width, Height;
            public readonly List<MetrologyCircle> Objects = new List<MetrologyCircle>();
        }

        /// <summary>Edge point found by a caliper: position, caliper number, sign of the transition.</summary>
        private struct MetrologyEdge
        {
            public double Row, Col;
            public int Measure, Sign;
        }

        private sealed class MetrologyCircle
        {
            public double Row, Col, Radius, Length1, Length2, Sigma, Threshold;
            public int NumMeasures, MaxIterations = -1;
            public string Select = "all", Transition = "all";
            public double MinScore = 0.7, DistanceThreshold = 3.5;
            // Results of ApplyMetrologyModel: caliper rectangles, edges, fitted (row, column, radius) or null.
            public List<HXld> Rects = new List<HXld>();
            public List<MetrologyEdge> Edges = new List<MetrologyEdge>();
            public double[] Result;
        }

        public static void CreateMetrologyModel(out HTuple metrologyHandle)
        {
            metrologyHandle = HHandles.Add(new MetrologyModel());
        }

        public static void SetMetrologyModelImageSize(HTuple metrologyHandle, HTuple width, HTuple height)
        {
            var model = HHandles.Get<MetrologyModel>(metrologyHandle);
            model.Width = width.I;
            model.Height = height.I;
        }

        public static void AddMetrologyObjectCircleMeasure(HTuple metrologyHandle, HTuple row, HTuple column, HTuple radius, HTuple measureLength1, HTuple measureLength2, HTuple measureSigma, HTuple measureThreshold, HTuple genParamName, HTuple genParamValue, out HTuple index)
        {
            var model = HHandles.Get<MetrologyModel>(metrologyHandle);
            if (radius.D <= 0 || measureLength1.D < 1 || measureLength2.D < 0 || measureSigma.D <= 0)
            {
                throw new HOperatorException("AddMetrologyObjectCircleMeasure: wrong parameter value");
            }
            var circle = new MetrologyCircle
            {
                Row = row.D, Col = column.D, Radius = radius.D,
                Length1 = measureLength1.D, Length2 = measureLength2.D, Sigma = measureSigma.D, Threshold = measureThreshold.D,
                // Without num_measures the calipers lie 10 pixels apart.
                NumMeasures = Math.Max(3, (int)(2 * Math.PI * radius.D / 10))
            };
            SetCircleParams(circle, genParamName, genParamValue);
            model.Objects.Add(circle);
            index = model.Objects.Count - 1;
        }

        public static void SetMetrologyObjectParam(HTuple metrologyHandle, HTuple index, HTuple genParamName, HTuple genParamValue)
        {
            foreach (var circle in MetrologyObjects(metrologyHandle, index))
            {
                SetCircleParams(circle, genParamName, genParamValue);
            }
        }

        /// <summary>
        /// Only these five names are accepted here, unlike HALCON, which also takes others such as
        /// distance_threshold and num_instances; those throw in this stub, and DistanceThreshold
        /// stays at 3.5.
        /// </summary>
        private static void SetCircleParams(MetrologyCircle circle, HTuple names, HTuple values)
        {
            if (names == null || names.Length != (values == null ? 0 : values.Length))
            {
                throw new HOperatorException("SetMetrologyObjectParam: names and values do not match");
            }
            for (int i = 0; i < names.Length; i++)
            {
                string name = names[i].S;
                HTuple value = values[i];
                switch (name)
                {
                    case "num_measures":
                        if (value.I < 1) throw new HOperatorException("num_measures must be at least 1");
                        circle.NumMeasures = value.I;
                        break;
                    case "measure_select":
                        circle.Select = OneOf(name, value.S, "all", "first", "last");
                        break;
                    case "measure_transition":
                        circle.Transition = OneOf(name, value.S, "all", "positive", "negative");
                        break;
                    case "min_score":
                        circle.MinScore = value.D;
                        break;
                    case "max_num_iterations":
                        circle.MaxIterations = value.I;
                        break;
                    default:
                        throw new HOperatorException("SetMetrologyObjectParam: unknown parameter " + name);
                }
            }
        }

        private static string OneOf(string name, string value, params string[] allowed)
        {
            if (!allowed.Contains(value))
            {
                throw new HOperatorException("Wrong value of " + name + ": " + value);
            }
            return value;
        }

        // The objects named by index: "all" or object numbers.
        private static List<MetrologyCircle> MetrologyObjects(HTuple metrologyHandle, HTuple index)
        {
            var model = HHandles.Get<MetrologyModel>(metrologyHandle);
            if (index.Length == 1 && index.Raw(0) is string s && s == "all")
            {
                return model.Objects;
            }
            return index.ToIArr().Select(i =>
            {
                if (i < 0 || i >= model.Objects.Count) throw new HOperatorException("Metrology object " + i + " does not exist");
                return model.Objects[i];
            }).ToList();
        }

        public static void ApplyMetrologyModel(HObject image, HTuple metrologyHandle)
        {
            var model = HHandles.Get<MetrologyModel>(metrologyHandle);
            var img = image.Items.FirstOrDefault() as HImage;
            if (img == null)
            {
                throw new HOperatorException("ApplyMetrologyModel: no image");
            }
            foreach (var circle in model.Objects)
            {
                MeasureCircle(img, circle);
                FitCircle(circle);
            }
        }

        // Calipers spread around the circle, each a profile from inside to outside.
        private static void MeasureCircle(HImage img, MetrologyCircle c)
        {
            c.Rects.Clear();
            c.Edges.Clear();
            int half = (int)Math.Round(c.Length1), across = (int)Math.Round(c.Length2);
            double[] kernel = DerivativeKernel(c.Sigma);
            for (int m = 0; m < c.NumMeasures; m++)
            {
                double phi = 2 * Math.PI * m / c.NumMeasures;
                // Outward direction (counter-clockwise on screen, rows point down) and the tangent.
                double dr = -Math.Sin(phi), dc = Math.Cos(phi), tr = dc, tc = -dr;
                double r0 = c.Row + c.Radius * dr, c0 = c.Col + c.Radius * dc;
                // Closed rectangle: corners (along, across) = (-,-), (+,-), (+,+), (-,+).
                int[] ka = { -1, 1, 1, -1, -1 }, kt = { -1, -1, 1, 1, -1 };
                c.Rects.Add(new HXld(
                    ka.Select((k, j) => r0 + k * c.Length1 * dr + kt[j] * c.Length2 * tr).ToArray(),
                    ka.Select((k, j) => c0 + k * c.Length1 * dc + kt[j] * c.Length2 * tc).ToArray()));
                var profile = new double[2 * half + 1];
                bool inside = true;
                for (int i = 0; i < profile.Length && inside; i++)
                {
                    double sum = 0;
                    for (int u = -across; u <= across && inside; u++)
                    {
                        double v = Bilinear(img, r0 + (i - half) * dr + u * tr, c0 + (i - half) * dc + u * tc);
                        inside = v >= 0;
                        sum += v;
                    }
                    profile[i] = sum / (2 * across + 1);
                }
                if (!inside)
                {
                    continue;
                }
                var edges = ProfileEdges(profile, kernel, c.Threshold)
                    .Where(e => c.Transition == "all" || (c.Transition == "positive") == (e.Sign > 0)).ToList();
                if (c.Select == "first" && edges.Count > 1) edges = edges.Take(1).ToList();
                if (c.Select == "last" && edges.Count > 1) edges = edges.Skip(edges.Count - 1).ToList();
                foreach (var e in edges)
                {
                    double s = e.Pos - half;
                    c.Edges.Add(new MetrologyEdge { Row = r0 + s * dr, Col = c0 + s * dc, Measure = m, Sign = e.Sign });
                }
            }
        }

        // Gray value at a subpixel position; -1 outside the image.
        private static double Bilinear(HImage img, double row, double col)
        {
            if (row < 0 || col < 0 || row > img.Height - 1 || col > img.Width - 1)
            {
                return -1;
            }
            return img.Bilinear(row, col);
        }

        // Derivative of a Gaussian, scaled so that a ramp of slope 1 gives 1.
        private static double[] DerivativeKernel(double sigma)
        {
            int radius = Math.Max(1, (int)Math.Ceiling(3 * sigma));
            var k = new double[2 * radius + 1];
            double norm = 0;
            for (int j = -radius; j <= radius; j++)
            {
                k[j + radius] = j * Math.Exp(-j * j / (2 * sigma * sigma));
                norm += j * k[j + radius];
            }
            return k.Select(v => v / norm).ToArray();
        }

        // Subpixel positions (profile index) of the derivative's extrema whose magnitude reaches the threshold.
        private static List<(double Pos, int Sign)> ProfileEdges(double[] p, double[] kernel, double threshold)
        {
            int n = p.Length, radius = kernel.Length / 2;
            var g = new double[n];
            for (int i = 0; i < n; i++)
            {
                for (int j = -radius; j <= radius; j++)
                {
                    g[i] += kernel[j + radius] * p[Math.Max(0, Math.Min(n - 1, i + j))];
                }
            }
            var edges = new List<(double, int)>();
            for (int i = 1; i < n - 1; i++)
            {
                double a = Math.Abs(g[i - 1]), b = Math.Abs(g[i]), c = Math.Abs(g[i + 1]);
                if (b < threshold || b == 0 || b < a || b <= c)
                {
                    continue;
                }
                double den = a - 2 * b + c;
                edges.Add((i + (den < 0 ? 0.5 * (a - c) / den : 0), Math.Sign(g[i])));
            }
            return edges;
        }

        // RANSAC over the edge points, then least squares over the inliers.
        private static void FitCircle(MetrologyCircle c)
        {
            c.Result = null;
            var pts = c.Edges;
            int n = pts.Count;
            if (n < 3)
            {
                return;
            }
            var rand = new Random(42);
            double[] best = null;
            int bestCount = 0;
            // A circle counts only with min_score of the calipers behind it, so fewer inliers need not be sought.
            double needed = Needed(Math.Min(1, Math.Max(3, c.MinScore * c.NumMeasures) / n));
            for (int it = 0; it < needed && (c.MaxIterations < 0 || it < c.MaxIterations); it++)
            {
                int i = rand.Next(n), j = rand.Next(n), k = rand.Next(n);
                if (i == j || j == k || i == k)
                {
                    continue;
                }
                double[] circle = CircleThrough(pts[i], pts[j], pts[k]);
                if (circle == null)
                {
                    continue;
                }
                int count = Inliers(pts, circle, c.DistanceThreshold).Count;
                if (count > bestCount)
                {
                    best = circle;
                    bestCount = count;
                    needed = Needed((double)count / n);
                }
            }
            for (int round = 0; round < 2 && best != null; round++)
            {
                best = LeastSquaresCircle(Inliers(pts, best, c.DistanceThreshold));
            }
            if (best == null)
            {
                return;
            }
            var support = Inliers(pts, best, c.DistanceThreshold).Select(e => e.Measure).Distinct().Count();
            if ((double)support / c.NumMeasures >= c.MinScore)
            {
                c.Result = best;
            }
        }

        // Iterations for a 99% chance of one sample of three inliers at inlier share w.
        private static double Needed(double w)
        {
            double p = w * w * w;
            return p >= 1 ? 1 : Math.Log(0.01) / Math.Log(1 - p);
        }

        private static List<MetrologyEdge> Inliers(List<MetrologyEdge> pts, double[] circle, double threshold)
        {
            return pts.Where(e => Math.Abs(Math.Sqrt((e.Row - circle[0]) * (e.Row - circle[0]) + (e.Col - circle[1]) * (e.Col - circle[1])) - circle[2]) <= threshold).ToList();
        }

        private static double[] CircleThrough(MetrologyEdge a, MetrologyEdge b, MetrologyEdge c)
        {
            double d = 2 * (a.Col * (b.Row - c.Row) + b.Col * (c.Row - a.Row) + c.Col * (a.Row - b.Row));
            if (Math.Abs(d) < 1e-9)
            {
                return null;
            }
            double a2 = a.Row * a.Row + a.Col * a.Col, b2 = b.Row * b.Row + b.Col * b.Col, c2 = c.Row * c.Row + c.Col * c.Col;
            double col = (a2 * (b.Row - c.Row) + b2 * (c.Row - a.Row) + c2 * (a.Row - b.Row)) / d;
            double row = (a2 * (c.Col - b.Col) + b2 * (a.Col - c.Col) + c2 * (b.Col - a.Col)) / d;
            return new[] { row, col, Math.Sqrt((a.Row - row) * (a.Row - row) + (a.Col - col) * (a.Col - col)) };
        }

        // Algebraic least squares: x² + y² + D x + E y + F = 0, about the points' mean.
        private static double[] LeastSquaresCircle(List<MetrologyEdge> pts)
        {
            if (pts.Count < 3)
            {
                return null;
            }
            double mr = pts.Average(e => e.Row), mc = pts.Average(e => e.Col);
            var m = new double[3, 4];
            foreach (var e in pts)
            {
                double x = e.Col - mc, y = e.Row - mr;
                double[] v = { x, y, 1, -(x * x + y * y) };
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 4; j++) m[i, j] += v[i] * v[j];
            }
            // Gauss-Jordan elimination with partial pivoting.
            for (int col = 0; col < 3; col++)
            {
                int piv = col;
                for (int r = col + 1; r < 3; r++) if (Math.Abs(m[r, col]) > Math.Abs(m[piv, col])) piv = r;
                if (Math.Abs(m[piv, col]) < 1e-12) return null;
                for (int j = 0; j < 4; j++) { double t = m[col, j]; m[col, j] = m[piv, j]; m[piv, j] = t; }
                for (int r = 0; r < 3; r++)
                {
                    if (r == col) continue;
                    double f = m[r, col] / m[col, col];
                    for (int j = 0; j < 4; j++) m[r, j] -= f * m[col, j];
                }
            }
            double dd = m[0, 3] / m[0, 0], ee = m[1, 3] / m[1, 1], ff = m[2, 3] / m[2, 2];
            double rr = dd * dd / 4 + ee * ee / 4 - ff;
            return rr <= 0 ? null : new[] { mr - ee / 2, mc - dd / 2, Math.Sqrt(rr) };
        }

        public static void GetMetrologyObjectResult(HTuple metrologyHandle, HTuple index, HTuple instance, HTuple genParamName, HTuple genParamValue, out HTuple parameter)
        {
            // This stub answers only all_param, unlike HALCON, which also answers other result
            // types such as score. The instance argument is not read, because each object here has
            // at most one fitted circle.
            if (genParamName.S != "result_type" || genParamValue.S != "all_param")
            {
                throw new HOperatorException("GetMetrologyObjectResult: only result_type all_param is supported");
            }
            // One instance an object: (row, column, radius) each, nothing where no circle was fitted.
            parameter = new HTuple(MetrologyObjects(metrologyHandle, index).Where(c => c.Result != null).SelectMany(c => c.Result).ToArray());
        }

        public static void GetMetrologyObjectResultContour(out HObject contour, HTuple metrologyHandle, HTuple index, HTuple instance, HTuple resolution)
        {
            var list = new List<HIconic>();
            foreach (var c in MetrologyObjects(metrologyHandle, index).Where(o => o.Result != null))
            {
                double[] r = c.Result;
                int n = Math.Max(8, (int)Math.Ceiling(2 * Math.PI * r[2] / Math.Max(resolution.D, 0.01)));
                var angles = Enumerable.Range(0, n + 1).Select(i => 2 * Math.PI * i / n).ToArray();
                list.Add(new HXld(angles.Select(a => r[0] - r[2] * Math.Sin(a)).ToArray(), angles.Select(a => r[1] + r[2] * Math.Cos(a)).ToArray()));
            }
            contour = new HObject(list);
        }

        public static void GetMetrologyObjectMeasures(out HObject contours, HTuple metrologyHandle, HTuple index, HTuple transition, out HTuple row, out HTuple column)
        {
            string t = OneOf("transition", transition.S, "all", "positive", "negative");
            var objects = MetrologyObjects(metrologyHandle, index);
            contours = new HObject(objects.SelectMany(c => c.Rects).Select(x => x.Copy()));
            var edges = objects.SelectMany(c => c.Edges).Where(e => t == "all" || (t == "positive") == (e.Sign > 0)).ToList();
            row = new HTuple(edges.Select(e => e.Row).ToArray());
            column = new HTuple(edges.Select(e => e.Col).ToArray());
        }

        public static void ClearMetrologyModel(HTuple metrologyHandle)
        {
            HHandles.Get<MetrologyModel>(metrologyHandle);
            HHandles.Remove(metrologyHandle);
        }

        #endregion

        #region 标定 (plain stand-in)

        /// <summary>Calibration data: only what is set is kept.</summary>
        private sealed class CalibData
        {
            public int NumCameras, NumCalibObjects;
            public readonly Dictionary<int, HTuple> CamParams = new Dictionary<int, HTuple>();
            public readonly Dictionary<int, string> CalibObjects = new Dictionary<int, string>();
        }

        private const string NotInStandIn = " is not part of the HALCON stand-in (plate finding and calibration are not implemented)";

        public static void CreateCalibData(HTuple calibSetup, HTuple numCameras, HTuple numCalibObjects, out HTuple calibDataID)
        {
            // Only calibration_object is accepted in this stub, unlike HALCON, which also creates
            // hand-eye calibration setups.
            if (calibSetup.S != "calibration_object" || numCameras.I < 1 || numCalibObjects.I < 1)
            {
                throw new HOperatorException("CreateCalibData: wrong parameter value");
            }
            calibDataID = HHandles.Add(new CalibData { NumCameras = numCameras.I, NumCalibObjects = numCalibObjects.I });
        }

        public static void SetCalibDataCamParam(HTuple calibDataID, HTuple cameraIdx, HTuple cameraType, HTuple cameraParam)
        {
            var data = HHandles.Get<CalibData>(calibDataID);
            if (cameraIdx.I < 0 || cameraIdx.I >= data.NumCameras)
            {
                throw new HOperatorException("SetCalibDataCamParam: camera index out of range");
            }
            // An empty type means the parameters start with their type, as the code passes them.
            data.CamParams[cameraIdx.I] = cameraType.Length == 0 ? new HTuple(cameraParam) : cameraType.TupleConcat(cameraParam);
        }

        public static void SetCalibDataCalibObject(HTuple calibDataID, HTuple calibObjIdx, HTuple calibObjDescr)
        {
            var data = HHandles.Get<CalibData>(calibDataID);
            if (calibObjIdx.I < 0 || calibObjIdx.I >= data.NumCalibObjects)
            {
                throw new HOperatorException("SetCalibDataCalibObject: calibration object index out of range");
            }
            // The description is kept as a string and never opened, so a missing description file
            // goes unreported here, unlike HALCON, which reads it in this call.
            data.CalibObjects[calibObjIdx.I] = calibObjDescr.S;
        }

        public static void FindCalibObject(HObject image, HTuple calibDataID, HTuple cameraIdx, HTuple calibObjIdx, HTuple calibObjPoseIdx, HTuple genParamName, HTuple genParamValue)
        {
            HHandles.Get<CalibData>(calibDataID);
            throw new HOperatorException("FindCalibObject: finding the calibration plate" + NotInStandIn);
        }

        public static void GetCalibData(HTuple calibDataID, HTuple itemType, HTuple itemIdx, HTuple dataName, out HTuple dataValue)
        {
            var data = HHandles.Get<CalibData>(calibDataID);
            if (itemType.S == "camera" && dataName.S == "init_params")
            {
                if (!data.CamParams.TryGetValue(itemIdx.I, out HTuple par))
                {
                    throw new HOperatorException("GetCalibData: no parameters set for camera " + itemIdx.I);
                }
                dataValue = new HTuple(par);
                return;
            }
            throw new HOperatorException("GetCalibData: " + itemType.S + " " + dataName.S + NotInStandIn);
        }

        public static void GetCalibDataObservPoints(HTuple calibDataID, HTuple cameraIdx, HTuple calibObjIdx, HTuple calibObjPoseIdx, out HTuple row, out HTuple column, out HTuple index, out HTuple pose)
        {
            HHandles.Get<CalibData>(calibDataID);
            throw new HOperatorException("GetCalibDataObservPoints: no observation, finding the calibration plate" + NotInStandIn);
        }

        public static void GetCalibDataObservContours(out HObject contours, HTuple calibDataID, HTuple contourName, HTuple cameraIdx, HTuple calibObjIdx, HTuple calibObjPoseIdx)
        {
            HHandles.Get<CalibData>(calibDataID);
            throw new HOperatorException("GetCalibDataObservContours: no observation, finding the calibration plate" + NotInStandIn);
        }

        public static void CalibrateCameras(HTuple calibDataID, out HTuple error)
        {
            HHandles.Get<CalibData>(calibDataID);
            throw new HOperatorException("CalibrateCameras: camera calibration" + NotInStandIn);
        }

        #endregion
    }
}
