using Talretec.Controls;

namespace Hcl.Dialog
{
    /// <summary>
    /// The picture compress dialog of PictureCompressDlgActor, over the action's parameter set as
    /// the engine gives its defaults: OK runs the action with them, Cancel runs nothing.
    /// </summary>
    internal class PictureCompressDlg : HclParameterSetDlg
    {
        public PictureCompressDlg(Engine engine)
            : base(engine, "hcell_picture_compress_dlg.xml")
        {
        }
    }
}
