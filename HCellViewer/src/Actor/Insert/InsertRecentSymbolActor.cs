/*
 * Inserts a symbol through action 53793, then returns focus to the main view. It uses the newest
 * entry of this app's recent-symbol list when there is one. Otherwise it uses whatever the user
 * picks in the symbol dialog, opened on the current font.
 */
using System.Collections.Generic;

using Talretec.Controls;

using Hcl;

using BriraTor;
using Talretec.Office.Dlg;

namespace Hcl.Actor.Insert
{
	internal class InsertRecentSymbolActor : HclFrameActor
	{
		protected override bool OnRun(RunEventArgs args)
		{
			List<string> symbollist = HclApp.RecentManager.GetRecentSymbols(HclDlgApp.PathManager.AppName);
			HclFrame frame = HclApp.Instance.Current as HclFrame;
			if (frame == null)
				return false;

			HclAppModule.UIHelper helper = frame.GetUIHelper() as HclAppModule.UIHelper;
			if (helper == null)
				return false;
			string name = helper.GetCurrentFont();

			TalretecParameterSet set = new TalretecParameterSet(1096);
			// A null or empty recent list falls back to the dialog. Cancelling it, or closing it
			// without item 0, returns false before any action runs.
			if (symbollist == null || symbollist.Count < 1)
			{
				InsertSymbolDlg dlg = new InsertSymbolDlg(HclDlgApp.ControlEngine);
				dlg.Set = new TalretecParameterSet(0);
				dlg.SetFont(name);
				if (dlg.ShowDialog() == true)
				{
					if (dlg.Set.ItemExist(0))
						set.SetString(16385, dlg.Set.GetString(0));
					else
					{
						dlg.Dispose();
						dlg = null;
						return false;
					}
				}
				else
				{
					dlg.Dispose();
					dlg = null;
					return false;
				}
				dlg.Dispose();
				dlg = null;
			}
			else
				set.SetString(16385, symbollist[0]);

			bool bRet = HclAppModule.HclActionManager.GetInstance().ExecuteAction(Marker, 53793, set);

			set.Dispose();
			set = null;

			if (frame != null)
				frame.FrameProxy.SetFocusMainView();

			// Carries the action manager's result unchanged.
			return bRet;
		}
	}
}
