using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using ImageControl;
using ImageControl.ROI;

namespace LorvoniaImageControl
{
    /// <summary>
    /// 图像显示控件：显示图像、结果叠加与可编辑 ROI
    /// </summary>
    public class ImageControl : UserControl
    {
        public delegate void ROIchangeOver();

        /// <summary>
        /// 编辑 ROI 结束（鼠标松开）时调用
        /// </summary>
        public ROIchangeOver ROIchangeEnd;

        public bool canMoveImage = true;

        public Bitmap SoureImage { get; set; }
        public string Message { get; set; } = "";
        public bool ShowBackgroundImage { get; set; }
        public bool EnableShowMask { get; set; }

        public List<ROIBase> EditROI { get; } = new List<ROIBase>();

        public void EditROIAdd(ROIBase roi) { EditROI.Add(roi); }
        public void DisNoEditROIAdd(ROIBase roi) { throw new NotImplementedException("LorvoniaImageControl.ImageControl: display, overlays and ROI editing"); }
        public void ClearAllObject() { EditROI.Clear(); }
        public void ClearALLObjectExceptEditROI() { }
        public void DisPoints(List<PointF> points, Color color, PointConnectModeEnum mode, float width = 1) { throw new NotImplementedException("LorvoniaImageControl.ImageControl: display, overlays and ROI editing"); }
        public void DisText(string text, Point point, int size, Color foreColor, Color backColor) { throw new NotImplementedException("LorvoniaImageControl.ImageControl: display, overlays and ROI editing"); }
        public void RefreshPicture() { Invalidate(); }
        public void ImageZoomDisp() { Invalidate(); }
        public PointF GetCurrentImagePoint() { throw new NotImplementedException("LorvoniaImageControl.ImageControl: display, overlays and ROI editing"); }
        public Bitmap CreatMaskImage(List<PointF> points, int penWidth) { throw new NotImplementedException("LorvoniaImageControl.ImageControl: display, overlays and ROI editing"); }
    }
}
