// Stand-in for MVTec HALCON's HOperatorSet: shape-based matching, in managed C# (the model and its
// search are in ShapeModel.cs). Angles in radians; model handles are kept in HHandles.
using System.Linq;

namespace HalconDotNet
{
    public static partial class HOperatorSet
    {
        private static HImage ShapeImage(HObject image)
        {
            var img = image.Items.OfType<HImage>().FirstOrDefault();
            if (img == null) throw new HOperatorException("Shape model: no image given");
            return img;
        }

        public static void CreateShapeModel(HObject template, HTuple numLevels, HTuple angleStart, HTuple angleExtent, HTuple angleStep, HTuple optimization, HTuple metric, HTuple contrast, HTuple minContrast, out HTuple modelID)
        {
            HImage img = ShapeImage(template);
            // contrast: [low, high, min size]
            int low = contrast[0].I, high = contrast.Length > 1 ? contrast[1].I : low, minSize = contrast.Length > 2 ? contrast[2].I : 1;
            int levels = numLevels.Raw(0) is string ? ShapeModel.AutoLevels(img) : numLevels.I;
            modelID = HHandles.Add(new ShapeModel(img, levels, angleStart.D, angleExtent.D, angleStep.D, optimization.S, metric.S, low, high, minSize, minContrast.D));
        }

        public static void FindShapeModel(HObject image, HTuple modelID, HTuple angleStart, HTuple angleExtent, HTuple minScore, HTuple numMatches, HTuple maxOverlap, HTuple subPixel, HTuple numLevels, HTuple greediness, out HTuple row, out HTuple column, out HTuple angle, out HTuple score)
        {
            // Any subPixel value except "none" turns refinement on, whereas HALCON tells modes
            // such as "interpolation" and "least_squares" apart.
            var model = HHandles.Get<ShapeModel>(modelID);
            // numLevels: [top, lowest]; one value searches down to level 1
            var found = model.Find(ShapeImage(image), angleStart.D, angleExtent.D, minScore.D, numMatches.I, maxOverlap.D, subPixel.S != "none",
                numLevels.I, numLevels.Length > 1 ? numLevels[1].I : 1, greediness.D);
            row = new HTuple(found.Select(m => m[0]).ToArray());
            column = new HTuple(found.Select(m => m[1]).ToArray());
            angle = new HTuple(found.Select(m => m[2]).ToArray());
            score = new HTuple(found.Select(m => m[3]).ToArray());
        }

        public static void GetShapeModelContours(out HObject modelContours, HTuple modelID, HTuple level)
        {
            // The level argument is ignored, whereas HALCON returns the contours of the requested
            // pyramid level.
            modelContours = HHandles.Get<ShapeModel>(modelID).Contours();
        }

        public static void GetShapeModelParams(HTuple modelID, out HTuple numLevels, out HTuple angleStart, out HTuple angleExtent, out HTuple angleStep, out HTuple scaleMin, out HTuple scaleMax, out HTuple scaleStep, out HTuple metric, out HTuple minContrast)
        {
            var model = HHandles.Get<ShapeModel>(modelID);
            numLevels = model.Levels;
            angleStart = model.AngleStart;
            angleExtent = model.AngleExtent;
            angleStep = model.AngleStep;
            scaleMin = 1.0;
            scaleMax = 1.0;
            scaleStep = 0.0;
            metric = model.Metric;
            minContrast = model.MinContrast;
        }

        public static void SetShapeModelParam(HTuple modelID, HTuple genParamName, HTuple genParamValue)
        {
            var model = HHandles.Get<ShapeModel>(modelID);
            // Only "min_contrast" is accepted; HALCON also takes parameters such as "timeout".
            if (genParamName.S != "min_contrast") throw new HOperatorException("SetShapeModelParam: unknown parameter " + genParamName.S);
            model.MinContrast = genParamValue.D;
        }

        /// <summary>Origin relative to the reference point (the template domain's centre of gravity).</summary>
        public static void SetShapeModelOrigin(HTuple modelID, HTuple row, HTuple column)
        {
            var model = HHandles.Get<ShapeModel>(modelID);
            model.OriginRow = row.D;
            model.OriginCol = column.D;
        }

        public static void GetShapeModelOrigin(HTuple modelID, out HTuple row, out HTuple column)
        {
            var model = HHandles.Get<ShapeModel>(modelID);
            row = model.OriginRow;
            column = model.OriginCol;
        }

        public static void WriteShapeModel(HTuple modelID, HTuple fileName)
        {
            HHandles.Get<ShapeModel>(modelID).Write(fileName.S);
        }

        public static void ReadShapeModel(HTuple fileName, out HTuple modelID)
        {
            modelID = HHandles.Add(ShapeModel.Read(fileName.S));
        }

        /// <summary>parameters "all": names and values in the order of num_levels, angle_step,
        /// scale_step, optimization, contrast_low, contrast_high, min_size, min_contrast.</summary>
        public static void DetermineShapeModelParams(HObject template, HTuple numLevels, HTuple angleStart, HTuple angleExtent, HTuple scaleMin, HTuple scaleMax, HTuple optimization, HTuple metric, HTuple contrast, HTuple minContrast, HTuple parameters, out HTuple parameterName, out HTuple parameterValue)
        {
            // All eight parameters come back whatever the parameters argument asks for, and the
            // values come from the template and optimization alone; HALCON returns only the
            // requested ones.
            parameterName = new HTuple("num_levels", "angle_step", "scale_step", "optimization", "contrast_low", "contrast_high", "min_size", "min_contrast");
            parameterValue = ShapeModel.Determine(ShapeImage(template), optimization.S);
        }
    }
}
