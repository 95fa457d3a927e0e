/*
 * Hwp office framework for dialogs. It registers Hwp-specific image resource keys on top of the
 * base map and intercepts two modal dialog keys, the OLE insert and paste-special dialogs. For
 * those two it runs local WinForms-style dialogs, which read their input from and write their
 * results back into the caller's TalretecParameterSet under fixed item ids. The equation editor is
 * reached through reflection on a separately shipped assembly and is always executed on the WPF
 * application dispatcher thread. Every other modal key falls through to the base framework
 * unchanged.
 */
using System;
using System.Collections.Generic;
using AlbeNia;
using BrineVo;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Office.Dlg;
using Hwp.XControl;
using System.Windows.Threading;
using System.Reflection;

namespace Hwp.Dlg
{
    public class HwpDlgOfficeFramework : HwpDlgBaseOfficeFramework
    {
        public HwpDlgOfficeFramework()
        {
        }

        /// <summary>
        /// Base entries are added first, then each Hwp key is mapped to a path relative to the
        /// resource root. Most paths sit under Hwp, the two bullet entries under Common\Bullet. One
        /// entry, IDS_EPOST_URL, points at an XML file rather than an image but is stored in the
        /// same map.
        /// </summary>
        protected override void InitImageMap()
        {
		    base.InitImageMap();

            imageMap.Add("IDB_PRSNT_PREVIEW0", @"Hwp\prsnt0.bmp");
            imageMap.Add("IDB_PRSNT_PREVIEW1", @"Hwp\prsnt1.bmp");
            imageMap.Add("IDB_STYLE_TYPE_EX", @"Hwp\styletype2.bmp");
            imageMap.Add("IDB_NOTLOAD", @"Hwp\noload.bmp");
            imageMap.Add("IDB_AUTO_SCROLL_ALL", @"Hwp\scroll-a.bmp");
            imageMap.Add("IDB_AUTO_SCROLL_HOR", @"Hwp\scroll-h.bmp");
            imageMap.Add("IDB_AUTO_SCROLL_VER", @"Hwp\scroll-v.bmp");
            imageMap.Add("IDB_DEFAULTBMP", @"Hwp\defaultb.bmp");
            imageMap.Add("IDB_STYLE_TYPE", @"Hwp\styletype.bmp");

            imageMap.Add("IDI_QUICK_MARK_1", @"Hwp\quick_ma1.ico");
            imageMap.Add("IDI_QUICK_MARK_2", @"Hwp\quick_ma2.ico");
            imageMap.Add("IDI_QUICK_MARK_3", @"Hwp\quick_ma3.ico");

            imageMap.Add("IDB_VIDEO_PLAY", @"Hwp\PlayButton.png");

            imageMap.Add("IDB_PRESENT_NEXTPAGE", @"Hwp\present_nextpage.png");
            imageMap.Add("IDB_PRESENT_PREVPAGE", @"Hwp\present_prevpage.png");
            imageMap.Add("IDB_PRESENT_FREEDRAW", @"Hwp\present_freedraw.png");
            imageMap.Add("IDB_PRESENT_SCROLLMODE", @"Hwp\present_scrollmode.png");
            imageMap.Add("IDB_PRESENT_PAGEMODE", @"Hwp\present_pagemode.png");
            imageMap.Add("IDB_PRESENT_ZOOMMODE", @"Hwp\present_zoommode.png");
            imageMap.Add("IDB_PRESENT_CHANGEDISP", @"Hwp\present_dispchange.png");
            imageMap.Add("IDB_PRESENT_PAGEVIEW_FOLD", @"Hwp\present_fold_slider.png");
            imageMap.Add("IDB_PRESENT_PAGEVIEW_UNFOLD", @"Hwp\present_unfold_slider.png");
            imageMap.Add("IDB_PRESENT_PIN_CHECK", @"Hwp\present_pin_checked.png");
            imageMap.Add("IDB_PRESENT_PIN_UNCHECK", @"Hwp\present_pin_unchecked.png");
            imageMap.Add("IDB_PRESENT_CLOSE_SLIDER", @"Hwp\present_close_slider.png");

            imageMap.Add("IDB_HANDLE_CORNER", @"Hwp\handle_lefttop.png");
            imageMap.Add("IDB_HANDLE_SIDE", @"Hwp\handle_width.png");
            imageMap.Add("IDB_BASE_HANDLE_CORNER", @"Hwp\handle_base_lefttop.png");
            imageMap.Add("IDB_BASE_HANDLE_SIDE", @"Hwp\handle_base_width.png");
            imageMap.Add("IDB_ROTATE_HANDLE", @"Hwp\handle_rotation_edgeknob.png");
            imageMap.Add("IDB_ROTATE_CENTER", @"Hwp\handle_rotation_center.png");
            imageMap.Add("IDB_CONNECT_HANDLE", @"Hwp\handle_connectedknob.png");
            imageMap.Add("IDB_CONNECTLINE_HANDLE", @"Hwp\handle_line.png");       
            imageMap.Add("IDB_CONNECT_CTRL_HANDLE", @"Hwp\handle_adjustknob.png");
            imageMap.Add("IDB_CONNECT_SITE_HANDLE", @"Hwp\handle_connectionsiteknob.png");
            imageMap.Add("IDB_CONNECT_DOCK_HANDLE", @"Hwp\handle_dockconnectionsiteknob.png");
            imageMap.Add("IDB_DISABLED_HANDLE", @"Hwp\handle_disable.png");
            imageMap.Add("IDR_MAINFRAME", @"Hwp\HWPFrame.ico");
            imageMap.Add("IDB_NONE_BULLET", @"Common\Bullet\none_bullet.png");
            imageMap.Add("IDB_EMPTY_BULLET", @"Common\Bullet\empty_bullet.png");

            //insert_image 
            imageMap.Add("IDB_NOIMAGE_LARGE", @"Hwp\nonimage_l.png");
            imageMap.Add("IDB_NOIMAGE_SMALL", @"Hwp\nonimage_s.png");
            imageMap.Add("IDB_WARNING_THUMBNAIL", @"Hwp\sm_warning.png");

            imageMap.Add("IDB_CARET_ENGLISH", @"Hwp\caret_english_icon.png");
            imageMap.Add("IDB_CARET_KOREAN", @"Hwp\caret_korean_icon.png");

            imageMap.Add("IDB_TEXTBOX_LINKED_NEXT", @"Hwp\textbox_connect_01.png");
            imageMap.Add("IDB_TEXTBOX_LINKED_PREV", @"Hwp\textbox_connect_02.png");

            imageMap.Add("IDB_EPOST_01B", @"Hwp\svfr04_imgServiceInfo01_b.gif");
            imageMap.Add("IDB_EPOST_01F", @"Hwp\svfr04_imgServiceInfo01_f.gif");
            imageMap.Add("IDB_EPOST_02B", @"Hwp\svfr04_imgServiceInfo02_b.gif");
            imageMap.Add("IDB_EPOST_02F", @"Hwp\svfr04_imgServiceInfo02_f.gif");
            imageMap.Add("IDB_EPOST_03FB", @"Hwp\svfr04_imgServiceInfo03_fb.gif");
            imageMap.Add("IDS_EPOST_URL", @"Hwp\hangulepost_htm.xml");

            imageMap.Add("IDB_EQ_MACRO", @"Hwp\sm_eqmacro.png");
		}

		/// <summary>
		/// Only the exact keys "InsertOleDlg" and "PasteSpecialDlg" are handled here, and the
		/// comparison is case-sensitive. For those keys, engineSet is filled in place and the
		/// result is whether the user confirmed. The marker argument is only forwarded to the base.
		/// </summary>
		public override bool ShowModal(string key, ref TalretecParameterSet engineSet, IntPtr hParent, IntPtr? marker)
        {
            if (key == "InsertOleDlg")
            {
                return ShowInsertOleDlg(hParent, ref engineSet);
            }
            else if (key == "PasteSpecialDlg")
            {
                return ShowPasteSpecialDlg(hParent, ref engineSet);
            }
            return base.ShowModal(key, ref engineSet, hParent, marker);
        }

        /// <summary>
        /// Matches RunEqEditorFunc so that it can be marshalled through Dispatcher.Invoke.
        /// </summary>
        delegate bool RunEqEditorDelegate(CEqDataSet managedSet, IntPtr hParent);
        /// <summary>
        /// Loads EqEditor.dll from the executable directory and creates an EqEditor.EqEditor
        /// instance by reflection. It then calls its Run method with the data set, parent window
        /// and current application mode. Returns false if the type or the instance cannot be
        /// obtained; otherwise it returns whatever bool Run returns.
        /// </summary>
        private bool RunEqEditorFunc(CEqDataSet managedSet, IntPtr hParent)
        {
            bool bRet = false;

            System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFile(PathManager.ExeDir + "EqEditor.dll");
            if (assembly != null)
            {
                Type t = assembly.GetType("EqEditor.EqEditor");
                if (t != null)
                {
                    object obj = Activator.CreateInstance(t);
                    if (obj != null)
                    {
                        MethodInfo mi = t.GetMethod("Run");
                        // The application mode is passed as a third argument, so the Run method
                        // being invoked must accept three parameters in this order.
                        int mode = HwpEngineWrapper.HwpEngineSiteCli.GetInstance().GetApplicationMode();
                        bRet = (bool)mi.Invoke(obj, new object[] { managedSet, hParent, mode });
                    }
                }
            }

            return bRet;
        }
        /// <summary>
        /// Runs the editor synchronously whichever thread calls it.
        /// </summary>
        public override bool RunEqEditor(CEqDataSet managedSet, IntPtr hParent)
        {
            bool bRet = false;
            // On the UI thread the editor runs directly. Going through Dispatcher.Invoke from the
            // UI thread itself would only re-enter the same thread.
            if (System.Windows.Application.Current.Dispatcher.CheckAccess() == true)
                bRet = this.RunEqEditorFunc(managedSet, hParent);
            else
            {
                RunEqEditorDelegate dg = new RunEqEditorDelegate(this.RunEqEditorFunc);
                // Dispatcher.Invoke blocks the calling thread until the delegate has run on the UI
                // thread at SystemIdle priority, which is after pending higher-priority work
                // there.
                Object rValue = System.Windows.Application.Current.Dispatcher.Invoke(dg, DispatcherPriority.SystemIdle, new Object[] { managedSet, hParent });
                // A null or non-bool result leaves bRet at false.
                if (rValue != null && rValue is bool)
                    bRet = (bool)rValue;
            }
            return bRet;
        }

        /// <summary>
        /// Shows the insert-object dialog with the class ids the engine asked to exclude. On
        /// confirmation, the selection is written into engineSet, unless the selected file's image
        /// filter is disabled; in that case a security error is shown and false is returned. The
        /// dialog is disposed on each exit path.
        /// </summary>
        private bool ShowInsertOleDlg(IntPtr hParent, ref TalretecParameterSet engineSet)
        {
            var dlg = new InsertOLEDlg(hParent);
            var clsids = new List<Guid>();

            // Item 0x4009 must be present in engineSet; each string in it becomes one excluded
            // Guid.
            OnGetExcludeClsids(engineSet, clsids);
            dlg.SetClassIdExclude(clsids);

            var ret = dlg.ShowDialog();
            if (ret)
            {
                // A confirmed dialog can still end as a refusal here, and engineSet is then left
                // untouched.
                if (!DrawUtil.IsImageFilterEnabled(dlg.SelectedOLEInfo.FilePath)) {
                    Engine.Framework.ErrorMessageUsingKey("IDS_TALRETEC_BASE_ERROR_PREVENT_BY_SECURITY");
                    dlg.Dispose();
                    return false;
                }
                OnOleInfoToParameterSet(dlg.SelectedOLEInfo, ref engineSet);
            }

            dlg.Dispose();
            return ret;
        }

        /// <summary>
        /// Builds the paste-special list from two fixed entries followed by the formats supplied in
        /// engineSet. The caption is replaced only when a non-empty string resource exists. On
        /// confirmation the chosen paste info is written back into engineSet.
        /// </summary>
        private bool ShowPasteSpecialDlg(IntPtr hParent, ref TalretecParameterSet engineSet)
        {
            var dlg = new PasteSpecialOLEDlg(hParent);
            var formats = new List<ClipboardFormat>();

            OnParameterSetToClipboardFormats(engineSet, formats);
            // The two fixed entries are added before the engine's formats, so they come first in
            // the dialog's list. They are also the only entries passed true for the fourth flag.
            dlg.AddFormat(ClipboardFormat.EmbeddedObject, 8u, "%s", true, false);
            dlg.AddFormat(ClipboardFormat.LinkSource, 4u, "%s", true, true);
            foreach (ClipboardFormat f in formats)
            {
                dlg.AddFormat(f.ClipboardFormatId, f.tymed, f.description, false, false);
            }

            // If the lookup returns null or an empty string, the dialog keeps the caption it
            // already has.
            string title = Engine.StringManager.GetString("IDS_PasteSpecialDlg", false);
            if (!string.IsNullOrEmpty(title))
            {
                dlg.SetCaption(title);
            }

            bool ret = dlg.ShowDialog();
            if (ret)
            {
                OnOlePasteInfoToParameterSet(dlg.SelectedOLEInfo, ref engineSet);
                dlg.Dispose();
                return true;
            }

            dlg.Dispose();
            return ret;
        }

        /// <summary>
        /// Writes the insert-object result under item ids 0x4000 to 0x4007. SelectedType goes to
        /// 0x4000. Types 1 and 2 store the file path in 0x4002; any other type stores the class id
        /// in 0x4001 instead. The icon fields are written only for the icon aspect.
        /// </summary>
        private void OnOleInfoToParameterSet(OLEInfo oleInfo, ref TalretecParameterSet set)
        {
            set.SetUInt(0x4000, 6, oleInfo.SelectedType);
            if (oleInfo.SelectedType == 2)
            {
                set.SetString(0x4002, oleInfo.FilePath);
            }
            else if (oleInfo.SelectedType == 1)
            {
                set.SetString(0x4002, oleInfo.FilePath);
            }
            else
            {
                // Guid.ToString() yields the bare hyphenated form, so wrapping it gives, for
                // example, "{00000000-0000-0000-0000-000000000000}" in registry style.
                string guid = "{" + oleInfo.GUID.ToString() + "}";
                set.SetString(0x4001, guid);
            }

            // The aspect is always stored, even when the icon items below are not.
            set.SetInt(0x4003, 4, oleInfo.DrawAspect);
            if (oleInfo.DrawAspect == 4)//DVASPECT_ICON
            {
                set.SetString(0x4004, oleInfo.IconPath);
                set.SetInt(0x4005, 4, oleInfo.IconMM);
                set.SetInt(0x4006, 4, oleInfo.IconWidth);
                set.SetInt(0x4007, 4, oleInfo.IconHeight);
            }
        }

        /// <summary>
        /// Paste counterpart of OnOleInfoToParameterSet, using ids 0x7003 to 0x700a. Type,
        /// clipboard format, format name and aspect are always written; icon path, mode and size
        /// are written only for the icon aspect.
        /// </summary>
        private void OnOlePasteInfoToParameterSet(OLEPasteInfo oleInfo, ref TalretecParameterSet set)
        {
            set.SetUInt(0x7003, 8, oleInfo.SelectedType);
            set.SetUInt(0x7009, 8, oleInfo.ClipboardFormat);
            set.SetString(0x700a, oleInfo.FormatName);

            set.SetUInt(0x7004, 8, oleInfo.DrawAspect);
            if (oleInfo.DrawAspect == 4)//DVASPECT_ICON
            {
                set.SetString(0x7005, oleInfo.IconPath);
                set.SetInt(0x7006, 4, oleInfo.IconMM);
                set.SetInt(0x7007, 4, oleInfo.IconWidth);
                set.SetInt(0x7008, 4, oleInfo.IconHeight);
            }
        }

        /// <summary>
        /// Appends to clsIds rather than replacing its contents. A string that Guid cannot parse
        /// makes the constructor throw a FormatException.
        /// </summary>
        private void OnGetExcludeClsids(TalretecParameterSet set, List<Guid> clsIds)
        {
            TalretecParameterArray array = set.GetItemArray(0x4009);
            for (int i = 0; i < array.GetCount(); i++)
            {
                string value = array.GetString(i);
                clsIds.Add(new Guid(value));
            }
        }

        /// <summary>
        /// Items 0x7000, 0x7001 and 0x7002 are read as parallel arrays: index i of each forms one
        /// ClipboardFormat. The count is taken from 0x7000 alone, so the other two arrays must be
        /// at least that long.
        /// </summary>
        private void OnParameterSetToClipboardFormats(TalretecParameterSet set, List<ClipboardFormat> clipboardFormats)
        {
            TalretecParameterArray arrayClipboardFormat = set.GetItemArray(0x7000);
            TalretecParameterArray arrayTymed = set.GetItemArray(0x7001);
            TalretecParameterArray arrayDescription = set.GetItemArray(0x7002);

            // With three ids in 0x7000, three formats are appended in array order, and the dialog
            // later lists them in that same order.
            int count = arrayClipboardFormat.GetCount();
            for (int i = 0; i < count; ++i)
            {
                ClipboardFormat format = new ClipboardFormat();
                format.ClipboardFormatId = (uint)arrayClipboardFormat.GetUInt(i);
                format.tymed = (uint)arrayTymed.GetUInt(i);
                format.description = arrayDescription.GetString(i);
                clipboardFormats.Add(format);
            }
        }
    }
}
