using System.Collections.Generic;
using System.Drawing.Imaging;
using System.Text;
using Talretec.Controls.Manager;

namespace Talretec.Office.Util
{
    /// <summary>
    /// File dialog filters for images.
    /// </summary>
    public static class ImageFilterUtil
    {
        /// <summary>
        /// The open-dialog filter of the image formats the loaded decoders read: first all of
        /// them together (labelled IDS_AllImageFileFilter), then one entry per format, as
        /// "label|*.a;*.b|label|*.c".
        /// </summary>
        public static string GetLoadedImageFilter(StringManager stringManager)
        {
            List<string> allPatterns = new List<string>();
            StringBuilder formats = new StringBuilder();

            foreach (ImageCodecInfo decoder in ImageCodecInfo.GetImageDecoders())
            {
                if (string.IsNullOrEmpty(decoder.FilenameExtension))
                {
                    continue;
                }

                string patterns = decoder.FilenameExtension.ToLowerInvariant();
                allPatterns.Add(patterns);
                formats.AppendFormat("|{0} ({1})|{1}", decoder.FormatDescription, patterns);
            }

            string all = string.Join(";", allPatterns);
            string label = stringManager != null ? stringManager.GetString("IDS_AllImageFileFilter", false) : string.Empty;
            if (string.IsNullOrEmpty(label))
            {
                label = all;
            }
            else
            {
                label = string.Format("{0} ({1})", label, all);
            }

            return label + "|" + all + formats.ToString();
        }
    }
}
