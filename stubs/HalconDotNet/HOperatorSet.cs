// Stand-in for MVTec HALCON's HOperatorSet: images, regions, contours and 2-D transforms, in managed C#.
using System;

namespace HalconDotNet
{
    public static partial class HOperatorSet
    {
        public static void ReadImage(out HObject image, HTuple fileName)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void WriteImage(HObject image, HTuple format, HTuple fillColor, HTuple fileName)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void GetImageSize(HObject image, out HTuple width, out HTuple height)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void GetImagePointer1(HObject image, out HTuple pointer, out HTuple type, out HTuple width, out HTuple height)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void GenImage1(out HObject image, HTuple type, HTuple width, HTuple height, HTuple pixelPointer)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void MeanImage(HObject image, out HObject imageMean, HTuple maskWidth, HTuple maskHeight)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void RotateImage(HObject image, out HObject imageRotate, HTuple phi, HTuple interpolation)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void MirrorImage(HObject image, out HObject imageMirror, HTuple mode)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void AffineTransImage(HObject image, out HObject imageAffineTrans, HTuple homMat2D, HTuple interpolation, HTuple adaptImageSize)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void ReduceDomain(HObject image, HObject region, out HObject imageReduced)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void ChangeDomain(HObject image, HObject newDomain, out HObject imageNew)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void CropDomain(HObject image, out HObject imagePart)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void GenEmptyObj(out HObject emptyObject)
        {
            emptyObject = new HObject(new HIconic[0]);
        }

        public static void GenRectangle1(out HObject rectangle, HTuple row1, HTuple column1, HTuple row2, HTuple column2)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void GenRectangle2(out HObject rectangle, HTuple row, HTuple column, HTuple phi, HTuple length1, HTuple length2)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void Threshold(HObject image, out HObject region, HTuple minGray, HTuple maxGray)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void Union2(HObject region1, HObject region2, out HObject regionUnion)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void Difference(HObject region, HObject sub, out HObject regionDifference)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void Intersection(HObject region1, HObject region2, out HObject regionIntersection)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void AreaCenter(HObject regions, out HTuple area, out HTuple row, out HTuple column)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void Connection(HObject region, out HObject connectedRegions)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void FillUp(HObject region, out HObject regionFillUp)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void OpeningCircle(HObject region, out HObject regionOpening, HTuple radius)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void SelectShape(HObject regions, out HObject selectedRegions, HTuple features, HTuple operation, HTuple min, HTuple max)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void ShapeTrans(HObject region, out HObject regionTrans, HTuple type)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void SmallestCircle(HObject regions, out HTuple row, out HTuple column, out HTuple radius)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void Boundary(HObject region, out HObject regionBorder, HTuple boundaryType)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void GetRegionPoints(HObject region, out HTuple rows, out HTuple columns)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void AffineTransRegion(HObject region, out HObject regionAffineTrans, HTuple homMat2d, HTuple interpolate)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void SelectObj(HObject objects, out HObject objectSelected, HTuple index)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void GetContourXld(HObject contour, out HTuple row, out HTuple col)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void GenCrossContourXld(out HObject cross, HTuple row, HTuple col, HTuple size, HTuple angle)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void AffineTransContourXld(HObject contours, out HObject contoursAffineTrans, HTuple homMat2D)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void HomMat2dIdentity(out HTuple homMat2DIdentity)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void HomMat2dTranslate(HTuple homMat2D, HTuple tx, HTuple ty, out HTuple homMat2DTranslate)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void HomMat2dRotate(HTuple homMat2D, HTuple phi, HTuple px, HTuple py, out HTuple homMat2DRotate)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void VectorAngleToRigid(HTuple row1, HTuple column1, HTuple angle1, HTuple row2, HTuple column2, HTuple angle2, out HTuple homMat2D)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void VectorToHomMat2d(HTuple px, HTuple py, HTuple qx, HTuple qy, out HTuple homMat2D)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }

        public static void AffineTransPoint2d(HTuple homMat2D, HTuple px, HTuple py, out HTuple qx, out HTuple qy)
        {
            throw new NotImplementedException("HALCON stand-in: images, regions, contours and 2-D transforms");
        }
    }
}
