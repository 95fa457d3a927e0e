/*
 * Runs the insert-object dialog and forwards the user's choice to action 53794. The action's
 * default set is read first, and its optional item 28681 holds class-id strings that the dialog is
 * told to hide. When the dialog closes with a selection, that same default set is filled with the
 * chosen class id, type, draw aspect and file path, plus the icon details for aspect 4, and then
 * executed.
 */
using System;
using System.Collections.Generic;

using AlbeNia;
using BrineVo;
using BriraTor;

using Talretec.Controls;
using Talretec.Controls.Views;

using Hcl;
using HclAppModule;

namespace Hcl.Actor.Insert
{
    internal class InsertOLEDlgActor : HclFrameActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            HclFrame frame = (HclApp.Instance.Current as HclFrame);

            InsertOLEDlg dlg = new InsertOLEDlg(frame.GetWindowHandle());

			// The action is created before the dialog is shown because its defaults supply the
			// exclusion list and become the set that is later executed.
			TalretecAction action = frame.CreateAction(53794);
			TalretecParameterSet set1 = new TalretecParameterSet(0);
			action.GetDefault(set1);
			if (set1.ItemExist(28681))
			{
				TalretecParameterArray array = new TalretecParameterArray(0);
				array = set1.GetItemArray(28681);
				List<Guid> lstExcludeClassId = new List<Guid>();
				string szClassId = string.Empty;
				for (int index = 0; index < array.GetCount(); ++index)
				{
					szClassId = array.GetString(index);
					// new Guid(string) throws FormatException for any entry that is not a
					// parseable GUID.
					lstExcludeClassId.Add(new Guid(szClassId));
				}
				dlg.SetClassIdExclude(lstExcludeClassId);
			}

			// The filter check skips a null selection, which the null check below then
			// handles.
			if (dlg.ShowDialog())
            {
                if (dlg.SelectedOLEInfo != null && DrawUtil.IsImageFilterEnabled(dlg.SelectedOLEInfo.FilePath) == false)
                {
                    HclApp.Framework.ErrorMessageUsingKey("IDS_TALRETEC_BASE_ERROR_PREVENT_BY_SECURITY");
                    dlg.Dispose();
                    return false;
                }

                if (dlg.SelectedOLEInfo == null)
                {
                    action.Dispose();
                    dlg.Dispose();
                    return false;
                }

				// Reusing the default set keeps every default item, including 28681, in what is
				// executed.
				TalretecParameterSet set = set1;

				// Guid.ToString() gives the hyphenated form without braces, so the braces are
				// added here.
				string strGUID = "{" + dlg.SelectedOLEInfo.GUID.ToString() + "}";
                // Clearing the icon path first keeps a default one from travelling with a non-icon
                // aspect; it is set again below only for aspect 4.
                set.RemoveItem(28677);
                set.SetString(28675, strGUID);
                set.SetUInt(28673, 6, dlg.SelectedOLEInfo.SelectedType);
                set.SetInt(28676, 4, dlg.SelectedOLEInfo.DrawAspect);
                set.SetString(28674, dlg.SelectedOLEInfo.FilePath);
                if (dlg.SelectedOLEInfo.DrawAspect == 4)
                {
                    set.SetString(28677, dlg.SelectedOLEInfo.IconPath);
                    set.SetInt(28678, 4, dlg.SelectedOLEInfo.IconMM);
                    set.SetInt(28679, 4, dlg.SelectedOLEInfo.IconWidth);
                    set.SetInt(28680, 4, dlg.SelectedOLEInfo.IconHeight);
                }

                action.Execute(set);
            }
            // Reached after a cancelled dialog as well as after execution.
            action.Dispose();
            action = null;

            dlg.Dispose();
            dlg = null;

            // Every path returns false, whether or not the action ran.
            return false;
        }
    }
}
