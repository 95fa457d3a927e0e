/*
 * Holds one thumbnail's title path, its image path and its rotation angle as public fields set by
 * the constructor.
 */
namespace Hocr.View
{
    public class ThumbnailInfo
    {
        public string PathForTitle;
        public string Path;
        public double RotateAngle;

        public ThumbnailInfo(string pathForTitle, string path, double rotateAngle)
        {
            this.PathForTitle = pathForTitle;
            this.Path = path;
            this.RotateAngle = rotateAngle;
        }
    }
}
