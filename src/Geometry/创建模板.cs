/*
 * A five-step wizard that builds a Halcon shape-matching template from one source image and saves
 * it. Step 0 shows the image. Step 1 lets the user place a rectangle on it. Step 2 crops that
 * rectangle into templateImage, builds the model and lets the user tune parameters or paint a
 * mask. Step 3 moves the model origin, and step 4 runs matching inside a search rectangle on the
 * full source image. The steps share soureImage, templateImage, mask, hv_ModelID and
 * modelCenterOfGravity. Pressing next on step 0 must run first, because it creates the ROIs that
 * steps 2 and 4 read from EditROI[0].
 */
using ImageControl;
using ImageControl.ROI;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using windowbase;
using LorvoniaImageControl;
using Geometry.类;
using HalconDotNet;

namespace Geometry
{
    /// <summary>
    /// 创建几何匹配模板
    /// </summary>
    public partial class 创建模板 : FormBase
    {
        /// <summary>
        /// Holds a clone of the constructor's image, or null when none was given. It is the source
        /// for cropping, for matching and for the saved registration image.
        /// </summary>
        private HObject soureImage = new HObject();
        /// <summary>
        /// Replaced by CropImage each time step 2 is entered. Every model build, and the
        /// auto-parameter queries, run on this image.
        /// </summary>
        private HObject templateImage = new HObject();
        /// <summary>
        /// The region painted out of the template. It starts as an empty object, grows with Union2
        /// and shrinks with Difference. It is replaced rather than changed in place, so the
        /// previous object is disposed after each update.
        /// </summary>
        private HObject mask;
        /// <summary>
        /// Chooses the outcome of the next brush stroke: true unions it into mask and draws red,
        /// false subtracts it and draws black.
        /// </summary>
        private bool isAddRegion = true;
        /// <summary>
        /// Reassigned by every CreatModel call. Matching, origin changes and WriteShapeModel use
        /// whatever the latest build produced.
        /// </summary>
        private HTuple hv_ModelID;
        /// <summary>
        /// The search rectangle added to imageControl4 on step 0. GenerateFindModelParam reads
        /// imageControl4.EditROI[0] instead, so edits made in the control are what count.
        /// </summary>
        private ROIRect findROI;
        private HObject ho_Model = new HObject();
        private HObject ho_ModelTrans = new HObject();
        /// <summary>
        /// Outputs of the latest find_model call. The length of Result_score is shown as the match
        /// count.
        /// </summary>
        private HTuple Result_row;
        private HTuple Result_col;
        private HTuple Result_angle;
        private HTuple Result_score;
        /// <summary>
        /// Ends with a backslash added in the constructor. Each saved file is SavePath +
        /// productName + one of the suffixes below.
        /// </summary>
        private string SavePath;
        private string productName;

        /// <summary>
        /// File-name suffixes. For example, path "p" and product "A" give the model file
        /// "p\AGeometryModel".
        /// </summary>
        public const string modelFindFileName = "GeometryModelFindPar";
        public const string templateFileName = "GeometryTemplate";
        public const string templateRegistrationImageFileName = "GeometryTemplateRegistrationImage";
        public const string modelFileName = "GeometryModel";

        /// <summary>
        /// 鼠标点
        /// </summary>
        private List<PointF> MousePoints = new List<PointF>();

        /// <summary>
        /// 模板点
        /// </summary>
        private List<PointF> modelPoints = new List<PointF>();

        /// <summary>
        /// 掩模点
        /// </summary>
        private List<PointF> maskPoints = new List<PointF>();

        /// <summary>
        /// 模板中心
        /// </summary>
        private PointF modelCenterOfGravity;

        /// <summary>
        /// 模板参考线
        /// </summary>
        private ROILine modelLineAngle;

        /// <summary>
        /// 是否上一步
        /// </summary>
        private bool IsPrevious = false;

        /// <summary>
        /// 创建模版
        /// </summary>
        /// <param name="path"></param>
        /// <param name="name"></param>
        /// <param name="image"></param>
        public 创建模板(string path, string name, HObject image)
        {
            // Runs first so every control exists before images, callbacks and ranges are assigned
            // below.
            InitializeComponent();
            // Only a non-null, initialized image is taken. The form works on its clone and
            // disposes that clone when it closes.
            if (image != null && image.IsInitialized())
            {
                soureImage = image.Clone();
                imageControl1.SoureImage = Auxiliary.HObject2Bitmap(soureImage);
            }
            else
            {
                // With no image, imageControl1.SoureImage stays null, so next is refused on step
                // 0.
                soureImage = null;
            }
            // Steps are changed only through SelectedIndex from the previous and next handlers.
            Auxiliary.HideTabControlTab(tabControl1);
            SavePath = path + "\\";
            productName = name;
            // An empty start gives Union2 and Difference a valid operand. It also makes the first
            // model cover the whole template.
            HOperatorSet.GenEmptyObj(out mask);
            tabControl1.SelectedIndex = 0;
            // Turns off image dragging on the template view, so a left-button drag produces brush
            // points for the mouse handlers.
            imageControl3.canMoveImage = false;
            // After the centre point is edited, this callback moves the model origin.
            imageControl_center.ROIchangeEnd = new LorvoniaImageControl.ImageControl.ROIchangeOver(roiChangeOver_center);
            // The arguments read as maximum, minimum and initial value. For example, start angle
            // runs from -180 to 180 and starts at 0.
            iF_lineLenght.Init(10000, 1, 100);
            inputFigure_ContrastLow.Init(255, 0, 20);
            inputFigure_contrasthigh.Init(255, 2, 200);
            inputFigure_minSize.Init(10000, 1, 100);
            inputFigure_startAngle.Init(180, -180, 0);
            inputFigure_AngleExtent.Init(360, 0, 360);
            // The angle step is in degrees (create_shape_model converts it), from 0 to 360/32
            // (2π/32 rad); the default is 0.05 rad.
            inputFigure_AngleStep.Init(360.0 / 32, 0, 0.05 * 180 / Math.PI);
            inputFigure_minContrast.Init(255, 0, 5);
            // Pyramid levels are limited to 1..5. Auto-setup in step 2 caps its result to match.
            inputFigure_NumLevels.Init(5, 1, 5);
            // These strings go unchanged to Halcon as the optimization argument. The metric
            // strings below are passed the same way.
            cB_optimization.Items.Add("auto");
            cB_optimization.Items.Add("none");
            cB_optimization.Items.Add("point_reduction_low");
            cB_optimization.Items.Add("point_reduction_medium");
            cB_optimization.Items.Add("point_reduction_high");
            cB_metric.Items.Add("use_polarity");
            cB_metric.Items.Add("ignore_global_polarity");
            cB_metric.Items.Add("ignore_local_polarity");
            // Both selections are set here because CreatModel and GetModelParameter call
            // SelectedItem.ToString(), which needs a selected item.
            cB_metric.SelectedIndex = 0;
            cB_optimization.SelectedIndex = 0;
            // The designer starts this checked, so clearing it fires CheckedChanged and hides the
            // advanced creation group.
            checkBox_modelAdvanPar.Checked = false;


            // Matching defaults: start -10 with extent 20 searches from -10 to +10 degrees, with
            // minimum score 0.7.
            inputFigure_findAngleStart.Init(180, -180, -10);
            inputFigure_findAngleExtent.Init(360, 0, 20);
            inputFigure_findGreediness.Init(1, 0, 0.1);
            inputFigure_findMaxOverlap.Init(1, 0, 0.2);
            inputFigure_findMinScore.Init(1, 0, 0.7);
            // Hides the advanced matching group in the same way as the creation group.
            cB_findModelAdvanPar.Checked = false;
        }

        /// <summary>
        /// 下步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconButton_next_Click(object sender, EventArgs e)
        {
            // Marks forward movement, so entering step 2 prompts for auto-setup and rebuilds the
            // model.
            IsPrevious = false;
            // Step 0 cannot be left without an image.
            if (tabControl1.SelectedIndex == 0 && imageControl1.SoureImage == null)
            {
                Auxiliary.PromptMessage("请采集图像或加载图像！");
                return;
            }
            // Clearing every later view before adding new ROIs means a second pass keeps exactly
            // one ROI in each. This matters because later code reads index 0.
            if (tabControl1.SelectedIndex == 0)
            {
                imageControl2.ClearAllObject();
                imageControl4.ClearAllObject();
                imageControl3.ClearAllObject();

                //匹配窗口
                HTuple width, height;
                HOperatorSet.GetImageSize(soureImage, out width, out height);
                // The template rectangle is centred on the image and gets width/4 and height/4 as
                // its size arguments. For a 1280×1024 image the centre is (640, 512) and the sizes
                // are 320 and 256.
                ROIRect roiRect = new ROIRect(new LorvoniaPoint(width / 2, height / 2), (float)ROIArithmetic.angleToRad(0), width / 4, height / 4, Color.LimeGreen);
                roiRect.drawHandleRectHalfWidth = 10;
                imageControl2.EditROIAdd(roiRect);

                // The search rectangle covers almost the whole image: width-10 by height-10 around
                // the same centre.
                findROI = new ROIRect(new LorvoniaPoint(width / 2, height / 2), (float)ROIArithmetic.angleToRad(0), width - 10, height - 10, Color.LimeGreen);
                findROI.drawHandleRectHalfWidth = 10;
                imageControl4.EditROIAdd(findROI);
                // From now on, any finished edit of the search rectangle reruns matching.
                imageControl4.ROIchangeEnd = ROIChangeOver;
            }
            // Changing the index triggers tabControl1_SelectedIndexChanged, which does the
            // per-step work.
            if (tabControl1.SelectedIndex < 5)
            {
                tabControl1.SelectedIndex += 1;
            }
        }

        /// <summary>
        /// 上步
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconButton_previous_Click(object sender, EventArgs e)
        {
            // Marks backward movement, so returning to step 2 keeps the current model, mask and
            // parameters.
            IsPrevious = true;
            // Going back from step 1 to step 0 needs confirmation, because the next forward pass
            // recreates both ROIs.
            if (tabControl1.SelectedIndex == 1)
            {
                if (Auxiliary.PromptMessage("返回上一步将清除当前模板数据，是否继续?") != DialogResult.OK)
                {
                    return;
                }
            }
            if (tabControl1.SelectedIndex > 0)
            {
                tabControl1.SelectedIndex -= 1;
            }
        }

        /// <summary>
        /// 切换
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Runs on every step change. Each case sets up its view and enables only the buttons
            // valid for that step.
            switch (tabControl1.SelectedIndex)
            {
                case 0:
                    iconButton_next.Enabled = true;
                    iconButton_finish.Enabled = false;
                    iconButton_previous.Enabled = false;
                    break;


                case 1:
                    // Step 1 shows the same bitmap as step 0, so the rectangle is placed on the
                    // source image.
                    imageControl2.SoureImage = imageControl1.SoureImage;
                    iconButton_next.Enabled = true;
                    iconButton_finish.Enabled = false;
                    iconButton_previous.Enabled = true;

                    break;
                case 2:

                    // The template is cut from soureImage using the first ROI in imageControl2,
                    // which was created by next on step 0.
                    ROIRect roir_model = imageControl2.EditROI[0] as ROIRect;
                    halconArithmetic.CropImage(soureImage, roir_model, out templateImage);
                    HTuple width, height;
                    // The template width and height later place the reference line at the template
                    // centre.
                    HOperatorSet.GetImageSize(templateImage, out width, out height);

                    imageControl3.SoureImage = Auxiliary.HObject2Bitmap(templateImage);
                    imageControl3.ImageZoomDisp();

                    // Only forward entry rebuilds. Coming back from step 3 leaves the model and
                    // mask as they are.
                    if (!IsPrevious)
                    {
                        if (Auxiliary.PromptMessage("是否自动设置参数?", true) == DialogResult.OK)
                        {
                            HTuple para;

                            GetModelParameter(modelParameters.contrast_high, out para);
                            inputFigure_contrasthigh.Value = para;

                            GetModelParameter(modelParameters.contrast_low, out para);
                            inputFigure_ContrastLow.Value = para;


                            GetModelParameter(modelParameters.min_size, out para);
                            inputFigure_minSize.Value = para;

                            GetModelParameter(modelParameters.angle_step, out para);
                            // Halcon returns the angle step in radians, and the field holds
                            // degrees.
                            inputFigure_AngleStep.Value = para.TupleDeg();

                            GetModelParameter(modelParameters.min_contrast, out para);
                            inputFigure_minContrast.Value = para;

                            GetModelParameter(modelParameters.num_levels, out para);
                            // Limits the level count to the field's maximum, so an automatic value
                            // of 6 becomes 5.
                            if (para > 5)
                            {
                                para = 5;
                            }
                            inputFigure_NumLevels.Value = para;
                        }

                        // The model is built with the auto values, or with the fields as they
                        // are when auto-setup is declined.
                        this.CreatModel(templateImage, mask);

                        // The line starts at the template centre and runs 100 pixels along X.
                        modelLineAngle = new ROILine(new PointF((float)(width.D / 2), (float)(height.D / 2)), new PointF((float)(width.D / 2) + 100, (float)(height.D / 2)), Color.Yellow);
                    }

                    iconButton_next.Enabled = true;
                    iconButton_finish.Enabled = false;
                    iconButton_previous.Enabled = true;

                    break;
                case 3:

                    // The centre view is rebuilt on every entry. The point ROI sits at
                    // modelCenterOfGravity from the latest CreatModel, in template coordinates.
                    imageControl_center.ClearAllObject();
                    imageControl_center.SoureImage = Auxiliary.HObject2Bitmap(templateImage);
                    imageControl_center.ImageZoomDisp();
                    // This point must stay at EditROI[0], because the line-length handler and
                    // roiChangeOver_center both read index 0.
                    imageControl_center.EditROIAdd(new ROIPoint(new LorvoniaPoint(modelCenterOfGravity), Color.Red, ROIPurposeEnum.关键点, 1, 20));
                    imageControl_center.RefreshPicture();

                    iconButton_next.Enabled = true;
                    iconButton_finish.Enabled = false;
                    iconButton_previous.Enabled = true;
                    break;
                case 4:
                    // Step 4 shows the source image and matches at once with the current
                    // parameters.
                    imageControl4.SoureImage = imageControl2.SoureImage;
                    findModel(soureImage);

                    // On the last step only finish is enabled.
                    iconButton_next.Enabled = false;
                    iconButton_finish.Enabled = true;
                    iconButton_previous.Enabled = true;

                    break;
            }
        }


        /// <summary>
        /// 鼠标移动
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imageControl3_MouseMove(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // While the left button is held, each move adds the cursor's image coordinate. The
                // whole stroke is then redrawn at the track-bar pen width.
                MousePoints.Add(imageControl3.GetCurrentImagePoint());
                Color color = isAddRegion ? Color.Red : Color.Black;
                imageControl3.DisPoints(MousePoints, color, PointConnectModeEnum.MeetUp, trackBar_penWidth.Value);
            }
        }

        /// <summary>
        /// 鼠标松开
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imageControl3_MouseUp(object sender, MouseEventArgs e)
        {
            // Converts the collected stroke into a mask bitmap using the same pen width. A null
            // bitmap leaves mask and model untouched.
            Bitmap mask_Bitmap = imageControl3.CreatMaskImage(MousePoints, trackBar_penWidth.Value);
            imageControl3.ClearAllObject();
            if (mask_Bitmap != null)
            {
                Auxiliary.Bitmap2HObjectBpp8(mask_Bitmap, out HObject be_mask);
                // Only pixels from 200 to 255 in the converted bitmap become the stroke region.
                HOperatorSet.Threshold(be_mask, out HObject region, 200, 255);
                // The old mask is kept so it can be disposed after Union2 or Difference has
                // written the new one into mask.
                HObject oldMask = mask;
                if (isAddRegion)
                {
                    HOperatorSet.Union2(mask, region, out mask);
                }
                else
                {
                    HOperatorSet.Difference(mask, region, out mask);
                }
                oldMask.Dispose();
                region.Dispose();
                be_mask.Dispose();
                // The overlay points are rebuilt from the whole mask, not just from the new
                // stroke.
                maskPoints.Clear();
                halconArithmetic.GetRegionPoints(mask, out maskPoints);
                // Every stroke rebuilds the model, so the contours shown always match the current
                // mask.
                this.CreatModel(templateImage, mask);
            }
        }

        /// <summary>
        /// 鼠标按下
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void imageControl3_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // A left press starts a new stroke, so strokes never join each other.
                MousePoints.Clear();
            }
        }

        /// <summary>
        /// 清除屏蔽区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconButton_clearAllRegion_Click(object sender, EventArgs e)
        {
            if (Auxiliary.PromptMessage("确定清除所有屏蔽区域?") == DialogResult.OK)
            {
                // The old mask is disposed and replaced by an empty region. The model is then
                // rebuilt over the full template.
                mask.Dispose();
                maskPoints.Clear();
                HOperatorSet.GenEmptyObj(out mask);
                imageControl3.ClearAllObject();
                this.CreatModel(templateImage, mask);
                imageControl3.RefreshPicture();
            }
        }

        /// <summary>
        /// 增加屏蔽区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconButton_add_Click(object sender, EventArgs e)
        {
            isAddRegion = true;
        }

        /// <summary>
        /// 擦除屏蔽区域
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconButton_sub_Click(object sender, EventArgs e)
        {
            isAddRegion = false;
        }

        /// <summary>
        /// 高级参数显示
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void checkBox_advanPar_CheckedChanged(object sender, EventArgs e)
        {
            groupBox_CreatModel.Visible = checkBox_modelAdvanPar.Checked;
        }

        /// <summary>
        /// The metric selection takes effect the next time CreatModel or GetModelParameter reads
        /// SelectedItem.
        /// </summary>
        private void cB_metric_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void cB_optimization_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 创建模板
        /// </summary>
        private void CreatModel(HObject image, HObject reduceRegion)
        {
            // Collects the current UI values. Contrasts, minimum size and pyramid levels are cast
            // to int, so 20.7 becomes 20. Angles stay as degree doubles.
            modelParameter modelPar = new modelParameter();
            modelPar.angleStart = new HTuple(inputFigure_startAngle.Value);
            modelPar.angleExtent = new HTuple(inputFigure_AngleExtent.Value);
            modelPar.angleStep = new HTuple(inputFigure_AngleStep.Value);
            modelPar.contrastMax = new HTuple((int)inputFigure_contrasthigh.Value);
            modelPar.contrastMin = new HTuple((int)inputFigure_ContrastLow.Value);
            modelPar.metric = new HTuple(this.cB_metric.SelectedItem.ToString());
            modelPar.optimization = new HTuple(this.cB_optimization.SelectedItem.ToString());
            modelPar.minContrast = new HTuple((int)inputFigure_minContrast.Value);
            modelPar.minSize = new HTuple((int)inputFigure_minSize.Value);
            modelPar.numLevels = new HTuple((int)inputFigure_NumLevels.Value);

            HTuple area, row, column, w, h;
            HObject regionPoint = new HObject();
            HOperatorSet.GetImageSize(templateImage, out w, out h);
            // The full-template rectangle minus the mask gives the area whose centre becomes the
            // model centre. For a 200-wide, 100-high template with no mask, it spans rows 0..100
            // and columns 0..200, so the centre is row 50, column 100.
            HOperatorSet.GenRectangle1(out HObject regiontemp, 0, 0, h, w);
            HOperatorSet.Difference(regiontemp, reduceRegion, out regiontemp);
            // The PointF below is (column, row), which is (X, Y).
            HOperatorSet.AreaCenter(regiontemp, out area, out row, out column);
            modelCenterOfGravity = new PointF((float)column.D, (float)row.D);
            // The image passed to create_shape_model, and shown in imageControl3, comes from
            // GetProcessRegionImage on the template and the mask.
            halconArithmetic.GetProcessRegionImage(templateImage, reduceRegion, out regionPoint, true);
            // The centre column and row are passed in with the model. hv_ModelID, ho_Model and
            // ho_ModelTrans are overwritten on each call.
            halconArithmetic.create_shape_model(regionPoint, column, row, out hv_ModelID, out ho_Model, out ho_ModelTrans, modelPar);

            imageControl3.SoureImage = Auxiliary.HObject2Bitmap(regionPoint);//获得按照参数区域
            imageControl3.ClearAllObject();
            modelPoints.Clear();
            // Each contour in ho_ModelTrans is drawn in green. Halcon object indices start at 1,
            // hence the loop from 1 to CountObj.
            if (ho_ModelTrans != null)
            {
                List<PointF> points;
                for (int i = 1; i <= ho_ModelTrans.CountObj(); i++)
                {
                    halconArithmetic.GetContourPoints(ho_ModelTrans.SelectObj(i), out points);
                    imageControl3.DisPoints(points, Color.Green, PointConnectModeEnum.MeetUp, 0.1F);
                }
                imageControl3.DisPoints(modelPoints, Color.Green, PointConnectModeEnum.NotMeetUp);
            }

            // The mask is drawn semi-transparent red (alpha 125) over the contours.
            imageControl3.DisPoints(maskPoints, Color.FromArgb(125, 255, 0, 0), PointConnectModeEnum.NotMeetUp);

            regionPoint.Dispose();
            regiontemp.Dispose();
        }

        /// <summary>
        /// 获取算子自动设置值
        /// </summary>
        /// <param name="parameterSelect"></param>
        private void GetModelParameter(modelParameters parameterSelect, out HTuple value)
        {
            HTuple GenParamNames, GenParamValues;
            // Each call runs DetermineShapeModelParams afresh on the whole template, using the
            // current start angle, extent, optimization and metric, with scale fixed at 1..1.
            // Fetching several values therefore repeats the analysis each time.
            HOperatorSet.DetermineShapeModelParams(templateImage, "auto", inputFigure_startAngle.Value, inputFigure_AngleExtent.Value, 1, 1, cB_optimization.SelectedItem.ToString(), cB_metric.SelectedItem.ToString(), "auto", "auto", "all", out GenParamNames, out GenParamValues);
            switch (parameterSelect)
            {
                // Values are picked by position in GenParamValues: index 0 for num_levels, up to
                // index 7 for min_contrast, as listed in the cases.
                case modelParameters.num_levels:
                    value = GenParamValues.TupleSelect(0);

                    break;
                case modelParameters.angle_step:
                    value = GenParamValues.TupleSelect(1);
                    break;
                case modelParameters.scale_step:
                    value = GenParamValues.TupleSelect(2);
                    break;
                case modelParameters.optimization:
                    value = GenParamValues.TupleSelect(3);
                    break;
                case modelParameters.contrast_low:
                    value = GenParamValues.TupleSelect(4);
                    break;
                case modelParameters.contrast_high:
                    value = GenParamValues.TupleSelect(5);
                    break;
                case modelParameters.min_size:
                    value = GenParamValues.TupleSelect(6);
                    break;
                case modelParameters.min_contrast:
                    value = GenParamValues.TupleSelect(7);
                    break;
                // Any other enum value yields null and shows a message.
                default:
                    value = null;
                    MessageBox.Show("没有找到对应类行");
                    break;
            }
        }

        /// <summary>
        /// 创建模板参数变化
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void inputFigure_creatmodel_UserControlValueChange(object sender, EventArgs e)
        {
            // Keeps minimum contrast no greater than the low contrast. For example, minContrast 30
            // with low 20 becomes 20.
            if (inputFigure_minContrast.Value > inputFigure_ContrastLow.Value)
            {
                inputFigure_minContrast.Value = inputFigure_ContrastLow.Value;
            }

            // If minimum contrast still exceeds the high contrast, it becomes high-1. For example,
            // minContrast 5 with high 3 becomes 2.
            if (inputFigure_minContrast.Value > inputFigure_contrasthigh.Value)
            {
                inputFigure_minContrast.Value = inputFigure_contrasthigh.Value - 1;
            }
            // Any change to a creation parameter rebuilds the model with the current mask.
            CreatModel(templateImage, mask);
        }

        /// <summary>
        /// 自动设置对比度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconButton_autoContrast_Click(object sender, EventArgs e)
        {
            HTuple para;
            GetModelParameter(modelParameters.contrast_high, out para);
            inputFigure_contrasthigh.Value = para;
            GetModelParameter(modelParameters.contrast_low, out para);
            inputFigure_ContrastLow.Value = para;
            // Calling the shared change handler applies the contrast check and rebuilds the model
            // with the new values.
            this.inputFigure_creatmodel_UserControlValueChange(null, null);
        }

        /// <summary>
        /// 自动设置边缘长度
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconButton_autoSize_Click(object sender, EventArgs e)
        {
            HTuple para;
            GetModelParameter(modelParameters.min_size, out para);
            inputFigure_minSize.Value = para;
            this.inputFigure_creatmodel_UserControlValueChange(null, null);
        }

        /// <summary>
        /// 自动设置角度步长
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconButton_autoAngleStep_Click(object sender, EventArgs e)
        {
            HTuple para;
            GetModelParameter(modelParameters.angle_step, out para);
            // Converts the radian result to degrees before it goes into the field.
            inputFigure_AngleStep.Value = para.TupleDeg();
            this.inputFigure_creatmodel_UserControlValueChange(null, null);
        }

        /// <summary>
        /// 窗体关闭
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 创建模板_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Releases the Halcon objects the form owns. Any exception during disposal is ignored
            // so closing still completes.
            try
            {
                // soureImage is null when the form was opened without an image
                soureImage?.Dispose();
                mask.Dispose();
                templateImage.Dispose();
                ho_ModelTrans.Dispose();
            }
            catch
            {
                return;
            }
        }

        /// <summary>
        /// 匹配参数改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void inputFigure_findmodel_UserControlValueChange(object sender, EventArgs e)
        {
            // Every change to a matching parameter reruns matching on the full source image.
            findModel(soureImage);
        }


        /// <summary>
        /// 完成
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconButton_finish_Click(object sender, EventArgs e)
        {
            try
            {
                // Writes the matching parameters, the template, the source image and the shape
                // model in that order. If any write throws, a failure message is shown and the
                // form stays open.
                findModelParameter findPar;
                GenerateFindModelParam(out findPar);
                Geometry.类.File<findModelParameter>.SaveFile(SavePath + productName + modelFindFileName, findPar);
                HOperatorSet.WriteImage(templateImage, "bmp", 0, (SavePath + productName + templateFileName));
                HOperatorSet.WriteImage(soureImage, "bmp", 0, (SavePath + productName + templateRegistrationImageFileName));
                HOperatorSet.WriteShapeModel(hv_ModelID, SavePath + productName + modelFileName);
                Auxiliary.PromptMessage("保存完成！");
                // Setting DialogResult closes a modally shown form and reports success to the
                // caller.
                this.DialogResult = DialogResult.OK;
            }
            catch
            {
                Auxiliary.PromptMessage("保存失败！", false);
                return;
            }
        }



        /// <summary>
        /// 自动设置金字塔级别
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void iconButton_aotuLevel_Click(object sender, EventArgs e)
        {
            HTuple para;
            this.GetModelParameter(modelParameters.num_levels, out para);
            // Like the other auto buttons, this goes through the shared handler so the contrast
            // check runs and the model is rebuilt.
            inputFigure_NumLevels.Value = para;
            this.inputFigure_creatmodel_UserControlValueChange(null, null);
        }

        /// <summary>
        /// 显示匹配高级设置
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cB_findModelAdvanPar_CheckedChanged(object sender, EventArgs e)
        {
            groupBox_findmodel.Visible = cB_findModelAdvanPar.Checked;
        }

        /// <summary>
        /// 窗体加载
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void 创建模板_Load(object sender, EventArgs e)
        {
            // Zooms on Load, when the control has its final size.
            imageControl1.ImageZoomDisp();
        }


        /// <summary>
        /// 匹配模板
        /// </summary>
        private void findModel(HObject image)
        {
            findModelParameter par = new findModelParameter();
            GenerateFindModelParam(out par);
            // The measured time covers clearing the overlay and the find_model call.
            DateTime t1 = Auxiliary.GetStartTime();
            // Removes earlier results but keeps the editable search rectangle at EditROI[0].
            imageControl4.ClearALLObjectExceptEditROI();
            halconArithmetic.find_model(soureImage, hv_ModelID, par, out Result_row, out Result_col, out Result_angle, out Result_score, imageControl4);
            // The match count is the number of scores returned.
            string Result_num = Result_score.TupleLength().ToString();
            textBox_findTime.Text = Auxiliary.ComputingTime(t1, null);
            textBox_findSum.Text = Result_num;
            imageControl4.RefreshPicture();
        }

        /// <summary>
        /// 生成查找模板参数
        /// </summary>
        /// <param name="par"></param>
        private void GenerateFindModelParam(out findModelParameter par)
        {
            // The struct is filled field by field. Minimum contrast comes from the creation field,
            // so matching uses the same value the model was built with.
            par.angleStart = new HTuple(inputFigure_findAngleStart.Value);
            par.angleExtent = new HTuple(inputFigure_findAngleExtent.Value);
            par.minScore = new HTuple(inputFigure_findMinScore.Value);
            par.maxOverlap = new HTuple(inputFigure_findMaxOverlap.Value);
            par.greediness = new HTuple(inputFigure_findGreediness.Value);
            par.minContrast = new HTuple(inputFigure_minContrast.Value);
            // The search area is whatever rectangle sits first in imageControl4, including any
            // user edits.
            par.FindROI = imageControl4.EditROI[0] as ROIRect;
            par.modelCenterOfGravity = this.modelCenterOfGravity;
            par.angleOffest = 0;
        }

        /// <summary>
        /// Attached to imageControl4 on step 0, so resizing or moving the search rectangle reruns
        /// matching.
        /// </summary>
        private void ROIChangeOver()
        {
            inputFigure_findmodel_UserControlValueChange(null, null);
        }

        /// <summary>
        /// Sets the cross length drawn for the centre point on step 3 and redraws it.
        /// </summary>
        private void iF_lineLenght_UserControlValueChange(object sender, EventArgs e)
        {
            (imageControl_center.EditROI[0] as ROIPoint).lenght = (int)iF_lineLenght.Value;
            imageControl_center.RefreshPicture();
        }

        /// <summary>
        /// Moves the model origin by the offset of the point from the model centre, in row and
        /// column order. For example, centre (X 100, Y 50) and point (130, 40) give row -10 and
        /// column 30.
        /// </summary>
        private void roiChangeOver_center()
        {
            HOperatorSet.SetShapeModelOrigin(hv_ModelID, imageControl_center.EditROI[0].points[0].Y - modelCenterOfGravity.Y, imageControl_center.EditROI[0].points[0].X - modelCenterOfGravity.X);
        }
    }
}
