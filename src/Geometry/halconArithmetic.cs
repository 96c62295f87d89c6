/*
 * Collects static HALCON helpers for a vision program. They convert regions and XLD contours to
 * PointF lists, turn a rectangle ROI into a region, threshold, find centres and enclosing circles,
 * and fit circles with a metrology model. They also calibrate a line-scan camera, create and
 * search shape models, and map image points to mechanical coordinates. Many methods report failure
 * through null, -1 or sentinel outputs instead of throwing. The calibration helpers share one
 * calib data handle: CalibDataInit first, FindCalibObject once per view, then CalibCamera.
 * ComputeTransformationMatrix yields the matrix that ImagePointToMechanical applies.
 */
using HalconDotNet;
using Geometry.类;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using ImageControl.ROI;
using ImageControl;
using LorvoniaImageControl;

namespace Geometry
{
    /// <summary>
    /// 机器视觉算法类
    /// </summary>
    public class halconArithmetic
    {
        /// <summary>
        /// 获取区域点集合
        /// </summary>
        /// <param name="region">要获取的区域（单目标）</param>
        /// <param name="obj">返回点集合</param>
        public static void GetRegionPoints(HObject region, out List<PointF> obj)
        {
            // A null region gives obj = null, not an empty list, so callers must check for null
            // before iterating.
            if (region != null)
            {
                HTuple r1, c1;
                // GetRegionPoints lists every pixel of the region as parallel row and column
                // tuples, so a filled 10×10 square yields 100 points.
                HOperatorSet.GetRegionPoints(region, out r1, out c1);
                // Columns become PointF.X and rows become PointF.Y, so the HALCON (row, column)
                // order is swapped into screen (x, y) order.
                List<float> cols = c1.ToFArr().ToList();
                List<float> rows = r1.ToFArr().ToList();
                obj = new List<PointF>();
                obj.Clear();
                // Relies on the row and column tuples having equal length, which GetRegionPoints
                // returns in pairs.
                for (int i = 0; i < cols.Count; i++)
                {
                    obj.Add(new PointF(cols[i], rows[i]));
                }
            }
            else
            {
                obj = null;
            }
        }
        /// <summary>
        /// 获取缺陷轮廓点集合
        /// </summary>
        /// <param name="contour">缺陷轮廓</param>
        /// <param name="obj">返回点集合</param>
        public static void GetContourPoints(HObject contour, out List<PointF> obj)
        {
            // Same null rule as GetRegionPoints. The find_model overload below passes one contour
            // at a time through SelectObj.
            if (contour != null)
            {
                obj = new List<PointF>();
                obj.Clear();
                HTuple r1, c1;
                // GetContourXld returns the subpixel contour points, so the resulting floats keep
                // fractional coordinates.
                HOperatorSet.GetContourXld(contour, out r1, out c1);
                List<float> cols = c1.ToFArr().ToList();
                List<float> rows = r1.ToFArr().ToList();
                for (int i = 0; i < cols.Count; i++)
                {
                    obj.Add(new PointF(cols[i], rows[i]));
                }
            }
            else
            {
                obj = null;
            }
        }


        /// <summary>
        /// Only RECT ROIs produce a region. Every other ROI type leaves region null, and callers
        /// such as find_model check for that before disposing.
        /// </summary>
        public static void generateROIRegion(ROIBase ROI, out HObject region)
        {
            switch (ROI.ROIType)
            {
                case global::ImageControl.ROITypeEnum.RECT:
                    ROIRectToHalconRect(ROI as ROIRect, out region);
                    break;
                default:
                    region = null;
                    break;
            }
        }

        /// <summary>
        /// ROI矩形转halcon矩形
        /// </summary>
        /// <param name="ROI">ROI</param>
        /// <param name="region">halcon矩形</param>
        public static void ROIRectToHalconRect(ROIRect ROI, out HObject region)
        {
            // The HALCON rectangle2 is centred on points[0] with (row, column) = (Y, X), and takes
            // half-lengths. Example: width 100 and height 40 give half-lengths 50 and 20. ROI.angle
            // is in radians, as 创建模板 builds it (ROIArithmetic.angleToRad) and CropImage takes it.
            HOperatorSet.GenRectangle2(out region, ROI.points[0].Y, ROI.points[0].X, ROI.angle, ROI.width / 2, ROI.height / 2);
        }


        /// <summary>
        /// 对图片进行二十化 minGray和maxGray范围内的为255,其他为0
        /// </summary>
        /// <param name="image">图片</param>
        /// <param name="minGray">最小灰度值</param>
        /// <param name="maxGray">最大灰度值</param>
        /// <param name="region">二值化的区域</param>
        public static void binaryzation(HObject image, HObject mask, out HObject region, int minGray, int maxGray)
        {
            // Without a mask the method returns a null region; there is no whole-image path.
            if (mask != null)
            {
                try
                {
                    // Restricting the domain to the mask means the smoothing and threshold only
                    // see pixels inside the mask.
                    HOperatorSet.ReduceDomain(image, mask, out HObject ImageReduced);
                    // A 9×9 mean filter smooths the gray values before thresholding, so single
                    // noisy pixels are less likely to form specks in the result.
                    HOperatorSet.MeanImage(ImageReduced, out ImageReduced, 9, 9);
                    // Keeps pixels whose smoothed gray value lies in [minGray, maxGray],
                    // inclusive. The output is a single region, which may be empty.
                    HOperatorSet.Threshold(ImageReduced, out region, minGray, maxGray);
                    HTuple area, row, column;
                    HOperatorSet.AreaCenter(region, out area, out row, out column);
                    if (area.D < 0)
                    {
                        region = null;
                    }
                }
                catch
                {
                    // Any HALCON error, for instance from gray bounds the image type cannot use,
                    // ends in a null region.
                    region = null;
                }
            }
            else
            {
                region = null;
            }
        }

        /// <summary>
        /// 求区域的中心点
        /// </summary>
        /// <param name="region">多边形区域</param>
        /// <param name="x">中心x</param>
        /// <param name="y">中心y</param>
        public static void GetRegionCenter(HObject region, out double x, out double y)
        {
            if (region != null)
            {
                HTuple Area, Row, Column;
                // AreaCenter gives the centroid as (row, column), so Column becomes x and Row
                // becomes y.
                HOperatorSet.AreaCenter(region, out Area, out Row, out Column);
                x = Column.D;
                y = Row.D;
            }
            else
            {
                // A null region reports (0, 0).
                x = 0;
                y = 0;
            }
        }

        /// <summary>
        /// 求区域的最小外接圆
        /// </summary>
        /// <param name="region"></param>
        /// <param name="x">最小外接圆圆心</param>
        /// <param name="y">最小外接圆圆心</param>
        /// <param name="radiu">最小外接圆半径</param>
        public static void GetRegionCircle(HObject region, out double x, out double y, out double radiu)
        {
            // There are three outcomes. A null region gives centre (-10000000, -10000000) with
            // radius 0. A HALCON error gives (0, 0, 0). Otherwise the result is the smallest
            // enclosing circle.
            try
            {
                if (region != null)
                {
                    HTuple radius, row, col;
                    // SmallestCircle outputs row, column and radius in that order, so col feeds x
                    // and row feeds y.
                    HOperatorSet.SmallestCircle(region, out row, out col, out radius);
                    x = col.D;
                    y = row.D;
                    radiu = radius.D;
                }

                else
                {
                    x = -10000000;
                    y = -10000000;
                    radiu = 0;
                }
            }
            catch
            {
                x = 0;
                y = 0;
                radiu = 0;
            }
        }
        /// <summary>
        /// 获取最大轮廓并拟合圆形
        /// </summary>
        /// <param name="region">轮廓区域</param>
        /// <param name="resultRegion">圆形结果区域</param>
        public static void SelectCircleRegion(HObject region, out HObject resultRegion)
        {
            // Every intermediate starts as an empty object so the Dispose calls at the end are
            // valid even if a step in the try block throws.
            HOperatorSet.GenEmptyObj(out HObject ConnectedRegions);
            HOperatorSet.GenEmptyObj(out HObject RegionFillUp);
            HOperatorSet.GenEmptyObj(out HObject RegionOpening);
            HOperatorSet.GenEmptyObj(out HObject SelectedRegions);
            // If any step fails, the catch swallows the error and resultRegion remains this empty
            // object.
            HOperatorSet.GenEmptyObj(out resultRegion);


            HTuple areas = null, Row = null, Column = null;
            try
            {

                // Splits the input into connected components so each blob is filled, opened and
                // measured on its own.
                HOperatorSet.Connection(region, out ConnectedRegions);
                RegionFillUp.Dispose();
                // Fills holes inside each component so the area and enclosing circle describe the
                // solid outline.
                HOperatorSet.FillUp(ConnectedRegions, out RegionFillUp);
                RegionOpening.Dispose();
                // An opening with a radius-20 circle removes any part of a blob that a circle of
                // radius 20 cannot fit inside, such as thin spurs and small specks.
                HOperatorSet.OpeningCircle(RegionFillUp, out RegionOpening, 20);
                // areas holds one area per opened component, and its maximum is the lower bound of
                // the selection that follows.
                HOperatorSet.AreaCenter(RegionOpening, out areas, out Row, out Column);
                SelectedRegions.Dispose();
                // Keeps only the region(s) whose area equals the largest area found. Ties keep all
                // of them.
                HOperatorSet.SelectShape(RegionOpening, out SelectedRegions, "area", "and", areas.TupleMax(), 99999999);
                // outer_circle replaces each selected region with its smallest enclosing circle.
                HOperatorSet.ShapeTrans(SelectedRegions, out resultRegion, "outer_circle");
            }
            catch
            {

            }
            ConnectedRegions.Dispose();
            RegionFillUp.Dispose();
            RegionOpening.Dispose();
            SelectedRegions.Dispose();

        }
        /// <summary>
        /// 圆弧测量
        /// </summary>
        /// <param name="image">需要测量图片</param>
        /// <param name="mearsurePar">圆弧测量参数</param>
        /// <param name="resultX">测量X坐标</param>
        /// <param name="resultY">测量Y坐标</param>
        /// <param name="resultRadius">测量半径D</param>
        /// <param name="resualtContour">定位轮廓</param>
        /// <param name="edgePointContour">边缘点轮廓</param>
        /// <param name="MeasuresRectContour">卡尺轮廓</param>
        public static void MeasurCircle(HObject image, measureParStruct mearsurePar, out double resultX, out double resultY, out double resultRadius, out HObject resualtContour, out HObject edgePointContour, out HObject MeasuresRectContour)
        {
            // Outputs start as empty objects; the HALCON calls further down assign them again.
            HOperatorSet.GenEmptyObj(out edgePointContour);
            HOperatorSet.GenEmptyObj(out MeasuresRectContour);
            HOperatorSet.GenEmptyObj(out resualtContour);

            HTuple MetrologyHandle = null;
            HTuple index = null;
            HTuple width = null;
            HTuple height = null;
            HTuple metrologyObjectResult = null;
            HTuple rows = null;
            HTuple cols = null;
            // Measure regions have half-length 10 across the edge and half-width 5 along it, and
            // are added with a smoothing sigma of 0.5.
            HTuple measureLength1 = new HTuple(10);
            HTuple measureLength2 = new HTuple(5);
            // The model's image size must be set to the image's size before applying, so the image
            // size is read first.
            HOperatorSet.GetImageSize(image, out width, out height);
            HOperatorSet.CreateMetrologyModel(out MetrologyHandle);
            HOperatorSet.SetMetrologyModelImageSize(MetrologyHandle, width, height);
            // The circle centre is passed as (row, column) = (measureCenterY, measureCenterX), and
            // index receives the handle of the one object added.
            HOperatorSet.AddMetrologyObjectCircleMeasure(MetrologyHandle, mearsurePar.measureCenterY, mearsurePar.measureCenterX, mearsurePar.measureRadiu, measureLength1, measureLength2, 0.5, mearsurePar.MeasureThreshold, new HTuple(), new HTuple(), out index); ;
            // The helper sets parameters on object index 0, which is the only object in this
            // freshly created model.
            SetMetrologyObjectParam(MetrologyHandle, mearsurePar.MeasureEdgePointSelect, mearsurePar.MeasureTransition, mearsurePar.MinScore);
            HOperatorSet.ApplyMetrologyModel(image, MetrologyHandle);
            // For a circle, all_param holds [row, column, radius], hence x = [1], y = [0], radius
            // = [2]. An empty result means no circle could be fitted.
            HOperatorSet.GetMetrologyObjectResult(MetrologyHandle, index, "all", "result_type", "all_param", out metrologyObjectResult);
            if (metrologyObjectResult.Length > 0)
            {
                resultX = metrologyObjectResult[1];
                resultY = metrologyObjectResult[0];
                resultRadius = metrologyObjectResult[2];
            }
            else
            {
                // -1 for all three marks a failed fit; the contours below are still produced.
                resultX = -1;
                resultY = -1;
                resultRadius = -1;
            }
            HOperatorSet.GetMetrologyObjectResultContour(out resualtContour, MetrologyHandle, "all", "all", 1);
            // Returns the measure rectangles as contours, plus the row and column of every edge
            // point found.
            HOperatorSet.GetMetrologyObjectMeasures(out MeasuresRectContour, MetrologyHandle, "all", "all", out rows, out cols);
            // Marks each edge point with a cross of size 6 so the edge points can be displayed.
            HOperatorSet.GenCrossContourXld(out edgePointContour, rows, cols, 6, 10);
            // The handle is released only at the end. With no try block, HALCON errors propagate
            // to the caller.
            HOperatorSet.ClearMetrologyModel(MetrologyHandle);
        }

        /// <summary>
        /// Configures metrology object 0 with 50 measure regions along the circle, the edge
        /// selection, the transition, the minimum score and max_num_iterations = -1.
        /// </summary>
        private static void SetMetrologyObjectParam(HTuple handle, edgePointSelect MeasureEdgePointSelect, edgeDir MeasureTransition, double MinScore)
        {
            HOperatorSet.SetMetrologyObjectParam(handle, 0, "num_measures", 50);
            string value;
            // Maps 全部/最后/第一 to HALCON's all/last/first. Any other value falls back to all.
            switch (MeasureEdgePointSelect)
            {
                case edgePointSelect.全部:
                    value = "all";
                    break;
                case edgePointSelect.最后:
                    value = "last";
                    break;
                case edgePointSelect.第一:
                    value = "first";
                    break;
                default:
                    value = "all";
                    break;
            }
            HOperatorSet.SetMetrologyObjectParam(handle, 0, "measure_select", value);
            // Maps 全部 to all, 白到黑 to negative and 黑到白 to positive. Any other value falls back to
            // all.
            switch (MeasureTransition)
            {
                case edgeDir.全部:
                    value = "all";
                    break;
                case edgeDir.白到黑:
                    value = "negative";
                    break;
                case edgeDir.黑到白:
                    value = "positive";
                    break;
                default:
                    value = "all";
                    break;
            }
            HOperatorSet.SetMetrologyObjectParam(handle, 0, "measure_transition", value);
            HOperatorSet.SetMetrologyObjectParam(handle, 0, "min_score", MinScore);
            HOperatorSet.SetMetrologyObjectParam(handle, 0, "max_num_iterations", -1);
        }

        #region 全局处理
        /// <summary>
        /// 相机标定数据初始化
        /// </summary>
        /// <param name="startCamPar">输出初始化数据</param>
        /// <param name="calibDataID">输出要设置的数据ID</param>
        /// <param name="focus">size 焦距，单位(mm)</param>
        /// <param name="sx">宽方向单个感光阵列实际大小(mm)</param>
        /// <param name="sy">单位mm/pixel</param>
        /// <param name="cx">宽方向芯片边缘长度(mm)</param>
        /// <param name="cy">高方向芯片边缘长度(mm)</param>
        /// <param name="imageWidth">图片宽度</param>
        /// <param name="imageHeight">图片高度</param>
        /// <param name="vy">移动速度</param>
        public static void CalibDataInit(out HTuple startCamPar, out HTuple calibDataID, string filePath, HTuple focus, HTuple kappa, HTuple sx, HTuple sy, HTuple cx, HTuple cy, HTuple imageWidth, HTuple imageHeight,HTuple vy)
        {
     

            // The line-scan parameter tuple is built first because the calib data model needs it
            // as the start camera parameters.
            gen_cam_par_line_scan(focus, kappa, sx, sy, cx, cy, imageWidth, imageHeight, vy, out startCamPar);
            // The calib data model has one camera and one calibration object; later calls address
            // both as index 0.
            HOperatorSet.CreateCalibData("calibration_object", 1, 1, out calibDataID);
            HOperatorSet.SetCalibDataCamParam(calibDataID, 0, new HTuple(), startCamPar);
            // filePath is handed to HALCON as the calibration object description for object 0.
            HOperatorSet.SetCalibDataCalibObject(calibDataID, 0, filePath);
        }
        /// <summary>
        /// Builds the 12-element line-scan parameter tuple in this order: "line_scan", focus,
        /// kappa, sx, sy, cx, cy, width, height, then motion vx = 0, vy, vz = 0. The motion
        /// therefore lies entirely along y.
        /// </summary>
        public static void gen_cam_par_line_scan(HTuple focus, HTuple kappa, HTuple sx, HTuple sy, HTuple cx, HTuple cy, HTuple imageWidth, HTuple imageHeight, HTuple vy, out HTuple cameraParam)
        {
            cameraParam = new HTuple();
            // Writing index 0 of an empty tuple makes a one-element tuple holding the camera type
            // string; every later value is appended after it.
            cameraParam[0] = "line_scan";
            cameraParam = cameraParam.TupleConcat(focus);
            cameraParam = cameraParam.TupleConcat(kappa);
            cameraParam = cameraParam.TupleConcat(sx);
            cameraParam = cameraParam.TupleConcat(sy);
            cameraParam = cameraParam.TupleConcat(cx);
            cameraParam = cameraParam.TupleConcat(cy);
            cameraParam = cameraParam.TupleConcat(imageWidth);
            cameraParam = cameraParam.TupleConcat(imageHeight);
            cameraParam = cameraParam.TupleConcat(0);
            cameraParam = cameraParam.TupleConcat(vy);
            cameraParam = cameraParam.TupleConcat(0);
        }



        /// <summary>
        /// 寻找标定物
        /// </summary>
        /// <param name="image">寻找标定物图片</param>
        /// <param name="CalibDataID">相机数据ID</param>
        /// <param name="index">寻找下标</param>
        /// <param name="startCamPar">输出初始化相机参数</param>
        /// <param name="contours">输出标定物轮廓</param>
        /// <param name="cross">输出标定物对角点</param>
        /// <param name="message">寻找失败原因</param>
        public static void FindCalibObject(HObject image, ref HTuple CalibDataID, int index, out HTuple startCamPar, out HObject contours, out HObject cross, out string message)
        {
            try
            {
                // Detects the plate for camera 0 and object 0 and stores it under pose index
                // `index`. Each view needs its own index, or it replaces the earlier observation.
                HOperatorSet.FindCalibObject(image, CalibDataID, 0, 0, index, "alpha", 1);
                // Reads back the start camera parameters currently stored for camera 0.
                HOperatorSet.GetCalibData(CalibDataID, "camera", 0, "init_params", out startCamPar);
                // Only the observed point rows and columns are used below, to place the crosses.
                HOperatorSet.GetCalibDataObservPoints(CalibDataID, 0, 0, index,
                out HTuple rowViewCurrent, out HTuple colViewCurrent,
                out HTuple ocpsRowViewCurrent, out HTuple ocpsColViewCurrent);
                HOperatorSet.GetCalibDataObservContours(out contours, CalibDataID,
                "caltab", 0, 0, index);
                // One cross of size 6 at each observed mark, rotated by about π/4 radians.
                HOperatorSet.GenCrossContourXld(out cross, rowViewCurrent, colViewCurrent,
            6, 0.785398);
                // A null message signals success, and callers test message rather than the other
                // outputs.
                message = null;
            }
            catch (Exception ex)
            {
                // On failure every out object is null and message holds the HALCON error text.
                // CalibDataID is left as it was.
                message = ex.Message;
                startCamPar = null;
                contours = null;
                cross = null;
            }
        }
        /// <summary>
        /// 按照区域裁剪图片
        /// </summary>
        /// <param name="inImage">原始图片</param>
        /// <param name="region">裁剪区域</param>
        /// <param name="outImage">裁剪后图片</param>
        /// <param name="outside">裁剪方式：True区域外;False区域内</param>

        public static void GetProcessRegionImage(HObject inImage, HObject region, out HObject outImage, bool outside)
        {
            try
            {
                // Inside mode keeps only the region as the domain; the pixel data outside it
                // remains in the image.
                if (!outside)
                {
                    HOperatorSet.ReduceDomain(inImage, region, out outImage);
                }
                else
                {
                    // Outside mode builds a full-image rectangle, subtracts the region and uses
                    // the remainder as the domain.
                    HTuple width, height;
                    HObject _region = new HObject();
                    HOperatorSet.GetImageSize(inImage, out width, out height);
                    // The rectangle runs to row height and column width, one past the last pixel.
                    // Example: a 640×480 image gives rows 0–480 and columns 0–640. ReduceDomain
                    // intersects with the image's existing domain, so the overhang has no effect.
                    HOperatorSet.GenRectangle1(out _region, 0, 0, height, width);
                    HOperatorSet.Difference(_region, region, out _region);
                    HOperatorSet.ReduceDomain(inImage, _region, out outImage);
                    _region.Dispose();
                }
            }
            catch
            {
                // On failure a copy of the whole input image is returned, so disposing outImage
                // leaves the caller's image alone.
                outImage = inImage.Clone();
            }
        }

        /// <summary>
        /// 计算相机参数
        /// </summary>
        /// <param name="calibDataID">相机数据ID</param>
        /// <param name="error">计算误差</param>
        /// <param name="cameraParams">计算相机参数</param>
        /// <param name="cameraPose">计算相机位姿</param>
        public static void CalibCamera(HTuple calibDataID, out HTuple error,
            out HTuple cameraParams, out HTuple cameraPose)
        {
            try
            {
                // Optimises the camera parameters over every observed view. error receives the
                // back-projection error that HALCON reports.
                HOperatorSet.CalibrateCameras(calibDataID, out error);

                HOperatorSet.GetCalibData(calibDataID, "camera", 0, "params",
                out cameraParams);
                // The index pair [0, 0] selects calibration object 0 at pose 0, so the pose
                // returned is that of the first view stored.
                HOperatorSet.GetCalibData(calibDataID, "calib_obj_pose", new HTuple(0).TupleConcat(0),
                "pose", out cameraPose);
            }
            catch
            {
                // Every output is set to -1 on failure, and callers must check for this sentinel.
                error = -1;
                cameraParams = -1;
                cameraPose = -1;
            }


        }


        #endregion
        #region 模板匹配

        /// <summary>
        /// 根据ROI裁剪一张旋转图片
        /// </summary>
        /// <param name="InputImage">输入的图片</param>
        /// <param name="roiRect">裁剪用的ROI</param>
        /// <param name="OutImage">输出图片</param>
        public static void CropImage(HObject InputImage, ROIRect roiRect, out HObject OutImage)
        {
            // The ROI is typed ROIRect, so generateROIRegion takes its RECT path, assuming ROIType
            // is RECT.
            HOperatorSet.GenEmptyObj(out HObject caliperRectangle);
            HOperatorSet.GenEmptyObj(out HObject imageAffine);
            HOperatorSet.GenEmptyObj(out HObject regionAffine);
            HOperatorSet.GenEmptyObj(out HObject regionTrans);
            HOperatorSet.GenEmptyObj(out HObject imageCropRotate);
            generateROIRegion(roiRect, out caliperRectangle);
            HTuple homMat2DToCali = null;
            HOperatorSet.HomMat2dIdentity(out homMat2DToCali);
            // 创建一个变量，使矩阵能变换到卡尺原始坐标系上后仿射到下一个坐标
            HOperatorSet.VectorAngleToRigid(roiRect.points[0].Y, roiRect.points[0].X, roiRect.angle, roiRect.points[0].Y, roiRect.points[0].X, 0, out homMat2DToCali);
            // 对灰度图进行放射变换
            HOperatorSet.AffineTransImage(InputImage, out imageAffine, homMat2DToCali, "bilinear", "true");
            // 对ROI检测框进行仿射变换到原始坐标
            HOperatorSet.AffineTransRegion(caliperRectangle, out regionAffine, homMat2DToCali, "nearest_neighbor");
            // 寻找ROI检测框的外部矩形框
            HOperatorSet.ShapeTrans(regionAffine, out regionTrans, "rectangle1");
            // 进行坐标转换，从仿射变换的灰度图转换到要找的原始灰度图
            HOperatorSet.ChangeDomain(imageAffine, regionTrans, out imageCropRotate);
            // 按照要找的原始灰度图的可视域进行裁切
            HOperatorSet.CropDomain(imageCropRotate, out OutImage);

            // All intermediates are released here, and only OutImage is handed to the caller.
            caliperRectangle.Dispose();
            imageAffine.Dispose();
            regionAffine.Dispose();
            regionTrans.Dispose();
            imageCropRotate.Dispose();

        }
        /// <summary>
        /// 创建xld模板
        /// </summary>
        /// <param name="InputImage">模板图片</param>
        /// <param name="centerX">模板中心点X</param>
        /// <param name="centerY">模板中心点Y</param>
        /// <param name="hv_ModelID">输出模板ID</param>
        /// <param name="ho_Model">输出轮廓模板</param>
        /// <param name="ho_ModelTrans">输出中心坐标模板</param>
        /// <param name="modelPar">创建模板参数</param>
        public static void create_shape_model(HObject InputImage, HTuple centerX, HTuple centerY, out HTuple hv_ModelID, out HObject ho_Model, out HObject ho_ModelTrans, modelParameter modelPar)
        {
            // Angle parameters in modelPar are in degrees and converted with TupleRad, so an
            // angleExtent of 360 becomes 2π.
            HTuple hv_HomMat2D;

            hv_HomMat2D = null;
            try
            {
                // 创建模板
                HTuple contrast = modelPar.contrastMin.TupleConcat(modelPar.contrastMax).TupleConcat(modelPar.minSize);
                HOperatorSet.CreateShapeModel(InputImage, modelPar.numLevels, (modelPar.angleStart.TupleRad()),(modelPar.angleExtent.TupleRad()), (modelPar.angleStep.TupleRad()),
                    modelPar.optimization, modelPar.metric, contrast, modelPar.minContrast, out hv_ModelID);
                // 查找轮廓
                HOperatorSet.GetShapeModelContours(out ho_Model, hv_ModelID, 1);
                // 生成模板矩阵
                HOperatorSet.VectorAngleToRigid(0, 0, 0, centerY, centerX, 0, out hv_HomMat2D);
                // 生成模板坐标
                HOperatorSet.AffineTransContourXld(ho_Model, out ho_ModelTrans, hv_HomMat2D);
            }
            catch
            {
                // Any failure sets all three outputs to null, and callers must check hv_ModelID
                // before using it.
                hv_ModelID = null;
                ho_Model = null;
                ho_ModelTrans = null;
            }
        }
        /// <summary>
        /// 模板匹配
        /// </summary>
        /// <param name="image">待匹配图片</param>
        /// <param name="modelID">模板ID</param>
        /// <param name="findModelPar">模板匹配参数</param>
        /// <param name="row">匹配后Y坐标集合</param>
        /// <param name="column">匹配后X坐标集合</param>
        /// <param name="angle">匹配后角度集合</param>
        /// <param name="score">匹配后得分集合</param>
        /// <param name="ModelTrans">匹配后模板集合</param>
        public static void find_model(HObject image, HTuple modelID, findModelParameter findModelPar, out HTuple row, out HTuple column, out HTuple angle, out HTuple score, List<HObject> ModelTrans)
        {
            int i;
            HTuple hv_HomMat2D = null;
            HTuple hv_HomMat2DRotate;
            HTuple numLevels = new HTuple();
            HTuple angleStart = new HTuple();
            HTuple angleExtent = new HTuple();
            HTuple angleStep = new HTuple();
            HTuple scaleRMin = new HTuple();
            HTuple scaleCMin = new HTuple();
            HTuple scaleRStep = new HTuple();
            HTuple scaleCStep = new HTuple();
            HTuple minScore = new HTuple();
            HObject ho_ModelTrans;
            HOperatorSet.GenEmptyObj(out ho_ModelTrans);
            // The origin-relative model contours are read once and then moved to each match below.
            HOperatorSet.GetShapeModelContours(out ho_ModelTrans, modelID, 1);
            // Of these parameters only numLevels is used, to choose the search's lowest pyramid
            // level.
            HOperatorSet.GetShapeModelParams(modelID, out numLevels, out angleStart,
                out angleExtent,out angleStep, out scaleRMin, out scaleCMin,
                out scaleRStep, out scaleCStep, out minScore);
            HTuple numLevelsSearch;
            // The search pyramid runs from numLevels down to numLevels - 2. Example: 5 levels
            // gives [5, 3], so tracking stops at level 3. Models with 2 or fewer levels use [n,
            // 1].
            if (numLevels.TupleInt() > 2)
            {
                numLevelsSearch = numLevels - 2;
            }
            else
            {
                numLevelsSearch = 1;
            }
            // min_contrast is written into the model itself, so it stays in effect for every later
            // use of this modelID.
            HOperatorSet.SetShapeModelParam(modelID, "min_contrast", findModelPar.minContrast);
            // NumMatches = 0 returns every match above minScore. Angles are in degrees and
            // converted to radians, and least_squares refines positions to subpixel accuracy.
            HOperatorSet.FindShapeModel(image, modelID, (findModelPar.angleStart.TupleRad()), (findModelPar.angleExtent.TupleRad()), findModelPar.minScore, 0, findModelPar.maxOverlap, "least_squares", numLevels.TupleConcat(numLevelsSearch), findModelPar.greediness, out row, out column, out angle, out score);

            if (score.Length > 0)
            {
                // Each match gets a copy of the model contour moved to (row, column) and rotated
                // by its angle about that point. Example: a match at (200, 300) with angle 0.1
                // moves the origin to (200, 300), then rotates by 0.1 rad around it.
                for (i = 0; i < score.Length; i++)
                {
                    HOperatorSet.HomMat2dIdentity(out hv_HomMat2D);
                    HOperatorSet.HomMat2dTranslate(hv_HomMat2D, row.TupleSelect(i), column.TupleSelect(i), out HTuple hv_HomMat2DTranslate);
                    HOperatorSet.HomMat2dRotate(hv_HomMat2DTranslate, angle.TupleSelect(i), row.TupleSelect(i), column.TupleSelect(i), out hv_HomMat2DRotate);
                    HOperatorSet.AffineTransContourXld(ho_ModelTrans, out HObject ho_ContoursTrans, hv_HomMat2DRotate);
                    // The caller's list takes each transformed contour and is responsible for
                    // disposing it.
                    ModelTrans.Add(ho_ContoursTrans);
                }
            }
            else
            {
                // Assigning null changes only the local parameter; the caller's list stays as
                // passed, which is empty in the overload below.
                ModelTrans = null;
            }
            ho_ModelTrans.Dispose();
        }
        /// <summary>
        /// 模板匹配（统一进行集合取反）
        /// </summary>
        /// <param name="image">待匹配图片</param>
        /// <param name="modelID">模板ID</param>
        /// <param name="findModelPar">模板匹配参数</param>
        /// <param name="row">匹配后Y坐标集合</param>
        /// <param name="column">匹配后X坐标集合</param>
        /// <param name="angle">匹配后角度集合</param>
        /// <param name="score">匹配后得分集合</param>
        /// <param name="control">图片显示控件</param>
        public static void find_model(HObject image, HTuple modelID, findModelParameter findModelPar, out HTuple row, out HTuple column, out HTuple angle, out HTuple score, LorvoniaImageControl.ImageControl control)
        {
            // The local list collects the match contours from the inner find_model, and they are
            // disposed once drawn.
            List<HObject> modelTrans = new List<HObject>();

            // A non-rectangle ROI yields null here. GetProcessRegionImage's catch then returns a
            // copy of the whole image if ReduceDomain rejects it.
            generateROIRegion(findModelPar.FindROI, out HObject ModelRegion);


            // Matches are searched only inside the ROI, and their coordinates stay in full-image
            // pixels because ReduceDomain does not crop.
            GetProcessRegionImage(image, ModelRegion, out HObject reducedImage, false);
            find_model(reducedImage, modelID, findModelPar, out row, out column, out angle, out score, modelTrans);
            if (control != null)
            {
                List<PointF> l;
                var roi_lineRectange = findModelPar.FindROI.Scale(1);
                // The shown ROI is drawn green when at least one match was found and red
                // otherwise.
                if (score.Length > 0)
                {
                    roi_lineRectange.color = System.Drawing.Color.Green;
                }
                else
                {
                    roi_lineRectange.color = Color.Red;
                }
                control.DisNoEditROIAdd(roi_lineRectange);
                // modelTrans is this method's own list, so the inner call's null assignment cannot
                // reach it and the branch always runs.
                if (modelTrans != null)
                {
                    foreach (var item in modelTrans)
                    {
                        // HALCON object indices start at 1, so j runs from 1 to CountObj. One
                        // match can contain several XLD contours.
                        for (int j = 1; j <= item.CountObj(); j++)
                        {
                            GetContourPoints(item.SelectObj(j), out l);
                            control.DisPoints(l, Color.LawnGreen, PointConnectModeEnum.LineConnect, 0.1f);
                        }
                        // Each match contour is disposed right after it is drawn.
                        item.Dispose();
                    }

                    for (int i = 0; i < column.Length; i++)
                    {
                        // A yellow marker at each match centre, with column as X and row as Y.
                        control.DisNoEditROIAdd(new ROIPoint(new LorvoniaPoint((float)column[i].D, (float)row[i].D), Color.Yellow, 1f, 20));
                    }
                    modelTrans.Clear();

                }
            }
            // Null is possible here for non-RECT ROIs.
            if (ModelRegion != null)
            {
                ModelRegion.Dispose();
            }
            reducedImage.Dispose();
        }
        #endregion



        /// <summary>
        /// 标定板坐标点冒泡排序
        /// </summary>
        /// <param name="rows">标定板坐标Y集合</param>
        /// <param name="cols">标定板坐标X集合</param>
        /// <param name="newRows">X轴增序，Y轴增序坐标Y集合</param>
        /// <param name="newCols">X轴增序，Y轴增序坐标X集合</param>

        public static void CalibPointsArranged(HTuple rows, HTuple cols, out HTuple newRows, out HTuple newCols)
        {
            HTuple temp1 = null;
            HTuple temp2 = null;

            // Bubble-sorts all points by row in ascending order, swapping the matching column at
            // the same time so each (row, column) pair stays together. Equal rows keep their
            // order.
            for (int i = rows.Length - 1; i > 0; i--)//用Rows的升序排序
            {
                for (int j = 0; j < i; j++)
                {
                    if (rows[j] > rows[j + 1])
                    {
                        temp1 = rows[j];
                        temp2 = cols[j];
                        cols[j] = cols[j + 1];
                        cols[j + 1] = temp2;
                        rows[j] = rows[j + 1];
                        rows[j + 1] = temp1;
                    }
                }
            }

            // Treats the sorted points as three groups of three (indices 0–2, 3–5, 6–8) and sorts
            // each by column. This assumes at least nine points and that each grid row lies wholly
            // above the next. Example: cols 300, 100, 200 in one group become 100, 200, 300.
            for (int i = 0; i < 3; i++)
            {
                // Runs three bubble passes per group, which is enough to order three elements.
                for (int j = 3; j > 0; j--)
                {
                    for (int mm = 3 * i; mm < 3 * (i + 1) - 1; mm++)
                    {
                        if (cols[mm] > cols[mm + 1])
                        {
                            temp1 = rows[mm];
                            temp2 = cols[mm];
                            cols[mm] = cols[mm + 1];
                            cols[mm + 1] = temp2;
                            rows[mm] = rows[mm + 1];
                            rows[mm + 1] = temp1;
                        }
                    }
                }
            }
            // rows and cols were modified in place, so newRows and newCols are the same tuples as
            // the caller's inputs, now reordered.
            newRows = rows;
            newCols = cols;
        }


        /// <summary>
        /// 坐标转换矩阵计算
        /// </summary>
        /// <param name="imageCoordinateCols">图像坐标X数组</param>
        /// <param name="imageCoordinateRows">图像坐标Y数组</param>
        /// <param name="mechanicalCoordinateCols">机械坐标X数组</param>
        /// <param name="mechanicalCoordinateRows">机械坐标Y数组</param>
        /// <param name="error">转换矩阵最大误差</param>
        /// <returns></returns>
        public static bool ComputeTransformationMatrix(HTuple imageCoordinateCols, HTuple imageCoordinateRows, HTuple mechanicalCoordinateCols, HTuple mechanicalCoordinateRows, out HTuple mat, out double error)
        {
            // error is set first so the out parameter has a value on every path, including the
            // failure returns.
            error = 0;
            try
            {
                List<double> tempV = new List<double>();
                // All four arrays must be the same length. Otherwise a message is shown and false
                // is returned with mat = null.
                if (imageCoordinateRows.Length == imageCoordinateCols.Length &&
                    imageCoordinateRows.Length == mechanicalCoordinateCols.Length &&
                    imageCoordinateRows.Length == mechanicalCoordinateRows.Length)
                {
                    
                    // Fits a least-squares affine transform mapping image (x = column, y = row) to
                    // mechanical (x, y). This needs at least three point pairs.
                    HOperatorSet.VectorToHomMat2d(imageCoordinateCols, imageCoordinateRows, mechanicalCoordinateCols, mechanicalCoordinateRows, out mat);
                    // Maps each image point through mat with zero offset and measures its distance
                    // to the given mechanical point. Example: mapped (10.02, 5.00) against
                    // expected (10.00, 5.00) gives 0.02.
                    for (int i = 0; i < imageCoordinateRows.Length; i++)
                    {
                        ImagePointToMechanical(imageCoordinateCols[i], imageCoordinateRows[i], mat, out double X, out double Y, new PointF(0,0));
                        PointF Rpoint = new PointF(mechanicalCoordinateCols[i].F, mechanicalCoordinateRows[i].F);
                        PointF point = new PointF((float)X, (float)Y);
                        tempV.Add(ImageControl.ROIArithmetic.DistancePP(Rpoint, point));
                    }
                    // The reported error is the largest residual of all the points.
                    error = tempV.Max();
                    return true;
                }
                else
                {
                    mat = null;
                    Auxiliary.PromptMessage("数据长度不匹配！");
                    return false;
                }

            }
            catch (Exception ex)
            {
                // Exceptions are shown to the user, and the method then returns false with mat =
                // null.
                Auxiliary.PromptMessage(ex.Message);
                mat = null;
            }
            return false;
        }
        /// <summary>
        /// 图片坐标转机械坐标
        /// </summary>
        /// <param name="x">图片X</param>
        /// <param name="y">图片Y</param>
        /// <param name="mat">计算矩阵</param>
        /// <param name="mechanicalX">机械坐标X</param>
        /// <param name="mechanicalY">机械坐标Y</param>
        /// <param name="offset">机械坐标系偏移量</param>

        public static void ImagePointToMechanical(HTuple x, HTuple y, HTuple mat, out double mechanicalX, out double mechanicalY,PointF offset)
        {
            // mat was built from (cols, rows) pairs in ComputeTransformationMatrix, so the outputs
            // are the transformed x and y. The x result gets offset.X added; the y result has
            // offset.Y subtracted.
            HOperatorSet.AffineTransPoint2d(mat,x, y,out HTuple newX, out HTuple newY);
            mechanicalX = newX.D+ offset.X;
            mechanicalY = newY.D- offset.Y;
        }

        /// <summary>
        /// 图片坐标转机械坐标
        /// </summary>
        /// <param name="point">图片坐标</param>
        /// <param name="mat">计算矩阵</param>
        /// <param name="result">机械坐标</param>
        /// <param name="offset">机械坐标系偏移量</param>
        public static void ImagePointToMechanical(PointF point, HTuple mat, out PointF result,PointF offset)
        {
            // Applies the same mapping as the HTuple overload but takes and returns PointF.
            // Example: transformed (120.5, 40.0) with offset (2, 3) gives (122.5, 37.0).
            HOperatorSet.AffineTransPoint2d(mat,point.X, point.Y,out HTuple newX, out HTuple newY);
            result = new PointF((float)(newX.D+offset.X), (float)(newY.D-offset.Y));
        }

        public static void MirrorImage(HObject soureImage, out HObject resultImage)
        {
            // column mode mirrors the image about its vertical axis, which flips it left to right.
            HOperatorSet.MirrorImage(soureImage, out resultImage, "column");
        }
    
                       /// <summary>
        /// 根据边缘区域排除soureRegion上的集合
        /// </summary>
        /// <param name="soureRegion">待筛选区域集合</param>
        /// <param name="boundaryRegion">筛选边缘区域范围</param>
        /// <param name="regionResult">筛选结果</param>
        public static void RemoveBoundray(HObject soureRegion, HObject boundaryRegion, out HObject regionResult)
        {
            // The inner boundary is the one-pixel-wide ring of boundaryRegion's own border pixels,
            // and any source region touching it is removed.
            HObject innerBoundary = new HObject();
            HOperatorSet.Boundary(boundaryRegion,out innerBoundary, "inner");
            HObject signRegion = new HObject();
            HObject intersectionRegion = new HObject();
            HTuple area, row, col;
            // Iterates from the last object down to 1 so that RemoveObj(i) does not shift the
            // indices of objects still to be checked.
            for (int i = soureRegion.CountObj(); i >= 1; i--)
            {
                HOperatorSet.SelectObj(soureRegion, out signRegion, i);
                HOperatorSet.Intersection(innerBoundary, signRegion, out intersectionRegion);
                HOperatorSet.AreaCenter(intersectionRegion, out area, out row, out col);
                // A positive intersection area means the region touches the border ring. Regions
                // entirely inside or outside without touching it are kept.
                if (area > 0)
                {
                    // RemoveObj returns a new object, and soureRegion is rebound to it locally.
                    soureRegion = soureRegion.RemoveObj(i);
                }
            }
            // If nothing was removed, regionResult is the caller's own input object.
            regionResult = soureRegion;
            innerBoundary.Dispose();
            signRegion.Dispose();
            intersectionRegion.Dispose();
        }

    }
}
