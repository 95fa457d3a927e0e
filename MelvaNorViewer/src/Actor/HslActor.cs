/*
 * Runs a command as an engine action. Run checks the command's DRM gate, initialises the actor on
 * first use and checks that the command is enabled. It then passes one TalretecParameterSet
 * through GetDefault, Modify and Execute, and refreshes views only if all three succeed. The
 * public Init, GetDefault, Modify and Execute wrappers refuse to work until OnInit has set IsInit,
 * and each one forwards to a virtual hook that subclasses override. HslDlgActor builds a parameter
 * dialog from the command's DlgName and shows it during Modify, copying values between the engine
 * set and the dialog set, optionally through an IParameterSetConverter. The engine action created
 * in OnInit is disposed by ReleaseAction once the chain ends.
 */
using BriraTor;
using System;
using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Hsl.Dlg;

namespace Hsl.Actor
{
	internal class HslActor : IHslActor, IActor, IDisposable
	{
		/// <summary>
		/// Set once by OnInit. While it is true, OnInit returns early, so ActionId, SetId and the
		/// engine action are read from the command only on the first run.
		/// </summary>
		protected bool IsInit
		{
			get;
			set;
		}

		protected int ActionId
		{
			get;
			set;
		}

		protected int SetId
		{
			get;
			set;
		}

		protected TalretecAction Action
		{
			get;
			set;
		}

		private bool disposed;

		public HslActor()
		{
			IsInit = false;
			ActionId = -1;
			SetId = -1;
			Action = null;
		}

		/// <summary>
		/// Checks the command (DRM, init, enabled), then runs the engine action in three steps on
		/// one set: its defaults, the subclass's Modify (a dialog, where there is one), and Execute.
		/// Views are refreshed only after a successful run.
		/// </summary>
		public bool Run(RunEventArgs args)
		{
			HslCommand command = args.Command as HslCommand;
			if (command == null)
			{
				return false;
			}
			if (!command.IsDRMCheckExecute(GetDRMActionID()))
			{
				return false;
			}
			if (!Init(command) || !IsEnabled(command))
			{
				return false;
			}
			// A subclass that returns true here handles the command itself: Run reports success
			// without creating a set, releasing the action or refreshing views.
			if (OnPreExecute())
			{
				return true;
			}
			if (Action == null)
			{
				return false;
			}
			// A positive SetId from the command wins; otherwise the action supplies its own set
			// id. For example, a ParameterSetId of -1 or 0 falls back to Action.GetSetId().
			TalretecParameterSet set = new TalretecParameterSet(SetId > 0 ? SetId : Action.GetSetId());
			OnPreGetDefault(ref set, args);
			// The && chain short-circuits: Modify runs only after defaults load, and Execute runs
			// only when Modify returns ACT_OK. Modify takes set by ref and may replace it with the
			// dialog's set, so the disposal below acts on whichever set survived.
			bool result = GetDefault(ref set) && Modify(ref set) == (int)Hsl.Define.HslDef.HslActorResult.ACT_OK && Execute(set);
			if (set != null)
			{
				set.Dispose();
			}
			ReleaseAction();
			if (result)
			{
				if (command.IsFocusToMain && HslApp.Instance.Current != null)
				{
					HslApp.Instance.Current.FrameProxy.SetFocusMainView();
				}
				OnUpdate();
				HslApp.UpdaterManager.Update(1024, OnGetUpdatePriority(), false);
			}
			return result;
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// Guarded by disposed, so a second call does nothing; the engine action is the only
		/// resource released here.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
			{
				return;
			}
			if (disposing && Action != null)
			{
				Action.Dispose();
				Action = null;
			}
			disposed = true;
		}

		public bool Init(HslCommand command)
		{
			if (command == null)
			{
				return false;
			}
			return OnInit(command);
		}

		public bool GetDefault(ref TalretecParameterSet set)
		{
			if (!IsInit)
			{
				return false;
			}
			return OnGetDefault(ref set);
		}

		/// <summary>
		/// Returns 0 before init, so the Run chain stops without calling OnModify.
		/// </summary>
		public int Modify(ref TalretecParameterSet set)
		{
			if (!IsInit)
			{
				return 0;
			}
			return OnModify(ref set);
		}

		public bool Execute(TalretecParameterSet set)
		{
			if (!IsInit)
			{
				return false;
			}
			return OnExecute(set);
		}

		public void ReleaseAction()
		{
			if (Action != null)
			{
				Action.Dispose();
				Action = null;
			}
		}

		protected virtual bool OnPreExecute()
		{
			return false;
		}

		protected virtual bool OnInit(HslCommand command)
		{
			if (command == null)
			{
				return false;
			}
			if (IsInit)
			{
				return true;
			}
			ActionId = command.ActionId;
			SetId = command.ParameterSetId;
			if (ActionId != -1)
			{
				HslFrame current = HslApp.Instance.Current;
				if (current == null)
				{
					return false;
				}
				TalretecAction talretecAction = current.CreateAction(ActionId);
				if (talretecAction == null)
				{
					return false;
				}
				Action = talretecAction;
			}
			IsInit = true;
			return true;
		}

		protected virtual bool OnGetDefault(ref TalretecParameterSet set)
		{
			return Action.GetDefault(set);
		}

		/// <summary>
		/// With no dialog, the base hook returns 1 and leaves the set untouched.
		/// </summary>
		protected virtual int OnModify(ref TalretecParameterSet set)
		{
			return 1;
		}

		protected virtual bool OnExecute(TalretecParameterSet set)
		{
			return Action.Execute(set);
		}

		private bool IsEnabled(HslCommand command)
		{
			if (command == null)
			{
				return true;
			}
			return command.IsEnabled;
		}

		protected virtual void OnPreGetDefault(ref TalretecParameterSet set, RunEventArgs args)
		{
		}

		protected virtual void OnUpdate()
		{
		}

		protected virtual FrameWindow.UpdatePriority OnGetUpdatePriority()
		{
			return FrameWindow.UpdatePriority.Loaded;
		}

		protected virtual int GetDRMActionID()
		{
			return -1;
		}
	}
	internal abstract class HslDlgActor : HslActor
	{
		private bool isModeless;

		protected ParameterSetDlg Dlg
		{
			get;
			set;
		}

		protected IParameterSetConverter ParameterSetConverter
		{
			get;
			set;
		}

		/// <summary>
		/// Turning this on registers the dialog with the dialog manager and stores the returned
		/// object as Dlg; turning it off does not unregister. The constructor sets it to false, so
		/// nothing is registered at construction.
		/// </summary>
		protected bool IsModeless
		{
			get
			{
				return isModeless;
			}
			set
			{
				isModeless = value;
				if (value)
				{
					Dlg = (HslApp.ControlEngine.DlgManager.RegisterModeless(Dlg) as ParameterSetDlg);
				}
			}
		}

		protected TalretecParameterSet EngineSet
		{
			get;
			set;
		}

		protected HslDlgActor()
		{
			ActionId = -1;
			SetId = -1;
			IsModeless = false;
		}

		protected override bool OnGetDefault(ref TalretecParameterSet set)
		{
			bool gotDefault = base.OnGetDefault(ref set);
			// Closes and disposes the dialog only when defaults failed and a non-modeless dialog
			// is still open, because OnModify, which would otherwise close it, will not run.
			if (!(gotDefault || Dlg == null || Dlg.IsDisposed || Dlg.IsModeless))
			{
				Dlg.Close();
				Dlg.Dispose();
			}
			return gotDefault;
		}

		protected override int OnModify(ref TalretecParameterSet set)
		{
			int popupResult = OnPopup(ref set);
			// A dialog that is not modeless is closed and disposed after every popup; a modeless
			// dialog stays alive.
			if (Dlg != null && !Dlg.IsDisposed && !Dlg.IsModeless)
			{
				Dlg.Close();
				Dlg.Dispose();
			}
			return popupResult;
		}

		/// <summary>
		/// Returns 0 when there is no dialog or when it is modeless (shown without waiting), and 1
		/// only after a modal dialog returns true.
		/// </summary>
		protected virtual int OnPopup(ref TalretecParameterSet engineSet)
		{
			if (Dlg == null)
			{
				return 0;
			}
			bool hasEngineSet = true;
			if (engineSet == null)
			{
				hasEngineSet = false;
			}
			// EngineSet keeps the engine-side set for subclass hooks. A null set gives the dialog
			// a fresh set with id 0, and nothing is copied back.
			EngineSet = engineSet;
			if (hasEngineSet)
			{
				if (ParameterSetConverter == null)
				{
					Dlg.Set = engineSet;
				}
				else
				{
					Dlg.Set = ParameterSetConverter.ToDlgSet(engineSet);
				}
			}
			else
			{
				Dlg.Set = new TalretecParameterSet(0);
			}
			OnUpdateDlgSet(Dlg.Set);
			int result = 0;
			if (IsModeless)
			{
				Dlg.Show();
			}
			else
			{
				if (Dlg.ShowDialog() == true)
				{
					result = 1;
					if (hasEngineSet)
					{
						if (ParameterSetConverter == null)
						{
							// The dialog's own set becomes the caller's set through the ref
							// parameter. Clearing Dlg.Set removes the dialog's reference to it
							// before the dialog is disposed.
							engineSet = Dlg.Set;
							Dlg.Set = null;
						}
						else
						{
							TalretecParameterSet talretecParameterSet = ParameterSetConverter.ToEngineSet(Dlg.Set);
							// If conversion yields a set with a different id, the converted set
							// replaces the caller's set. With the same id, its values are merged
							// into the existing set and the temporary copy is disposed.
							if (engineSet.GetSetID() != talretecParameterSet.GetSetID())
							{
								engineSet = talretecParameterSet;
								talretecParameterSet = null;
							}
							else
							{
								engineSet.Merge(talretecParameterSet);
								talretecParameterSet.Dispose();
							}
						}
						OnUpdateEngineSet(engineSet);
					}
				}
				Dlg.Dispose();
			}
			return result;
		}

		protected virtual void OnUpdateDlgSet(TalretecParameterSet dlgSet)
		{
		}

		protected virtual void OnUpdateEngineSet(TalretecParameterSet engineSet)
		{
		}

		protected override bool OnInit(HslCommand command)
		{
			if (IsInit)
			{
				return true;
			}
			if (!base.OnInit(command))
			{
				return false;
			}
			string dlgName = command.DlgName;
			// Picks the dialog by DlgName. The print name builds the print dialog directly in
			// online-view mode. The page-list and help names are created by the factory and then
			// have Init called. Any other name goes through the factory alone. Init still succeeds
			// when no dialog was created.
			if (!(dlgName == "PrintDlg_MelvaNor"))
			{
				if (dlgName == "ShowPageListDlg" || dlgName == "ShowHelpDlg")
				{
					DlgFactory dlgFactory = new DlgFactory(HslApp.ControlEngine);
					if (dlgFactory == null)
					{
						return true;
					}
					Dlg = dlgFactory.Create(command.DlgName);
					if (Dlg == null)
					{
						return true;
					}
					(Dlg as ShowParameterSetDlg).Init();
				}
				else
				{
					DlgFactory dlgFactory = new DlgFactory(HslApp.ControlEngine);
					if (dlgFactory != null)
					{
						Dlg = dlgFactory.Create(command.DlgName);
					}
				}
			}
			else
			{
				Dlg = new PrintDlg_MelvaNor(HslApp.Instance.FrameEngine, PrintDlg_MelvaNor.PrintDlgStatus.OnlineView);
			}
			// Runs after Dlg is assigned, so an override can read it.
			ParameterSetConverter = OnCreateParameterSetConverter();
			return true;
		}

		protected virtual IParameterSetConverter OnCreateParameterSetConverter()
		{
			return null;
		}
	}
}
