/*
 * Declares the adapter through which add-ons fetch images and strings.
 */
namespace Talretec.Foundation.Interface
{
    public interface IAddonAdapter
    {
        ITalretecImage GetImage(string fileName);
        string GetString(string id);
    }
}
