/*
 * Defines one data item with a caption, an enabled flag, a free tag and an image, plus an explicit
 * Dispose.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecData
    {
        string Caption { get; set; }
        bool IsEnabled { get; set; }
        object Tag { get; set; }

        void Dispose();

        ITalretecImage GetImage();

        void SetImage(ITalretecImage image);

    }
}
