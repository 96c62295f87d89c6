// Stand-in for MVTec HALCON's HOperatorSet: circle measurement (metrology) and, as a plain stand-in, camera calibration.
using System;

namespace HalconDotNet
{
    public static partial class HOperatorSet
    {
        public static void CreateMetrologyModel(out HTuple metrologyHandle)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void SetMetrologyModelImageSize(HTuple metrologyHandle, HTuple width, HTuple height)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void AddMetrologyObjectCircleMeasure(HTuple metrologyHandle, HTuple row, HTuple column, HTuple radius, HTuple measureLength1, HTuple measureLength2, HTuple measureSigma, HTuple measureThreshold, HTuple genParamName, HTuple genParamValue, out HTuple index)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void SetMetrologyObjectParam(HTuple metrologyHandle, HTuple index, HTuple genParamName, HTuple genParamValue)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void ApplyMetrologyModel(HObject image, HTuple metrologyHandle)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void GetMetrologyObjectResult(HTuple metrologyHandle, HTuple index, HTuple instance, HTuple genParamName, HTuple genParamValue, out HTuple parameter)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void GetMetrologyObjectResultContour(out HObject contour, HTuple metrologyHandle, HTuple index, HTuple instance, HTuple resolution)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void GetMetrologyObjectMeasures(out HObject contours, HTuple metrologyHandle, HTuple index, HTuple transition, out HTuple row, out HTuple column)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void ClearMetrologyModel(HTuple metrologyHandle)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void CreateCalibData(HTuple calibSetup, HTuple numCameras, HTuple numCalibObjects, out HTuple calibDataID)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void SetCalibDataCamParam(HTuple calibDataID, HTuple cameraIdx, HTuple cameraType, HTuple cameraParam)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void SetCalibDataCalibObject(HTuple calibDataID, HTuple calibObjIdx, HTuple calibObjDescr)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void FindCalibObject(HObject image, HTuple calibDataID, HTuple cameraIdx, HTuple calibObjIdx, HTuple calibObjPoseIdx, HTuple genParamName, HTuple genParamValue)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void GetCalibData(HTuple calibDataID, HTuple itemType, HTuple itemIdx, HTuple dataName, out HTuple dataValue)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void GetCalibDataObservPoints(HTuple calibDataID, HTuple cameraIdx, HTuple calibObjIdx, HTuple calibObjPoseIdx, out HTuple row, out HTuple column, out HTuple index, out HTuple pose)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void GetCalibDataObservContours(out HObject contours, HTuple calibDataID, HTuple contourName, HTuple cameraIdx, HTuple calibObjIdx, HTuple calibObjPoseIdx)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }

        public static void CalibrateCameras(HTuple calibDataID, out HTuple error)
        {
            throw new NotImplementedException("HALCON stand-in: circle measurement, and the calibration stand-in");
        }
    }
}
