/*
 * A form for setting up and testing HALCON shape-model matching. Everything is stored as files in
 * one folder, each named with the path and name prefix: a registration image, a template image,
 * the shape model and the saved search parameters. LoadParms and initParms read these files. The
 * input boxes and the edit ROI are turned into a findModelParameter by GenerateFindModelParam,
 * which RUN then uses to run the search and return X, Y and angle for each match. Live view starts
 * a background task that calls runTest repeatedly until Stop clears isGrabRun. RUN and LoadParms
 * share a lock so a search never sees a half-loaded model.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Forms;
using LorvoniaImageControl;
using HalconDotNet;
using MatchModelInterface.MatchInterface;
using GeometryMatch.界面;
using ImageControl;
using ImageControl.ROI;
using Geometry.类;

namespace Geometry
{
    public partial class GeometryMatch : Form, IModuleInformation, IAlgorithmInterface, ISetModelCenter, ILoadTempImage, ISetParameter, IStartGrab, ISaveRegisterImage
    {
        #region 参数

        /// <summary>
        /// Folder and file-name prefix; every file this form reads or writes is named path + "\\" +
        /// name + a fixed suffix.
        /// </summary>
        private string path;
        private string name;
        /// <summary>
        /// Shape-model handle read by LoadParms; stays null until a load succeeds, which
        /// SetModelCenter checks.
        /// </summary>
        private HTuple model;

        private Grab grab;//相机类
        private findModelParameter findModel = new findModelParameter();
        private HObject soureImage = new HObject();
        private HObject templateImage = new HObject();

        /// <summary>
        /// True only when LoadParms read the parameter file, the model and the template image;
        /// until then, editing a value does not re-run the search.
        /// </summary>
        private bool loadParmSuccess = false;
        private List<LorvoniaPoint> resulePoint = new List<LorvoniaPoint>();

        /// <summary>
        /// Background loop created by Grab() and started by Run(); Stop waits for it to leave the
        /// Running state.
        /// </summary>
        private Task grabTask;
        private bool isGrabRun;

        private bool isSetParameter = false;
        /// <summary>
        /// Static, so all instances of this form share this one lock around RUN and LoadParms.
        /// </summary>
        private static readonly object lockRereshParm = new object();

        #endregion

        public GeometryMatch()
        {
        }
        /// <summary>
        /// Saved parameters are loaded only when both the registration and template bitmaps exist.
        /// The Init defaults below are then overwritten by initParms.
        /// </summary>
        public GeometryMatch(string path, string name, Grab grab)
        {
            InitializeComponent();
            // 拖动搜索 ROI 后重新匹配
            imageControl1.ROIchangeEnd = () => inputFigure_UserControlValueChange(null, null);
            this.path = path;
            this.name = name;
            this.grab = grab;
            // Without a camera, the camera-test button and the live-image box are hidden, because
            // runTest would call Invoke on a null grab.
            if (grab == null)
            {
                btn_GrabImageTest.Visible = false;
                cB_realTimeImage.Visible = false;
            }
            if (File.Exists(path + "\\" + name + "GeometryTemplateRegistrationImage.bmp") && File.Exists(path + "\\" + name + "GeometryTemplate.bmp"))
            {
                loadParmSuccess = LoadParms(path, name);
            }

            //初始化控件
            inputFigure_findAngleStart.Init(180, -180, 0);
            inputFigure_findAngleExtent.Init(360, 0, 360);
            inputFigure_findGreediness.Init(1, 0, 0.7);
            inputFigure_findMaxOverlap.Init(1, 0, 0.2);
            inputFigure_findMinScore.Init(1, 0, 0.5);
            inputFigure_minContrast.Init(255, 1, 10);

            if (loadParmSuccess)
            {
                initParms();
            }
            // The designer starts this box checked, so setting it false here fires CheckedChanged
            // and hides the advanced group box when the form opens.
            cB_findModelAdvanPar.Checked = false;
        }

        //编辑模板
        private void btn_creatTemplate_Click(object sender, EventArgs e)
        {
            // A local image that hides the field, so the dialog gets a clone and the Dispose at
            // the end never touches the displayed image.
            HObject soureImage = new HObject();
            Stop();
            cB_realTimeImage.Checked = false;
            if (this.soureImage != null)
            {
                if (this.soureImage.IsInitialized())
                {
                    soureImage = this.soureImage.Clone();
                }
            }
            // In parameter-setting mode, the dialog gets the registration image from disk instead
            // of the image on screen, and nothing opens if that file is missing or unreadable.
            if (isSetParameter)
            {
                if (File.Exists(path + "\\" + name + "GeometryTemplateRegistrationImage.bmp") && File.Exists(path + "\\" + name + "GeometryTemplate.bmp"))
                {
                    try
                    {
                        HOperatorSet.ReadImage(out soureImage, path + "\\" + name + "GeometryTemplateRegistrationImage.bmp");
                    }
                    catch
                    {
                        Auxiliary.PromptMessage("未找到注册图像,无法编辑模板", false);
                        return;
                    }
                }
                else
                {
                    Auxiliary.PromptMessage("未找到注册图像,无法编辑模板", false);
                    return;
                }
            }

            // On OK, initParms reloads every file from disk, so the form shows the template that
            // was just created.
            if (Auxiliary.ShowWindow(this, new 创建模板(path, name, soureImage)) == DialogResult.OK)
            {
                initParms();
            }
            try
            {
                soureImage.Dispose();
            }
            catch { }
        }

        /// <summary>
        /// 匹配方法
        /// </summary>
        /// <param name="image">输入图像</param>
        /// <param name="control">控件</param>
        /// <param name="resultPoints">结果（中心坐标与角度）</param>
        /// <returns></returns>
        public bool RUN(HObject image, LorvoniaImageControl.ImageControl control, out List<LorvoniaPoint> resultPoints, bool ROIToCenter = false)
        {
            // Holding the lock keeps LoadParms from replacing model or findModel halfway through a
            // search.
            lock (lockRereshParm)
            {
                // Starts empty, so every failure path returns false with an empty list, never
                // null.
                resultPoints = new List<LorvoniaPoint>();
                try
                {
                    HTuple r, c, angle, score;//匹配结果中心行列坐标，角度，匹配得分
                    double angleOffset = findModel.angleOffest;
                    // Folds the stored offset into (-180, 180]; for example, 350 becomes -10.
                    angleOffset = angleOffset > 180 ? angleOffset - 360 : angleOffset;
                    // This moves the first point of the search ROI to the image centre, for
                    // example (640, 512) for a 1280x1024 image. The change is written into
                    // findModel, so it remains for later calls.
                    if (ROIToCenter)
                    {
                        //将ROI中心设为图像中心
                        HTuple imageWidth, imageHeight;
                        HOperatorSet.GetImageSize(image, out imageWidth, out imageHeight);
                        System.Drawing.PointF center = new System.Drawing.PointF((float)(imageWidth.D / 2), (float)(imageHeight.D / 2));
                        findModel.FindROI.points[0].SetXY(center);
                    }
                    halconArithmetic.find_model(image, model, findModel, out r, out c, out angle, out score, control);

                    //获取匹配到的图形坐标和角度
                    if (r.Length > 0)
                    {

                        for (int i = 0; i < r.Length; i++)
                        {
                            // HALCON returns the angle in radians; 5.5 rad gives about 315.1
                            // degrees, which the next line folds to -44.9.
                            float angleTemp = (float)(angle[i].F * 180 / Math.PI);
                            angleTemp = angleTemp > 180 ? angleTemp - 360 : angleTemp;
                            // 减去偏移角度后同样折回 (-180, 180]
                            angleTemp -= (float)angleOffset;
                            // Example: 170 minus an offset of -30 gives 200, which is folded to
                            // -160.
                            angleTemp = angleTemp > 180 ? angleTemp - 360 : (angleTemp <= -180 ? angleTemp + 360 : angleTemp);
                            // Column goes in X and row in Y, so X/Y are image x/y; Z holds the
                            // angle in degrees.
                            resultPoints.Add(new LorvoniaPoint(c[i].F, r[i].F, angleTemp));
                        }
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine(e.Message);
                    return false;
                }
            }

        }

        //加载参数
        public bool LoadParms(string path, string name)
        {
            lock (lockRereshParm)
            {
                bool retVal = true;
                this.path = path;
                this.name = name;
                // The &= keeps a failed parameter read as false, even when the model and template
                // load without error.
                retVal &= File<findModelParameter>.ReadFile(path + "\\" + name + "GeometryModelFindPar", ref findModel);
                try
                {
                    HOperatorSet.ReadShapeModel(path + "\\" + name + "GeometryModel", out model);
                    // The old template is freed before the handle is replaced by the new read.
                    templateImage.Dispose();
                    HOperatorSet.ReadImage(out templateImage, path + "\\" + name + "GeometryTemplate.bmp");
                }
                catch
                {
                    retVal = false;
                }
                return retVal;
            }

        }

        //保存
        private void btn_save_Click(object sender, EventArgs e)
        {
            try
            {
                // Reads the current inputs and ROI back into findModel, so the saved file matches
                // what is on screen.
                GenerateFindModelParam(out findModel);
                File<findModelParameter>.SaveFile(path + "\\" + name + "GeometryModelFindPar", findModel);
                Auxiliary.PromptMessage("保存成功！", false);
            }
            catch
            {
                Auxiliary.PromptMessage("保存失败！", false);
            }
        }

        //开启高级参数
        private void cB_findModelAdvanPar_CheckedChanged(object sender, EventArgs e)
        {
            groupBox_findmodel.Visible = cB_findModelAdvanPar.Checked;
        }

        //初始化参数
        private void initParms()
        {
            //加载注册图像
            soureImage.Dispose();
            HOperatorSet.ReadImage(out soureImage, path + "\\" + name + "GeometryTemplateRegistrationImage.bmp");
            // HOperatorSet.ReadImage throws if the file cannot be read, so a missing file ends
            // initParms before any parameters are loaded.
            if (soureImage == null)
            {
                soureImage = new HObject();
            }
            else
            {
                imageControl1.SoureImage = Auxiliary.HObject2Bitmap(soureImage);
                imageControl1.ImageZoomDisp();
            }

            //加载模板图像
            templateImage.Dispose();
            HOperatorSet.ReadImage(out templateImage, path + "\\" + name + "GeometryTemplate.bmp");
            if (templateImage == null)
            {
                templateImage = new HObject();
            }
            else
            {
                imageControl2.SoureImage = Auxiliary.HObject2Bitmap(templateImage);
                imageControl2.ImageZoomDisp();
            }

            //加载参数
            loadParmSuccess = LoadParms(path, name);

            inputFigure_findAngleStart.Value = findModel.angleStart;
            inputFigure_findAngleExtent.Value = findModel.angleExtent;
            inputFigure_findGreediness.Value = findModel.greediness;
            inputFigure_findMaxOverlap.Value = findModel.maxOverlap;
            inputFigure_findMinScore.Value = findModel.minScore;
            inputFigure_minContrast.Value = findModel.minContrast;

            imageControl1.ClearAllObject();
            ROIRect roi = findModel.FindROI;
            // Puts the saved search ROI in place as the editable ROI; GenerateFindModelParam reads
            // it as EditROI[0].
            imageControl1.EditROIAdd(roi);

            //显示匹配结果
            DateTime timeStart = Auxiliary.GetStartTime();
            // A test search on the registration image, drawn into the main view, with its time
            // shown.
            RUN(soureImage, imageControl1, out resulePoint);
            tB_time.Text = Auxiliary.ComputingTime(timeStart);

            //模板图像
            imageControl2.ClearAllObject();
            resulePoint.Clear();
            try
            {
                HTuple resultRow, resultColumn, resultAngle, resultScore;
                // Searching the template image with itself draws the found contour over the small
                // template view; the results are not used. Errors are swallowed, so a failed
                // overlay leaves the panel blank.
                halconArithmetic.find_model(templateImage, model, findModel, out resultRow, out resultColumn, out resultAngle, out resultScore, imageControl2);
                imageControl2.RefreshPicture();
            }
            catch
            {
            }
        }

        private void GeometryMatch_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        private void inputFigure_UserControlValueChange(object sender, EventArgs e)
        {
            // Runs on every value edit and at the end of every ROI drag (sender null), so
            // findModel always follows the controls.
            GenerateFindModelParam(out findModel);
            // When live view is on, the grab loop re-runs the search on each new frame, so it is
            // not re-run here.
            if (loadParmSuccess && !cB_realTimeImage.Checked)
            {
                imageControl1.ClearALLObjectExceptEditROI();
                ///显示匹配结果
                DateTime time = Auxiliary.GetStartTime();
                RUN(soureImage, imageControl1, out resulePoint);
                tB_time.Text = Auxiliary.ComputingTime(time);
                imageControl1.RefreshPicture();
            }
        }

        #region 通用方法

        //生成findModel参数
        private void GenerateFindModelParam(out findModelParameter par)
        {
            // par is an out parameter set field by field, so every field of findModelParameter is
            // assigned here; a new field must be added here as well.
            par.angleStart = inputFigure_findAngleStart.Value;
            par.angleExtent = inputFigure_findAngleExtent.Value;
            par.minScore = inputFigure_findMinScore.Value;
            par.maxOverlap = inputFigure_findMaxOverlap.Value;
            par.greediness = inputFigure_findGreediness.Value;
            par.minContrast = inputFigure_minContrast.Value;
            // Expects at least one edit ROI, the one added in initParms, and takes the first one
            // as the search rectangle.
            par.FindROI = (ROIRect)imageControl1.EditROI[0];
            // Callers pass out findModel, so par and findModel are the same storage here. These
            // two lines keep the centre and offset that came from the file or from SetModelCenter.
            par.modelCenterOfGravity = findModel.modelCenterOfGravity;
            par.angleOffest = findModel.angleOffest;
        }

        //加载源图像
        private void btn_loadImage_Click(object sender, EventArgs e)
        {
            try
            {
                using (OpenFileDialog open = new OpenFileDialog
                {
                    Filter = "BMP Files(*.bmp)|*.bmp|All Files(*.*)|*.*"//读入图片文件类型
                })
                {
                    if (open.ShowDialog() == DialogResult.OK)
                    {
                        // 先停止实时图像，采集任务不再使用 soureImage
                        Stop();
                        cB_realTimeImage.Checked = false;
                        soureImage.Dispose();
                        imageControl1.ClearALLObjectExceptEditROI();
                        HOperatorSet.ReadImage(out soureImage, open.FileName);
                        // Any failure here, including a file HALCON cannot read, ends in the catch
                        // and shows the error prompt.
                        imageControl1.SoureImage = Auxiliary.HObject2Bitmap(soureImage);//加载图像
                        DateTime timeStart = Auxiliary.GetStartTime();//获取开始时间
                        RUN(soureImage, imageControl1, out resulePoint);
                        imageControl1.RefreshPicture();
                        tB_time.Text = Auxiliary.ComputingTime(timeStart);//显示耗时
                    }

                }
            }
            catch
            {
                Auxiliary.PromptMessage("加载图片异常 ", false);
            }
        }

        //开启实时图像
        private void cB_realTimeImage_CheckedChanged(object sender, EventArgs e)
        {
            if (cB_realTimeImage.Checked)
            {
                // Checking the box starts the background loop; unchecking it blocks in Stop until
                // the current pass ends.
                this.Run();
            }
            else
            {
                Stop();
            }
        }

        public string GetName()
        {
            return "轮廓匹配";
        }

        public string GetInformation()
        {
            return "利用物体轮廓进行匹配";
        }

        //相机测试
        private void grabImageTest_Click(object sender, EventArgs e)
        {
            Stop();
            cB_realTimeImage.Checked = false;
            runTest();
        }
        /// <summary>
        /// Grabs one frame, replaces soureImage with it, and searches it when a template is loaded.
        /// It runs on the UI thread from the test button, and in a loop on a pool thread when live
        /// view is on.
        /// </summary>
        private void runTest()
        {
            soureImage.Dispose();
            // The previous frame is freed first; each pass owns exactly one grabbed image.
            soureImage = grab.Invoke();
            imageControl1.ClearALLObjectExceptEditROI();
            imageControl1.SoureImage = Auxiliary.HObject2Bitmap(soureImage);
            DateTime timeStart = Auxiliary.GetStartTime();//获取开始时间
            // With no template loaded, the frame is shown without a search and the time still
            // covers the grab display.
            if (templateImage.IsInitialized())
            {
                RUN(soureImage, imageControl1, out resulePoint, false);
                //显示中心+角度
                if (resulePoint.Count > 0)
                {
                    foreach (var item in resulePoint)
                    {
                        string str = "X:" + item.X.ToString("#0.00") + "Y:" + item.Y.ToString("#0.00") + "A:" + item.Z.ToString("#0.00");
                        // Each match is labelled at its own centre with X, Y and the angle in
                        // degrees, to two decimals.
                        imageControl1.DisText(str, new System.Drawing.Point((int)item.X, (int)item.Y), 20, Color.Green, Color.Black);
                    }
                }
            }
            Auxiliary.ControlTextChange(tB_time, Auxiliary.ComputingTime(timeStart));//显示耗时

            imageControl1.RefreshPicture();
        }
        /// <summary>
        /// Returns a task that has not started yet, so Run can store it before starting it. The
        /// loop reads isGrabRun before each frame, so clearing the flag stops it after the current
        /// frame.
        /// </summary>
        Task<int> Grab()
        {
            return new Task<int>(() =>
            {
                while (isGrabRun)
                {
                    this.runTest();
                }
                return 0;
            });
        }

        /// <summary>
        /// Stop runs first so the loop is no longer using soureImage when it is disposed.
        /// </summary>
        private void GeometryMatch_FormClosing(object sender, FormClosingEventArgs e)
        {
            Stop();
            try
            {
                soureImage.Dispose();
                templateImage.Dispose();
            }
            catch { }
        }

        public void SetModelCenter()
        {
            // Needs both a loaded model and a template image, because the centre dialog draws the
            // model over the template.
            if (model == null || !templateImage.IsInitialized())
            {
                Auxiliary.PromptMessage("加载模板异常,无法设置模板中心", false);
                return;
            }
            bool result = Auxiliary.ShowDialogWindow(this, new 设置模板中心(templateImage, model, findModel.modelCenterOfGravity, findModel.angleOffest)) == DialogResult.OK;
            if (result)
            {
                try
                {
                    // The offset is read from a static field of the dialog class, and findModel is
                    // saved next to the shape model. RUN subtracts this offset from every match
                    // angle.
                    findModel.angleOffest = 设置模板中心.angleOffset;
                    string shapeModelPath = path + "\\" + name + "GeometryModel";
                    File<findModelParameter>.SaveFile(path + "\\" + name + "GeometryModelFindPar", findModel);
                    HOperatorSet.WriteShapeModel(model, shapeModelPath);
                    Auxiliary.PromptMessage("保存成功", false);
                }
                catch
                {
                    Auxiliary.PromptMessage("保存失败", false);
                }
            }
        }

        /// <summary>
        /// Reports success only when both bitmaps exist, so it gives the same answer as the
        /// constructor's load check; on failure, image is an empty HObject.
        /// </summary>
        public bool loadTemplateImage(out HObject image)
        {
            try
            {
                if (File.Exists(path + "\\" + name + "GeometryTemplateRegistrationImage.bmp") && File.Exists(path + "\\" + name + "GeometryTemplate.bmp"))
                {
                    HOperatorSet.ReadImage(out image, path + "\\" + name + "GeometryTemplate.bmp");
                    return true;
                }
                else
                {
                    image = new HObject();
                    return false;
                }
            }
            catch
            {
                image = new HObject();
                return false;
            }
        }

        /// <summary>
        /// Does the same save as the Save button without prompting, and reports failure as false.
        /// </summary>
        public bool Save()
        {
            try
            {
                GenerateFindModelParam(out findModel);
                File<findModelParameter>.SaveFile(path + "\\" + name + "GeometryModelFindPar", findModel);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Puts the form in parameter-setting mode: template editing then reads the registration
        /// image from disk, and the create-template button is hidden.
        /// </summary>
        public void SetSetParameter()
        {
            isSetParameter = true;
            btn_creatTemplate.Visible = false;
        }

        /// <summary>
        /// Works only through the checkbox, whose CheckedChanged handler starts or stops the loop;
        /// with no camera, it can only switch live view off.
        /// </summary>
        public void StartGrab(bool isGrab)
        {
            if (isGrab && grab != null)
            {
                cB_realTimeImage.Checked = true;
            }
            else
            {
                cB_realTimeImage.Checked = false;
            }
        }

        public void Run()
        {
            this.isGrabRun = true;
            this.grabTask = Grab();
            this.grabTask.Start();
        }
        /// <summary>
        /// The UI thread waits here while Application.DoEvents keeps handling window messages,
        /// until the running pass of the loop returns.
        /// </summary>
        public void Stop()
        {
            this.isGrabRun = false;
            if (this.grabTask != null)
            {
                while (this.grabTask.Status == TaskStatus.Running)
                {
                    Application.DoEvents();
                }
            }
        }

        public void SaveRegisterImage(HObject image)
        {
            // Written in bmp format as ...GeometryTemplateRegistrationImage, which gives the .bmp
            // file the constructor and initParms read.
            HOperatorSet.WriteImage(image, "bmp", 0, path + "\\" + name + "GeometryTemplateRegistrationImage");
        }

        #endregion
    }
}
