/*
 * Resolves images by file name and strings by id for an add-in.
 */
namespace Talretec.Foundation.Interface
{
    public interface IAddinAdapter
    {
        ITalretecImage GetImage(string fileName);
        string GetString(string id);
    }
}
