/*
 * Extends the common body with a link to its hosting dialog.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecDialogBody : ITalretecCommonBody
    {
        ITalretecAddonDialog ParentDialog { get; set; }
    }
}
