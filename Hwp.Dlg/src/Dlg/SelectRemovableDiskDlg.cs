/*
 * Builds the removable-disk selection dialog from hwp_select_removable_disk_dlg.xml; OnInitControl
 * gives only IDC_REMOVABLE_DISK_LIST a data source of four drive images.
 */
using Talretec.Controls;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Foundation.Interface;
using BriraTor;

namespace Hwp.Dlg
{
    internal sealed class SelectRemovableDiskDlg : Hwp.XControl.Dialog 
    {
        public SelectRemovableDiskDlg(Engine engine) : base(engine, "hwp_select_removable_disk_dlg.xml", "SelectRemovableDiskDlg")
        {
        }

        protected override void OnInitControl(View view)
        {
            switch (view.Id)
            {
                case "IDC_REMOVABLE_DISK_LIST":
                    {
                        DataSource data = new DataSource(Engine);

                        // Four empty-text entries are added in a fixed order, floppy, disk, CD,
                        // then network drive; reordering these lines changes which image sits at
                        // each position in the source.
                        data.Add(new Data("", (Image)Engine.ImageManager.GetImage("dlg_floppy_drive.png")));
                        data.Add(new Data("", (Image)Engine.ImageManager.GetImage("dlg_disk_drive.png")));
                        data.Add(new Data("", (Image)Engine.ImageManager.GetImage("dlg_cd_drive.png")));
                        data.Add(new Data("", (Image)Engine.ImageManager.GetImage("dlg_network_drive.png")));
                        SetControlDataSource(view.Id, data);
                        break;
                    }
            }
        }
    }
}
