/*
 * Extends the common body with a link to its hosting workspace.
 */
namespace Talretec.Foundation.Interface
{
    public interface ITalretecWorkspaceBody : ITalretecCommonBody
    {
        ITalretecAddonWorkspace ParentWorkspace { get; set; }
    }
}
