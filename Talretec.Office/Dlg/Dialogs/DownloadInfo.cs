using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// One file the contents store page downloaded. category is the name of a
    /// Framework.AssetCategory (HWP_FORM, HCELL_FORM, CLIPART...).
    /// </summary>
    public class DownloadInfo
    {
        public string id;
        public string category;
        public string title;
        public string fileName;
        public string savePath;

        /// <summary>
        /// A form (template) of an app, which is opened after downloading.
        /// </summary>
        public bool IsForm
        {
            get { return category != null && category.EndsWith("_FORM"); }
        }

        /// <summary>
        /// The downloads of the store page's notice: a JSON object or an array of them with the
        /// members named as the fields. Text that is not such JSON gives an empty list.
        /// </summary>
        public static IList<DownloadInfo> Parse(string json)
        {
            List<DownloadInfo> result = new List<DownloadInfo>();
            if (string.IsNullOrEmpty(json))
            {
                return result;
            }

            try
            {
                JToken token = JToken.Parse(json);
                if (token.Type == JTokenType.Array)
                {
                    foreach (JToken item in token)
                    {
                        if (item.Type == JTokenType.Object)
                        {
                            result.Add(item.ToObject<DownloadInfo>());
                        }
                    }
                }
                else if (token.Type == JTokenType.Object)
                {
                    result.Add(token.ToObject<DownloadInfo>());
                }
            }
            catch (JsonException)
            {
                result.Clear();
            }
            return result;
        }
    }
}
