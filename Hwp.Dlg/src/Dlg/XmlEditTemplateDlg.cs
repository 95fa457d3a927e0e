/*
 * Defines the XML template dialogs: editing a template, renaming a group, naming a new group, and
 * choosing a template. Each class passes its layout file and name to the base. Only XmlTemplateDlg
 * adds an override, which gives the group-name tree a one-image data source when that tree is
 * initialized.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Hwp.XControl;

namespace Hwp.Dlg
{
    internal sealed class XmlEditTemplateDlg : Hwp.XControl.Dialog
    {
        public XmlEditTemplateDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_xml_edit_template_dlg.xml", "XmlEditTemplateDlg")
        {
        }
    }

    internal sealed class XmlGroupNameChangeDlg : Hwp.XControl.Dialog
    {
        public XmlGroupNameChangeDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_xml_group_name_change_dlg.xml", "XmlGroupNameChangeDlg")
        {
        }
    }

    internal sealed class XmlNewGroupNameDlg : Hwp.XControl.Dialog
    {
        public XmlNewGroupNameDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_xml_new_group_name_dlg.xml", "XmlNewGroupNameDlg")
        {
        }
    }


    internal sealed class XmlTemplateDlg : Hwp.XControl.Dialog
    {
        public XmlTemplateDlg(Talretec.Controls.Engine engine)
            : base(engine, "hwp_xml_template_dlg.xml", "XmlTemplateDlg")
        {
        }

        protected override void OnInitControl(Talretec.Controls.Views.View view)
        {
            // Only a control with this id that is an XTreeView gets the source. Any other view
            // type is left untouched.
            if (view.Id == "IDC_XML_GROUPNAME")
            {
                XTreeView tree = view as XTreeView;
                if (tree != null)
                {
                    DataSource data = new DataSource(Engine);
                    // The single entry has empty text and the group tree image, so it is the only
                    // image in the tree's source.
                    data.Add(new Data("", Engine.ImageManager.GetImage("xmlgrouptree.png")));
                    tree.DataSource = data;
                }
            }
        }
    }

}
