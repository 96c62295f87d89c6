/*
 * Data types for the shape model: search parameters, creation parameters, index names for
 * automatic parameters, and edge-measurement options for arcs. findModelParameter is the only
 * struct here marked Serializable, and BinaryFormatter refuses types without that mark.
 */
using System;
using System.Drawing;
using HalconDotNet;
using ImageControl.ROI;

namespace Geometry.类
{
    /// <summary>
    /// 模板查找参数（角度单位：度）
    /// </summary>
    [Serializable]
    public struct findModelParameter
    {
        public HTuple angleStart;
        public HTuple angleExtent;
        public HTuple minScore;
        public HTuple maxOverlap;
        public HTuple greediness;
        public HTuple minContrast;
        /// <summary>
        /// ROIRect and HTuple are classes, so copying this struct shares the same rectangle and
        /// tuples instead of duplicating them.
        /// </summary>
        public ROIRect FindROI;
        public PointF modelCenterOfGravity;
        public double angleOffest;
    }

    /// <summary>
    /// 创建模板参数
    /// </summary>
    public struct modelParameter
    {
        public HTuple angleStart;
        public HTuple angleExtent;
        public HTuple angleStep;
        public HTuple contrastMin;
        public HTuple contrastMax;
        public HTuple minSize;
        public HTuple minContrast;
        public HTuple numLevels;
        public HTuple optimization;
        public HTuple metric;
    }

    /// <summary>
    /// 自动参数（DetermineShapeModelParams 的输出顺序）
    /// </summary>
    public enum modelParameters
    {
        /// <summary>
        /// Members are numbered 0 to 7 in declaration order, matching positions in that output.
        /// </summary>
        num_levels,
        angle_step,
        scale_step,
        optimization,
        contrast_low,
        contrast_high,
        min_size,
        min_contrast
    }

    /// <summary>
    /// 边缘点选择
    /// </summary>
    public enum edgePointSelect
    {
        /// <summary>
        /// 全部 is 0 and is therefore the value of a default-initialised field, as it also is in
        /// edgeDir.
        /// </summary>
        全部,
        第一,
        最后
    }

    /// <summary>
    /// 边缘方向
    /// </summary>
    public enum edgeDir
    {
        全部,
        黑到白,
        白到黑
    }

    /// <summary>
    /// 圆弧测量参数
    /// </summary>
    public struct measureParStruct
    {
        public double measureCenterX;
        public double measureCenterY;
        public double measureRadiu;
        public double MeasureThreshold;
        public edgePointSelect MeasureEdgePointSelect;
        public edgeDir MeasureTransition;
        public double MinScore;
    }
}
