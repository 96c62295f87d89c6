// Stand-in for MVTec HALCON's HOperatorSet: shape-based matching, in managed C#.
using System;

namespace HalconDotNet
{
    public static partial class HOperatorSet
    {
        public static void CreateShapeModel(HObject template, HTuple numLevels, HTuple angleStart, HTuple angleExtent, HTuple angleStep, HTuple optimization, HTuple metric, HTuple contrast, HTuple minContrast, out HTuple modelID)
        {
            throw new NotImplementedException("HALCON stand-in: shape-based matching");
        }

        public static void FindShapeModel(HObject image, HTuple modelID, HTuple angleStart, HTuple angleExtent, HTuple minScore, HTuple numMatches, HTuple maxOverlap, HTuple subPixel, HTuple numLevels, HTuple greediness, out HTuple row, out HTuple column, out HTuple angle, out HTuple score)
        {
            throw new NotImplementedException("HALCON stand-in: shape-based matching");
        }

        public static void GetShapeModelContours(out HObject modelContours, HTuple modelID, HTuple level)
        {
            throw new NotImplementedException("HALCON stand-in: shape-based matching");
        }

        public static void GetShapeModelParams(HTuple modelID, out HTuple numLevels, out HTuple angleStart, out HTuple angleExtent, out HTuple angleStep, out HTuple scaleMin, out HTuple scaleMax, out HTuple scaleStep, out HTuple metric, out HTuple minContrast)
        {
            throw new NotImplementedException("HALCON stand-in: shape-based matching");
        }

        public static void SetShapeModelParam(HTuple modelID, HTuple genParamName, HTuple genParamValue)
        {
            throw new NotImplementedException("HALCON stand-in: shape-based matching");
        }

        public static void SetShapeModelOrigin(HTuple modelID, HTuple row, HTuple column)
        {
            throw new NotImplementedException("HALCON stand-in: shape-based matching");
        }

        public static void GetShapeModelOrigin(HTuple modelID, out HTuple row, out HTuple column)
        {
            throw new NotImplementedException("HALCON stand-in: shape-based matching");
        }

        public static void WriteShapeModel(HTuple modelID, HTuple fileName)
        {
            throw new NotImplementedException("HALCON stand-in: shape-based matching");
        }

        public static void ReadShapeModel(HTuple fileName, out HTuple modelID)
        {
            throw new NotImplementedException("HALCON stand-in: shape-based matching");
        }

        public static void DetermineShapeModelParams(HObject template, HTuple numLevels, HTuple angleStart, HTuple angleExtent, HTuple scaleMin, HTuple scaleMax, HTuple optimization, HTuple metric, HTuple contrast, HTuple minContrast, HTuple parameters, out HTuple parameterName, out HTuple parameterValue)
        {
            throw new NotImplementedException("HALCON stand-in: shape-based matching");
        }
    }
}
