/*
 * Defines region-of-interest shapes and the geometry they rely on. ROIBase holds a list of
 * LorvoniaPoint, a colour and a ROITypeEnum tag, and each subclass sets the tag and fills the list
 * in its constructor: ROIRect and ROIPoint add one point, ROILine adds start then end. Scale on
 * any of them builds a new object with positions multiplied by k and leaves the original
 * untouched. ROIArithmetic works on PointF, which LorvoniaPoint converts to and from. It supplies
 * degree-to-radian conversion, point distance, and a mapping that rotates about one centre and
 * then moves to another.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace ImageControl
{
    /// <summary>
    /// Set by each subclass constructor: RECT in ROIRect, POINT in ROIPoint, LINE in ROILine.
    /// </summary>
    public enum ROITypeEnum
    {
        RECT,
        POINT,
        LINE
    }

    /// <summary>
    /// 点集连接方式
    /// </summary>
    public enum PointConnectModeEnum
    {
        LineConnect,
        MeetUp,
        NotMeetUp
    }

    /// <summary>
    /// ROI 用途
    /// </summary>
    public enum ROIPurposeEnum
    {
        标准,
        关键点
    }

    /// <summary>
    /// 点（X 列，Y 行，Z 角度等附加值）
    /// </summary>
    [Serializable]
    public class LorvoniaPoint
    {
        public float X;
        public float Y;
        public float Z;

        /// <summary>
        /// Z is left at 0.
        /// </summary>
        public LorvoniaPoint(float x, float y)
        {
            X = x;
            Y = y;
        }

        public LorvoniaPoint(float x, float y, float z) : this(x, y)
        {
            Z = z;
        }

        /// <summary>
        /// Z is 0 because PointF has no third value.
        /// </summary>
        public LorvoniaPoint(PointF point) : this(point.X, point.Y)
        {
        }

        /// <summary>
        /// Z keeps its value.
        /// </summary>
        public void SetXY(PointF point)
        {
            X = point.X;
            Y = point.Y;
        }

        public PointF ToPoint2D
        {
            // Returns a fresh PointF on each read, without Z; changing the returned struct leaves
            // this point as it is.
            get { return new PointF(X, Y); }
        }
    }

    public static class ROIArithmetic
    {
        public static double angleToRad(double angle)
        {
            // Example: 90 gives π/2 ≈ 1.5708; negative angles stay negative.
            return angle * Math.PI / 180.0;
        }

        public static double DistancePP(PointF p1, PointF p2)
        {
            // The differences and squares are computed in float, and only the sum is widened to
            // double before the root; example: (0,0) to (3,4) gives 5.
            return Math.Sqrt((p1.X - p2.X) * (p1.X - p2.X) + (p1.Y - p2.Y) * (p1.Y - p2.Y));
        }

        /// <summary>
        /// 绕 srcCentre 旋转 angleRad（与 halcon RotateImage 同向：正角度在屏幕上逆时针），再平移到 dstCentre
        /// </summary>
        public static void TransferCoordinate(PointF src, ref PointF dst, PointF srcCentre, PointF dstCentre, double angleRad)
        {
            // Offsets from srcCentre; for example, src (110,100) around (100,100) gives dx 10 and
            // dy 0.
            double dx = src.X - srcCentre.X, dy = src.Y - srcCentre.Y;
            double cos = Math.Cos(angleRad), sin = Math.Sin(angleRad);
            // With angleRad π/2 (cos 0, sin 1), that offset maps to (dstCentre.X, dstCentre.Y −
            // 10), so a point right of the centre ends above it because rows grow downward.
            // Whatever dst held before is discarded.
            dst = new PointF((float)(dstCentre.X + dx * cos + dy * sin), (float)(dstCentre.Y - dx * sin + dy * cos));
        }
    }
}

namespace ImageControl.ROI
{
    [Serializable]
    public abstract class ROIBase
    {
        /// <summary>
        /// Holds the defining points in subclass order. Each Scale reads points[0], and
        /// ROILine.Scale also reads points[1], so the list must keep at least that many entries or
        /// the indexer throws.
        /// </summary>
        public List<LorvoniaPoint> points = new List<LorvoniaPoint>();
        public Color color;
        public ROITypeEnum ROIType;

        /// <summary>
        /// 按比例 k 缩放的副本
        /// </summary>
        public abstract ROIBase Scale(float k);
    }

    /// <summary>
    /// 旋转矩形，points[0] 为中心
    /// </summary>
    [Serializable]
    public class ROIRect : ROIBase
    {
        public float angle;
        public float width;
        public float height;
        public int drawHandleRectHalfWidth = 5;

        public ROIRect(LorvoniaPoint center, float angle, float width, float height, Color color)
        {
            ROIType = ROITypeEnum.RECT;
            points.Add(center);
            this.angle = angle;
            this.width = width;
            this.height = height;
            this.color = color;
        }

        public override ROIBase Scale(float k)
        {
            // Centre, width and height are multiplied by k, while angle, Z and
            // drawHandleRectHalfWidth are copied as they are. The centre becomes a new
            // LorvoniaPoint, so the copy shares no point with this ROI. Example: k 0.5 turns
            // centre (200,100) and size 80x40 into (100,50) and 40x20.
            return new ROIRect(new LorvoniaPoint(points[0].X * k, points[0].Y * k, points[0].Z), angle, width * k, height * k, color) { drawHandleRectHalfWidth = drawHandleRectHalfWidth };
        }
    }

    /// <summary>
    /// 十字点
    /// </summary>
    [Serializable]
    public class ROIPoint : ROIBase
    {
        public ROIPurposeEnum purpose;
        public float lineWidth;
        public int lenght;

        /// <summary>
        /// Chains to the full constructor with purpose 标准.
        /// </summary>
        public ROIPoint(LorvoniaPoint point, Color color, float lineWidth, int length) : this(point, color, ROIPurposeEnum.标准, lineWidth, length)
        {
        }

        public ROIPoint(LorvoniaPoint point, Color color, ROIPurposeEnum purpose, float lineWidth, int length)
        {
            ROIType = ROITypeEnum.POINT;
            points.Add(point);
            this.color = color;
            this.purpose = purpose;
            this.lineWidth = lineWidth;
            lenght = length;
        }

        public override ROIBase Scale(float k)
        {
            // Only the position is multiplied; lineWidth and lenght pass through unchanged, so k 2
            // moves (10,20) to (20,40) with the same lineWidth and lenght.
            return new ROIPoint(new LorvoniaPoint(points[0].X * k, points[0].Y * k, points[0].Z), color, purpose, lineWidth, lenght);
        }
    }

    /// <summary>
    /// 线段
    /// </summary>
    [Serializable]
    public class ROILine : ROIBase
    {
        public ROILine(PointF start, PointF end, Color color)
        {
            ROIType = ROITypeEnum.LINE;
            // Both ends become new LorvoniaPoints with Z 0.
            points.Add(new LorvoniaPoint(start));
            points.Add(new LorvoniaPoint(end));
            this.color = color;
        }

        public override ROIBase Scale(float k)
        {
            // Both ends are multiplied by k and go through PointF, so any Z stored on them is 0 in
            // the copy.
            return new ROILine(new PointF(points[0].X * k, points[0].Y * k), new PointF(points[1].X * k, points[1].Y * k), color);
        }
    }
}
