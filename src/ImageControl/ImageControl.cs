/*
 * A WinForms control that shows a bitmap under a pan-and-zoom transform, with overlays drawn on
 * top: editable rectangles and crosses that the mouse can move or resize, fixed ROIs, point sets
 * and text. Fit centres the whole image, the wheel zooms about the cursor and a left drag on empty
 * space pans. The overlay lists share one lock because they may be filled from another thread;
 * such calls only change the lists, and RefreshPicture then paints on the UI thread. Mouse-down
 * picks a drag mode by hit testing, mouse-move applies it in image coordinates, and mouse-up
 * clears it and raises ROIchangeEnd if a ROI changed.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using ImageControl;
using ImageControl.ROI;

namespace LorvoniaImageControl
{
    /// <summary>
    /// 图像显示控件：显示图像、结果叠加与可编辑 ROI
    /// 坐标：图像坐标以像素中心为整数（X 列，Y 行），屏幕 = offset + 图像 * scale
    /// </summary>
    public class ImageControl : UserControl
    {
        /// <summary>
        /// ROIchangeEnd is a plain delegate field, not an event: assigning it replaces any earlier
        /// handler, and OnMouseUp calls it on the UI thread.
        /// </summary>
        public delegate void ROIchangeOver();

        /// <summary>
        /// 编辑 ROI 结束（鼠标松开）时调用
        /// </summary>
        public ROIchangeOver ROIchangeEnd;

        /// <summary>
        /// When false, a left drag on empty space does nothing; ROI dragging and wheel zoom still
        /// work.
        /// </summary>
        public bool canMoveImage = true;

        /// <summary>
        /// Drawn in yellow at the top-left in screen pixels, outside the zoom transform.
        /// </summary>
        public string Message { get; set; } = "";
        /// <summary>
        /// False by default, so a set image is not drawn until this is turned on.
        /// </summary>
        public bool ShowBackgroundImage { get; set; }

        /// <summary>
        /// 显示叠加（非编辑 ROI、点集、文字）；默认开启，设置窗口与设置模板中心的设计器未设置它
        /// </summary>
        public bool EnableShowMask { get; set; } = true;

        /// <summary>
        /// The list is public and mutable. EditROIAdd adds under the lock; these ROIs are always
        /// drawn and are the only ones the mouse can grab.
        /// </summary>
        public List<ROIBase> EditROI { get; } = new List<ROIBase>();

        #region 内部状态

        /// <summary>
        /// points is the caller's list held by reference, so later changes to that list appear on
        /// the next paint.
        /// </summary>
        private class PointSet
        {
            public List<PointF> points;
            public Color color;
            public PointConnectModeEnum mode;
            public float width;
        }

        /// <summary>
        /// point is in image coordinates; size is the font height in screen pixels.
        /// </summary>
        private class TextItem
        {
            public string text;
            public Point point;
            public int size;
            public Color fore, back;
        }

        private enum DragMode { None, Pan, Move, Resize }

        // 叠加列表可由采集线程修改，绘制与修改都在 sync 下
        private readonly object sync = new object();
        /// <summary>
        /// Non-editable ROIs, drawn only while EnableShowMask is true and never hit-tested.
        /// </summary>
        private readonly List<ROIBase> noEditROI = new List<ROIBase>();
        private readonly List<PointSet> pointSets = new List<PointSet>();
        private readonly List<TextItem> texts = new List<TextItem>();

        /// <summary>
        /// Held by reference; the control neither copies nor disposes the bitmap.
        /// </summary>
        private Bitmap soureImage;
        /// <summary>
        /// Cached image size; 0 means no image, which Fit and CreatMaskImage check.
        /// </summary>
        private int imgW, imgH;
        /// <summary>
        /// Screen pixels per image pixel.
        /// </summary>
        private float scale = 1;
        /// <summary>
        /// Screen position of the centre of image pixel (0, 0).
        /// </summary>
        private PointF offset;

        /// <summary>
        /// Screen position from the previous mouse event; move deltas are measured from it.
        /// </summary>
        private Point lastMouse;
        private DragMode drag;
        private ROIBase dragROI;
        /// <summary>
        /// Index of the grabbed corner into cornerX and cornerY.
        /// </summary>
        private int dragCorner;
        /// <summary>
        /// Set by any move or resize during the current drag; decides whether ROIchangeEnd fires on
        /// mouse-up.
        /// </summary>
        private bool edited;

        // 角点方向：左上、右上、右下、左下
        private static readonly int[] cornerX = { -1, 1, 1, -1 };
        /// <summary>
        /// Corner i lies at centre + (cornerX[i]·width/2, cornerY[i]·height/2). In this order the
        /// corners go round the rectangle, so they form a polygon directly, and negating both signs
        /// gives the opposite corner.
        /// </summary>
        private static readonly int[] cornerY = { -1, -1, 1, 1 };

        #endregion

        public ImageControl()
        {
            // The control paints everything itself into a back buffer and repaints on every
            // resize.
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw, true);
            DoubleBuffered = true;
            BackColor = Color.FromArgb(40, 40, 40);
        }

        /// <summary>
        /// 显示的图像；尺寸变化时自适应窗口
        /// </summary>
        public Bitmap SoureImage
        {
            get { return soureImage; }
            set
            {
                // The view is refitted only for the first image or a change of size, so replacing
                // frames of the same size keeps the current zoom and pan.
                bool fit = value != null && (soureImage == null || value.Width != imgW || value.Height != imgH);
                soureImage = value;
                // Setting null zeroes the size and leaves scale and offset as they were.
                imgW = value == null ? 0 : value.Width;
                imgH = value == null ? 0 : value.Height;
                if (fit)
                {
                    Fit();
                }
                Changed();
            }
        }

        #region 叠加与 ROI

        public void EditROIAdd(ROIBase roi)
        {
            lock (sync)
            {
                EditROI.Add(roi);
            }
            Changed();
        }

        public void DisNoEditROIAdd(ROIBase roi)
        {
            lock (sync)
            {
                noEditROI.Add(roi);
            }
            Changed();
        }

        public void ClearAllObject()
        {
            lock (sync)
            {
                EditROI.Clear();
                // The drag state is cleared too, so an ongoing drag cannot keep moving a ROI that
                // was removed.
                dragROI = null;
                drag = DragMode.None;
            }
            // The remaining overlays are cleared through the other method, which also requests the
            // repaint.
            ClearALLObjectExceptEditROI();
        }

        public void ClearALLObjectExceptEditROI()
        {
            lock (sync)
            {
                noEditROI.Clear();
                pointSets.Clear();
                texts.Clear();
            }
            Changed();
        }

        /// <summary>
        /// 显示点集；同一列表再次传入时只更新其样式（画笔轨迹每次移动都传同一列表）
        /// </summary>
        public void DisPoints(List<PointF> points, Color color, PointConnectModeEnum mode, float width = 1)
        {
            if (points == null)
            {
                return;
            }
            lock (sync)
            {
                // Lists are matched by reference, so two lists with equal points form two separate
                // sets.
                PointSet set = pointSets.Find(s => s.points == points);
                if (set == null)
                {
                    set = new PointSet { points = points };
                    pointSets.Add(set);
                }
                set.color = color;
                set.mode = mode;
                set.width = width;
            }
            Changed();
        }

        /// <summary>
        /// 在图像点处显示文字（像素字号）
        /// </summary>
        public void DisText(string text, Point point, int size, Color foreColor, Color backColor)
        {
            lock (sync)
            {
                // Text is always appended; repeating a call adds a second label at the same place.
                texts.Add(new TextItem { text = text, point = point, size = size, fore = foreColor, back = backColor });
            }
            Changed();
        }

        /// <summary>
        /// 立即重绘；可在采集线程调用（同步到界面线程，画出的是完整的一帧）
        /// </summary>
        public void RefreshPicture()
        {
            if (InvokeRequired)
            {
                // From another thread this blocks until the UI thread has finished painting.
                Invoke(new Action(RefreshPicture));
            }
            else
            {
                Invalidate();
                // Update paints at once instead of waiting for the message queue.
                Update();
            }
        }

        /// <summary>
        /// 内容改变：界面线程上稍后重绘；采集线程上等它调用 RefreshPicture
        /// </summary>
        private void Changed()
        {
            // Off the UI thread nothing happens here; the overlay changes show only at the next
            // RefreshPicture or paint.
            if (!InvokeRequired)
            {
                Invalidate();
            }
        }

        /// <summary>
        /// 图像适应窗口
        /// </summary>
        public void ImageZoomDisp()
        {
            Fit();
            RefreshPicture();
        }

        /// <summary>
        /// 最后鼠标位置的图像坐标
        /// </summary>
        public PointF GetCurrentImagePoint()
        {
            // Converted with the current scale and offset, so the result changes after zooming
            // even without a mouse move.
            return ToImage(lastMouse);
        }

        /// <summary>
        /// 掩模图：图像大小的黑图，轨迹按笔宽画白
        /// </summary>
        public Bitmap CreatMaskImage(List<PointF> points, int penWidth)
        {
            // Returns null when no image has been set or there are no points.
            if (imgW == 0 || points == null || points.Count == 0)
            {
                return null;
            }
            Bitmap mask = new Bitmap(imgW, imgH, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(mask))
            {
                g.Clear(Color.Black);
                // The half-pixel shift puts image coordinates, whose pixel centres sit on
                // integers, onto the mask's pixel centres, matching the −0.5 origin used when
                // painting.
                g.TranslateTransform(0.5f, 0.5f);
                // The pen width is at least 1.
                DrawStroke(g, points.ToArray(), Color.White, Math.Max(penWidth, 1));
            }
            return mask;
        }

        #endregion

        #region 绘制

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Graphics g = e.Graphics;
            // The image is read once into a local, so a setter called during the paint cannot swap
            // it midway.
            Bitmap image = soureImage;
            lock (sync)
            {
                // One transform maps image coordinates to the screen, so every overlay below is
                // drawn in image units.
                g.Transform = new Matrix(scale, 0, 0, scale, offset.X, offset.Y);
                if (image != null && ShowBackgroundImage)
                {
                    g.InterpolationMode = InterpolationMode.NearestNeighbor;
                    // The image rectangle starts at (−0.5, −0.5), so pixel centres land on
                    // integers; a 100×80 image spans −0.5 to 99.5 across. Nearest-neighbour
                    // sampling keeps zoomed pixels as sharp blocks.
                    g.DrawImage(image, new RectangleF(-0.5f, -0.5f, imgW, imgH));
                }
                // 叠加画在编辑 ROI 之上（匹配结果的 ROI 颜色可见）
                foreach (ROIBase roi in EditROI)
                {
                    DrawROI(g, roi);
                }
                if (EnableShowMask)
                {
                    foreach (ROIBase roi in noEditROI)
                    {
                        DrawROI(g, roi);
                    }
                    foreach (PointSet set in pointSets)
                    {
                        DrawPointSet(g, set);
                    }
                }
                // After the reset, handles and text are drawn in screen pixels and keep their size
                // at any zoom.
                g.ResetTransform();

                // 编辑 ROI 角点手柄（屏幕像素）
                foreach (ROIBase roi in EditROI)
                {
                    ROIRect rect = roi as ROIRect;
                    if (rect == null)
                    {
                        continue;
                    }
                    // Each handle is a square 2·h screen pixels wide, centred on its corner.
                    int h = rect.drawHandleRectHalfWidth;
                    using (SolidBrush brush = new SolidBrush(rect.color))
                    {
                        foreach (PointF p in Corners(rect))
                        {
                            PointF s = ToScreen(p);
                            g.FillRectangle(brush, s.X - h, s.Y - h, 2 * h, 2 * h);
                        }
                    }
                }
                if (EnableShowMask)
                {
                    foreach (TextItem t in texts)
                    {
                        // The font size is in screen pixels and does not scale; only the anchor
                        // point follows the image through ToScreen.
                        using (Font font = new Font(Font.FontFamily, t.size, GraphicsUnit.Pixel))
                        using (SolidBrush back = new SolidBrush(t.back))
                        using (SolidBrush fore = new SolidBrush(t.fore))
                        {
                            PointF s = ToScreen(t.point);
                            // The background is filled to the measured size of the text before the
                            // text is drawn over it.
                            g.FillRectangle(back, new RectangleF(s, g.MeasureString(t.text, font)));
                            g.DrawString(t.text, font, fore, s);
                        }
                    }
                }
            }
            if (!string.IsNullOrEmpty(Message))
            {
                g.DrawString(Message, Font, Brushes.Yellow, 5, 5);
            }
        }

        private void DrawROI(Graphics g, ROIBase roi)
        {
            if (roi is ROIRect)
            {
                // A width of 1/scale image units is one screen pixel; at scale 4 the pen is 0.25
                // wide.
                using (Pen pen = new Pen(roi.color, 1 / scale))
                {
                    g.DrawPolygon(pen, Corners((ROIRect)roi));
                }
            }
            else if (roi is ROIPoint)
            {
                ROIPoint p = (ROIPoint)roi;
                // Both arms of the cross have total length lenght and are centred on the first
                // point; the pen is never thinner than one screen pixel.
                float x = p.points[0].X, y = p.points[0].Y, l = p.lenght / 2f;
                using (Pen pen = new Pen(p.color, Math.Max(p.lineWidth, 1 / scale)))
                {
                    g.DrawLine(pen, x - l, y, x + l, y);
                    g.DrawLine(pen, x, y - l, x, y + l);
                }
            }
            else if (roi.points.Count > 1)
            {
                using (Pen pen = new Pen(roi.color, 1 / scale))
                {
                    g.DrawLine(pen, roi.points[0].ToPoint2D, roi.points[1].ToPoint2D);
                }
            }
        }

        private void DrawPointSet(Graphics g, PointSet set)
        {
            // ToArray takes a snapshot of the caller's list for this paint.
            PointF[] points = set.points.ToArray();
            if (points.Length == 0)
            {
                return;
            }
            float w = Math.Max(set.width, 1 / scale);
            // In NotMeetUp mode each point is a filled square of side w; otherwise the points are
            // joined as one stroke.
            if (set.mode == PointConnectModeEnum.NotMeetUp)
            {
                RectangleF[] rects = new RectangleF[points.Length];
                for (int i = 0; i < points.Length; i++)
                {
                    rects[i] = new RectangleF(points[i].X - w / 2, points[i].Y - w / 2, w, w);
                }
                using (SolidBrush brush = new SolidBrush(set.color))
                {
                    g.FillRectangles(brush, rects);
                }
            }
            else
            {
                DrawStroke(g, points, set.color, w);
            }
        }

        /// <summary>
        /// 依次连接各点（圆头），单点画圆
        /// </summary>
        private static void DrawStroke(Graphics g, PointF[] points, Color color, float width)
        {
            // A single point is drawn as a dot, because DrawLines needs at least two points.
            if (points.Length == 1)
            {
                using (SolidBrush brush = new SolidBrush(color))
                {
                    g.FillEllipse(brush, points[0].X - width / 2, points[0].Y - width / 2, width, width);
                }
                return;
            }
            using (Pen pen = new Pen(color, width) { StartCap = LineCap.Round, EndCap = LineCap.Round, LineJoin = LineJoin.Round })
            {
                g.DrawLines(pen, points);
            }
        }

        #endregion

        #region 坐标与鼠标

        private void Fit()
        {
            // With no image or a zero-sized client area, for example while minimised, scale and
            // offset stay as they were.
            if (imgW == 0 || ClientSize.Width == 0 || ClientSize.Height == 0)
            {
                return;
            }
            // The smaller ratio keeps the whole image visible. For an 800×400 image in a 400×300
            // client, scale = min(0.5, 0.75) = 0.5 and offset = (0.25, 50.25), so image point
            // (−0.5, −0.5) lands on screen (0, 50).
            scale = Math.Min((float)ClientSize.Width / imgW, (float)ClientSize.Height / imgH);
            // 图像左上角（-0.5, -0.5）居中放置
            offset = new PointF((ClientSize.Width - imgW * scale) / 2 + scale / 2, (ClientSize.Height - imgH * scale) / 2 + scale / 2);
        }

        private PointF ToImage(PointF p)
        {
            // Exact inverse of ToScreen.
            return new PointF((p.X - offset.X) / scale, (p.Y - offset.Y) / scale);
        }

        private PointF ToScreen(PointF p)
        {
            return new PointF(offset.X + p.X * scale, offset.Y + p.Y * scale);
        }

        /// <summary>
        /// 矩形四角（图像坐标，按 angle 旋转）
        /// </summary>
        private static PointF[] Corners(ROIRect rect)
        {
            // points[0] is the centre; width and height are the full side lengths.
            PointF c = rect.points[0].ToPoint2D;
            PointF[] corners = new PointF[4];
            for (int i = 0; i < 4; i++)
            {
                PointF p = new PointF(c.X + cornerX[i] * rect.width / 2, c.Y + cornerY[i] * rect.height / 2);
                // Each unrotated corner is passed through TransferCoordinate with the centre as
                // both reference points and rect.angle.
                ROIArithmetic.TransferCoordinate(p, ref corners[i], c, c, rect.angle);
            }
            return corners;
        }

        protected override void OnResize(EventArgs e)
        {
            // Every resize refits, so any pan or zoom is lost.
            Fit();
            base.OnResize(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            lastMouse = e.Location;
            if (e.Button == MouseButtons.Left)
            {
                // Taking focus lets the control receive the mouse-wheel messages that WinForms
                // sends to the focused control.
                Focus();
                drag = DragMode.None;
                PointF p = ToImage(e.Location);
                lock (sync)
                {
                    // The search runs from the last ROI added to the first and stops at the first
                    // hit.
                    for (int i = EditROI.Count - 1; i >= 0 && drag == DragMode.None; i--)
                    {
                        HitTest(EditROI[i], p, e.Location);
                    }
                }
                // If no ROI was hit, the press starts a pan, but only when panning is allowed.
                if (drag == DragMode.None && canMoveImage)
                {
                    drag = DragMode.Pan;
                }
            }
            base.OnMouseDown(e);
        }

        /// <summary>
        /// 角点手柄 → 缩放，矩形内或十字臂上 → 移动
        /// </summary>
        private void HitTest(ROIBase roi, PointF p, Point screen)
        {
            ROIRect rect = roi as ROIRect;
            if (rect != null)
            {
                PointF[] corners = Corners(rect);
                for (int i = 0; i < 4; i++)
                {
                    PointF s = ToScreen(corners[i]);
                    // Corners are tested in screen pixels with a 2-pixel margin; with a handle
                    // half width of 4, a click within 6 pixels counts.
                    if (Math.Abs(s.X - screen.X) <= rect.drawHandleRectHalfWidth + 2 && Math.Abs(s.Y - screen.Y) <= rect.drawHandleRectHalfWidth + 2)
                    {
                        drag = DragMode.Resize;
                        dragCorner = i;
                        dragROI = roi;
                        return;
                    }
                }
                PointF local = ToLocal(rect, p);
                // The inside test uses the point in the rectangle's own unrotated frame, so
                // rotated rectangles hit correctly.
                if (Math.Abs(local.X) <= rect.width / 2 && Math.Abs(local.Y) <= rect.height / 2)
                {
                    drag = DragMode.Move;
                    dragROI = roi;
                }
            }
            else if (roi is ROIPoint)
            {
                // 点在十字臂附近（屏幕 6 像素内）
                float l = Math.Max(((ROIPoint)roi).lenght / 2f, 6 / scale), t = 6 / scale;
                float dx = Math.Abs(p.X - roi.points[0].X), dy = Math.Abs(p.Y - roi.points[0].Y);
                // The hit area is the union of two bands, one along each arm. With lenght 10 at
                // scale 2, l = max(5, 3) = 5 and t = 3 image pixels.
                if ((dx <= l && dy <= t) || (dx <= t && dy <= l))
                {
                    drag = DragMode.Move;
                    dragROI = roi;
                }
            }
        }

        /// <summary>
        /// 图像点在矩形自身坐标系（中心为原点、未旋转）中的位置
        /// </summary>
        private static PointF ToLocal(ROIRect rect, PointF p)
        {
            PointF local = new PointF();
            ROIArithmetic.TransferCoordinate(p, ref local, rect.points[0].ToPoint2D, PointF.Empty, -rect.angle);
            return local;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Both points use the current transform, so a move delta is in image pixels whatever
            // the zoom.
            PointF from = ToImage(lastMouse), to = ToImage(e.Location);
            if (drag == DragMode.Pan)
            {
                // Panning moves the offset by the raw screen delta.
                offset = new PointF(offset.X + e.X - lastMouse.X, offset.Y + e.Y - lastMouse.Y);
                Invalidate();
            }
            else if (drag == DragMode.Move)
            {
                lock (sync)
                {
                    foreach (LorvoniaPoint p in dragROI.points)
                    {
                        // Every point of the ROI moves by the same image-space delta.
                        p.X += to.X - from.X;
                        p.Y += to.Y - from.Y;
                    }
                }
                edited = true;
                Invalidate();
            }
            else if (drag == DragMode.Resize)
            {
                ROIRect rect = (ROIRect)dragROI;
                lock (sync)
                {
                    // 对角固定，新矩形由对角与鼠标点决定
                    PointF m = ToLocal(rect, to);
                    // (fx, fy) is the corner opposite the grabbed one, in local coordinates.
                    // Grabbing corner 2 of a 20×10 rectangle fixes (−10, −5).
                    float fx = -cornerX[dragCorner] * rect.width / 2, fy = -cornerY[dragCorner] * rect.height / 2;
                    PointF centre = rect.points[0].ToPoint2D, mid = new PointF((m.X + fx) / 2, (m.Y + fy) / 2), moved = new PointF();
                    // The new centre is the local midpoint between the fixed corner and the mouse,
                    // rotated back by rect.angle and shifted to the old centre.
                    ROIArithmetic.TransferCoordinate(mid, ref moved, PointF.Empty, centre, rect.angle);
                    // Width and height never drop below 1.
                    rect.width = Math.Max(Math.Abs(m.X - fx), 1);
                    rect.height = Math.Max(Math.Abs(m.Y - fy), 1);
                    rect.points[0].SetXY(moved);
                }
                edited = true;
                Invalidate();
            }
            // Updated last, so the next move measures its delta from this event.
            lastMouse = e.Location;
            base.OnMouseMove(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            lastMouse = e.Location;
            // edited is captured before the reset; the callback runs after the drag state is
            // cleared.
            bool changed = edited;
            drag = DragMode.None;
            dragROI = null;
            edited = false;
            base.OnMouseUp(e);
            if (changed && ROIchangeEnd != null)
            {
                ROIchangeEnd();
            }
        }

        /// <summary>
        /// 以鼠标为中心缩放
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Each notch scales by 1.25 up or by 0.8 down, the exact inverse; zoom outside the
            // range 0.005 to 200 is refused.
            float k = e.Delta > 0 ? 1.25f : 0.8f;
            if (scale * k > 0.005f && scale * k < 200)
            {
                // The image point under the cursor stays put. With offset 0, scale 1, cursor x =
                // 100 and k = 1.25, the new offset is 100 − 100·1.25 = −25, and image x = 100 maps
                // to −25 + 125 = 100.
                offset = new PointF(e.X - (e.X - offset.X) * k, e.Y - (e.Y - offset.Y) * k);
                scale *= k;
                Invalidate();
            }
            base.OnMouseWheel(e);
        }

        #endregion
    }
}
