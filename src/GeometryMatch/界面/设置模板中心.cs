/*
 * Lets the user place a shape model's reference point on the template image, with the template
 * shown rotated by an adjustable angle. The constructor reads the model origin, turns it into an
 * image point, rotates it about the image centre and adds it as the first editable ROI point. The
 * angle control redraws the rotated template from a clone kept in soureImage, and the length
 * control resizes the point's cross. On closing, if the user confirms, the point is rotated back
 * and stored as the new model origin, relative to the centre of gravity.
 */
using Geometry.类;
using HalconDotNet;
using System;
using System.Drawing;
using System.Windows.Forms;
using ImageControl;
using ImageControl.ROI;
using MatchModelInterface;
using LorvoniaImageControl;
using InputValue;
namespace GeometryMatch.界面
{
    public partial class 设置模板中心 : windowbase.FormBase
    {
        /// <summary>
        /// 质心中心
        /// </summary>
        PointF centerGravity;
        HTuple modelID;
        ROILine lineAngle;
        public static double angleOffset;
        HObject soureImage = new HObject();
        public 设置模板中心(HObject template, HTuple modelID, PointF centerGravity, double angle)
        {
            InitializeComponent();
            this.modelID = modelID;
            this.centerGravity = centerGravity;
            imageControl1.SoureImage = Auxiliary.HObject2Bitmap(template);
            imageControl1.ImageZoomDisp();
            HTuple row;
            HTuple column;
            HOperatorSet.GetShapeModelOrigin(modelID, out row, out column);
            // The origin is an offset (row, column) from the centre of gravity: X takes the column,
            // Y the row, as SetShapeModelOrigin on close stores it.
            PointF point = new PointF((float)(centerGravity.X + column.D), (float)(centerGravity.Y + row.D));
            HOperatorSet.GetImageSize(template, out HTuple wi, out HTuple he);
            imageCenter = new PointF((float)(wi.D / 2d), (float)(he.D / 2d));
            // Uses the same angle and the same image centre as the save step in the closing
            // handler, which rotates by the negated angle to undo this.
            ImageControl.ROIArithmetic.TransferCoordinate(point, ref point, imageCenter, imageCenter, ImageControl.ROIArithmetic.angleToRad(angle));
            
            imageControl1.EditROIAdd(new ROIPoint(new LorvoniaPoint(point), Color.Red, ROIPurposeEnum.标准, 1f, 20));

            angleOffset = angle;
            // The clone is the unrotated source for every redraw, so repeated angle changes never
            // stack rotations on an already rotated image; it is released on closing.
            soureImage = template.Clone();
            iF_angleOffset.Init(360, 0, angle);
            iF_lineLenght.Init(10000, 1, 20);
            // Called directly so the rotated image is drawn once before any user change.
            iF_angleOffset_UserControlValueChange(null, null);
        }

        /// <summary>
        /// 旋转角度中心
        /// </summary>
        PointF imageCenter;

        private void 设置模板中心_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (Auxiliary.PromptMessage("是否保存") == DialogResult.OK)
            {
                try
                {
                    angleOffset = iF_angleOffset.Value;
                    // EditROI[0] is the point added in the constructor; its current position is
                    // read here.
                    PointF pointF = imageControl1.EditROI[0].points[0].ToPoint2D;
                    ImageControl.ROIArithmetic.TransferCoordinate(pointF, ref pointF, imageCenter, imageCenter, ImageControl.ROIArithmetic.angleToRad(-angleOffset));
                    // Example: centre of gravity (100, 50) and an unrotated point (110, 45) store
                    // row -5 and column 10.
                    HOperatorSet.SetShapeModelOrigin(modelID, pointF.Y - centerGravity.Y, pointF.X - centerGravity.X);
                    Auxiliary.PromptMessage("保存成功", false);
                    DialogResult = DialogResult.OK;
                }
                catch
                {
                    // Any exception while reading the point or setting the origin marks the dialog
                    // as not saved.
                    DialogResult = DialogResult.No;
                    Auxiliary.PromptMessage("保存失败", false);
                }
            }  
            // Runs whether or not the user saves, so the clone is freed on every close.
            soureImage.Dispose();
        }

        private void iF_lineLenght_UserControlValueChange(object sender, EventArgs e)
        {
            ((ROIPoint)imageControl1.EditROI[0]).lenght = (int)iF_lineLenght.Value;
            imageControl1.RefreshPicture();
        }

        private void iF_angleOffset_UserControlValueChange(object sender, EventArgs e)
        {
            HObject ho_Image;
            // RotateImage takes degrees, so the value is passed unconverted, unlike the ROI
            // transform, which uses angleToRad.
            HOperatorSet.RotateImage(soureImage,out ho_Image, iF_angleOffset.Value, "bilinear");
            imageControl1.SoureImage = Auxiliary.HObject2Bitmap(ho_Image);
            ho_Image.Dispose();
        }
    }
}
