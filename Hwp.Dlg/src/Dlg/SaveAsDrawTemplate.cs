/*
 * Dialog that only pairs the base class with hwp_save_as_draw_template.xml and its name.
 */
using Talretec.Controls;
using Hwp.XControl;

namespace Hwp.Dlg
{
    internal sealed class SaveAsDrawTemplate : Dialog
    {
        public SaveAsDrawTemplate(Engine engine)
            : base(engine, "hwp_save_as_draw_template.xml", "SaveAsDrawTemplate")
        {
        }        
    }
}
