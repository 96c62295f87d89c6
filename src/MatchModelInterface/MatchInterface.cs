/*
 * Declares the contracts between a host and a match module. Grab is a delegate that returns an
 * HObject image. The small interfaces cover module naming, running the algorithm on an image with
 * an ImageControl to get result points, loading parameters and template images, setting the model
 * centre and parameters, live grabbing and saving register images.
 */
using System.Collections.Generic;
using HalconDotNet;
using ImageControl;

namespace MatchModelInterface.MatchInterface
{
    /// <summary>
    /// 相机取图
    /// </summary>
    public delegate HObject Grab();

    /// <summary>
    /// 模块信息
    /// </summary>
    public interface IModuleInformation
    {
        string GetName();
        string GetInformation();
    }

    /// <summary>
    /// 算法
    /// </summary>
    public interface IAlgorithmInterface
    {
        /// <summary>
        /// Success is returned as bool and the points come back through resultPoints; ROIToCenter
        /// is false unless the caller passes it.
        /// </summary>
        bool RUN(HObject image, LorvoniaImageControl.ImageControl control, out List<LorvoniaPoint> resultPoints, bool ROIToCenter = false);
        bool LoadParms(string path, string name);
    }

    /// <summary>
    /// 设置模板中心
    /// </summary>
    public interface ISetModelCenter
    {
        void SetModelCenter();
    }

    /// <summary>
    /// 加载模板图像
    /// </summary>
    public interface ILoadTempImage
    {
        bool loadTemplateImage(out HObject image);
    }

    /// <summary>
    /// 参数设置
    /// </summary>
    public interface ISetParameter
    {
        void SetSetParameter();
        bool Save();
    }

    /// <summary>
    /// 实时取图
    /// </summary>
    public interface IStartGrab
    {
        void StartGrab(bool isGrab);
    }

    /// <summary>
    /// 保存注册图像
    /// </summary>
    public interface ISaveRegisterImage
    {
        void SaveRegisterImage(HObject image);
    }
}
