using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using BrineVo;
using BriraTor;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Office.Util;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// The framework object of an office app: what the native engines call back through
    /// SiteCreator.CreateOfficeFrameworkSite (messages, progress, menus, options, recent files,
    /// actions and the parameter-set dialogs) and the string site of the native dialogs. An app
    /// derives from it to run its actions and to create its own dialogs.
    /// </summary>
    public class OfficeFramework : Framework, IOfficeFrameworkSiteCli, AlbeNia.IStringSiteCli
    {
        /// <summary>
        /// The modeless parameter-set dialogs that are open, by key.
        /// </summary>
        private readonly Dictionary<string, ParameterSetDlg> modelessDlgs = new Dictionary<string, ParameterSetDlg>();

        #region Messages and resources

        /// <summary>
        /// An information message box (the same as InfoMessage).
        /// </summary>
        public int InformationMessage(string msg, string title = "", int type = 0, IntPtr? owner = null, int autoCloseSecond = 0, string dontAgainKey = "")
        {
            return InfoMessage(msg, title, type, owner, autoCloseSecond, dontAgainKey);
        }

        /// <summary>
        /// The cursor file of name (e.g. "ObjectDragCopy" gives ObjectDragCopy.cur): the skin's
        /// cursor when it has one, else the common one. The file may not exist.
        /// </summary>
        /// <summary>
        /// Asks the product certification of the native utility whether the product runs as a trial.
        /// </summary>
        public override bool IsTrialProduct()
        {
            using (TalretecCertificationProxy certification = new TalretecCertificationProxy())
            {
                return certification.IsTrialProduct();
            }
        }

        public virtual string GetCursorPathName(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return "";
            }
            string fileName = name + ".cur";
            string skinPath = Engine.PathManager.SkinCursorPath + fileName;
            if (System.IO.File.Exists(skinPath))
            {
                return skinPath;
            }
            return Engine.PathManager.CursorDir + fileName;
        }

        #endregion

        #region Progress

        /// <summary>
        /// A progress dialog for a job of the native engine; progressEngineSite is its native
        /// IProgressEngineSite (IntPtr.Zero when it has none).
        /// </summary>
        public bool ProgressDlg(int progressId, string msg, string title, int val, IntPtr progressEngineSite)
        {
            return ProgressDlg(progressId, msg, title, val, CreateProgressEngineSite(progressId, progressEngineSite));
        }

        /// <summary>
        /// The progress dialog of a job whose site also confirms the end (IProgressOkEngineSite);
        /// the dialog closes with the job the same way.
        /// </summary>
        public bool ProgressOkDlg(int progressId, string msg, string title, int val, IntPtr progressEngineSite)
        {
            return ProgressDlg(progressId, msg, title, val, CreateProgressEngineSite(progressId, progressEngineSite));
        }

        public bool ProgressDlgUsingKey(int progressId, string msgKey, string titleKey, int val, IntPtr progressEngineSite)
        {
            return ProgressDlgUsingKey(progressId, msgKey, titleKey, val, CreateProgressEngineSite(progressId, progressEngineSite));
        }

        /// <summary>
        /// Only a new dialog (id -1) takes a site; an update of an open one passes none.
        /// </summary>
        private ProgressDlg.IProgressEngineSite CreateProgressEngineSite(int progressId, IntPtr progressEngineSite)
        {
            if (progressId != -1)
            {
                return null;
            }
            return new NativeProgressEngineSite(progressEngineSite);
        }

        #endregion

        #region Menus

        /// <summary>
        /// tag is the native menu data of the caller; it travels with the menu as its Tag.
        /// </summary>
        public void PopupMenu(int id, Rect rect, ulong style, IntPtr? hMenu, IntPtr? tag)
        {
            Talretec.Controls.IContextMenuData data = null;
            if (tag.HasValue && tag.Value != IntPtr.Zero)
            {
                data = new NativeContextMenuData(tag.Value);
            }
            PopupMenu(id, rect, style, hMenu, data);
        }

        /// <summary>
        /// placementMode is the number of a System.Windows.Controls.Primitives.PlacementMode.
        /// </summary>
        public void PopupPlacementMenu(int id, int placementMode, int x, int y, ulong style, IntPtr? hMenu)
        {
            PopupPlacementMenu(id, (PlacementMode)placementMode, x, y, style, hMenu);
        }

        #endregion

        #region AI edit button

        /// <summary>
        /// The button belongs to the current frame; without an AI manager the app has no button.
        /// </summary>
        public void CreateAIEditViewButton()
        {
            if (HasAIManager())
            {
                Engine.AIEditViewButtonManager.CreateButton();
            }
        }

        public void RemoveAIEditViewButton()
        {
            if (HasAIManager())
            {
                Engine.AIEditViewButtonManager.RemoveButton();
            }
        }

        public void MoveAIEditViewButtonPosition(int posX, int posY)
        {
            if (HasAIManager())
            {
                Engine.AIEditViewButtonManager.MovePosition(posX, posY);
            }
        }

        public int GetAIEditViewButtonPosition(bool isPosX)
        {
            if (!HasAIManager())
            {
                return 0;
            }
            return Engine.AIEditViewButtonManager.GetPosition(isPosX);
        }

        public bool GetAIEditViewButtonIsOpen()
        {
            return HasAIManager() && Engine.AIEditViewButtonManager.GetIsOpen();
        }

        public void SetAIEditViewButtonIsOpen(bool isOpen)
        {
            if (HasAIManager())
            {
                Engine.AIEditViewButtonManager.SetIsOpen(isOpen);
            }
        }

        public bool GetAIEditViewButtonIsHide()
        {
            return HasAIManager() && Engine.AIEditViewButtonManager.GetIsHide();
        }

        public void SetAIEditViewButtonIsHide(bool isHide)
        {
            if (HasAIManager())
            {
                Engine.AIEditViewButtonManager.SetIsHide(isHide);
            }
        }

        public bool GetAIEditViewButtonIsAutoPosition()
        {
            return HasAIManager() && Engine.AIEditViewButtonManager.GetIsAutoPosition();
        }

        public void SetAIEditViewButtonIsAutoPosition(bool isAutoPosition)
        {
            if (HasAIManager())
            {
                Engine.AIEditViewButtonManager.SetIsAutoPosition(isAutoPosition);
            }
        }

        /// <summary>
        /// The number of the popup's AttrType.Visibility; Hide when there is no button.
        /// </summary>
        public int GetAIEditViewPopupVisibility()
        {
            if (!HasAIManager())
            {
                return (int)Talretec.Foundation.Interface.AttrType.Visibility.Hide;
            }
            return (int)Engine.AIEditViewButtonManager.GetPopupVisibility();
        }

        public bool GetAIEditViewButtonIsEnabled()
        {
            return HasAIManager() && Engine.AIEditViewButtonManager.IsEnabled;
        }

        public void SetAIEditViewButtonIsEnabled(bool isEnabled)
        {
            if (HasAIManager())
            {
                Engine.AIEditViewButtonManager.IsEnabled = isEnabled;
            }
        }

        private bool HasAIManager()
        {
            return Engine != null && Engine.OfficeAIManager != null && Engine.AIEditViewButtonManager != null;
        }

        #endregion

        #region Smart tags

        /// <summary>
        /// Whether the smart tag of the current frame follows its target when the view moves.
        /// </summary>
        public void SetSmartTagIsAutoPosition(string id, bool isAutoPosition)
        {
            SmartTag smartTag = Engine.SmartTagManager.Load(id);
            if (smartTag != null)
            {
                smartTag.IsAutoPosition = isAutoPosition;
            }
        }

        #endregion

        #region Options, units and recent strings

        /// <summary>
        /// A value of another app's section of the recent info (the app's own section is
        /// SetRecentString(groupName, ...)).
        /// </summary>
        public void SetRecentString(string appName, string groupName, string elementName, string attrName, string value)
        {
            Engine.RecentManager.IniManager.SetValue(appName, groupName, elementName, attrName, value);
        }

        /// <summary>
        /// The default unit as the number of its UnitType.
        /// </summary>
        int IOfficeFrameworkSiteCli.GetDefaultUnit()
        {
            return (int)GetDefaultUnit();
        }

        #endregion

        #region Actions

        /// <summary>
        /// Runs the command of the action id through the actor manager, with the marker as the
        /// sender. False when no command has that id.
        /// </summary>
        public virtual bool Run(int actionId, IntPtr? marker)
        {
            Command command = Engine.FrameSite.GetCommand(actionId);
            if (command == null)
            {
                return false;
            }
            return Engine.ActorManager.Run(command, marker);
        }

        /// <summary>
        /// Fills engineSet with the defaults of the action. The plain framework has no actors
        /// that keep parameter sets, so it answers false (not handled) and the engine keeps its
        /// own defaults; an app framework overrides this for its actors.
        /// </summary>
        public virtual bool GetDefault(int actionId, ref TalretecParameterSet engineSet, IntPtr? marker)
        {
            return false;
        }

        /// <summary>
        /// Lets the user change engineSet in the dialog of the action's command (the dialog of
        /// the command's name, see ShowModal) over the current frame; 1 on OK, 0 when there is no
        /// such command or dialog or the user cancels.
        /// </summary>
        public virtual int Modify(int actionId, ref TalretecParameterSet engineSet, IntPtr? marker)
        {
            Command command = Engine.FrameSite.GetCommand(actionId);
            if (command == null)
            {
                return 0;
            }
            return ShowModal(command.Name, ref engineSet, GetCurrentFrameHandle(), marker) ? 1 : 0;
        }

        /// <summary>
        /// Runs the action with engineSet. The plain framework has no actors that take parameter
        /// sets (see GetDefault) and answers false (not handled).
        /// </summary>
        public virtual bool Execute(int actionId, TalretecParameterSet engineSet, IntPtr? marker)
        {
            return false;
        }

        #endregion

        #region Parameter-set dialogs

        /// <summary>
        /// Shows the dialog of key modally over hParent with a copy of engineSet (converted when
        /// the dialog has a converter); on OK the dialog's values go back into engineSet and true
        /// is returned. False when no dialog has that key or the user cancels.
        /// </summary>
        public virtual bool ShowModal(string key, ref TalretecParameterSet engineSet, IntPtr hParent, IntPtr? marker)
        {
            ParameterSetDlg dlg = OnCreateDlg(key, engineSet);
            if (dlg == null)
            {
                return false;
            }

            IParameterSetConverter converter = OnGetParameterSetConverter(key);
            bool result = false;
            try
            {
                dlg.Set = ToDlgSet(converter, engineSet);
                OnUpdateDlgSet(key, dlg.Set);
                if (!OnInitDlg(key, dlg))
                {
                    return false;
                }

                SetOwner(dlg, hParent);
                if (dlg.ShowDialog() == true)
                {
                    OnUpdateEngineSet(key, dlg.Set);
                    engineSet = ToEngineSet(converter, dlg.Set, engineSet);
                    result = true;
                }
            }
            finally
            {
                dlg.Dispose();
            }
            return result;
        }

        /// <summary>
        /// Shows the modeless dialog of key with a copy of set; a dialog of that key that is
        /// already open (or hidden, when it is cacheable) takes the new values and comes to the
        /// front.
        /// </summary>
        public virtual void ShowModeless(string key, TalretecParameterSet set, IntPtr? marker)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            ParameterSetDlg dlg;
            if (modelessDlgs.TryGetValue(key, out dlg) && !dlg.IsDisposed)
            {
                if (set != null)
                {
                    TalretecParameterSet oldSet = dlg.Set;
                    dlg.Set = ToDlgSet(OnGetParameterSetConverter(key), set);
                    if (oldSet != null)
                    {
                        oldSet.Dispose();
                    }
                    OnUpdateDlgSet(key, dlg.Set);
                }
                dlg.Show();
                return;
            }

            dlg = OnCreateDlg(key, set);
            if (dlg == null)
            {
                return;
            }

            if (set != null)
            {
                dlg.Set = ToDlgSet(OnGetParameterSetConverter(key), set);
                OnUpdateDlgSet(key, dlg.Set);
            }
            if (!OnInitDlg(key, dlg))
            {
                dlg.Dispose();
                return;
            }

            modelessDlgs[key] = dlg;
            dlg.Closed += delegate (Dialog closedDlg)
            {
                OnModelessClosed(key, closedDlg as ParameterSetDlg);
            };
            dlg.Show();
        }

        /// <summary>
        /// Hides the modeless dialog of key: a cacheable dialog stays for the next ShowModeless,
        /// another one closes.
        /// </summary>
        public virtual void HideModeless(string key)
        {
            ParameterSetDlg dlg;
            if (key == null || !modelessDlgs.TryGetValue(key, out dlg) || dlg.IsDisposed)
            {
                return;
            }
            if (dlg.IsCacheable)
            {
                dlg.Hide();
            }
            else
            {
                dlg.Close();
            }
        }

        public virtual void HideModelessAll()
        {
            List<string> keys = new List<string>(modelessDlgs.Keys);
            foreach (string key in keys)
            {
                HideModeless(key);
            }
        }

        /// <summary>
        /// A closed dialog that is not cacheable is forgotten and disposed once its window is
        /// gone; a cacheable one (only hidden) is kept.
        /// </summary>
        private void OnModelessClosed(string key, ParameterSetDlg dlg)
        {
            ParameterSetDlg current;
            if (dlg == null || dlg.IsCacheable || !modelessDlgs.TryGetValue(key, out current) || current != dlg)
            {
                return;
            }
            modelessDlgs.Remove(key);
            Action dispose = delegate
            {
                if (!dlg.IsDisposed)
                {
                    dlg.Dispose();
                }
            };
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.BeginInvoke(dispose);
            }
            else
            {
                dispose();
            }
        }

        /// <summary>
        /// The dialog of key: the ParameterSetDlg class of that name (see DlgFactory); null when
        /// there is none.
        /// </summary>
        protected virtual ParameterSetDlg OnCreateDlg(string key, TalretecParameterSet set)
        {
            return new DlgFactory(Engine).Create(key);
        }

        /// <summary>
        /// The converter between the engine's set and the dialog's set of key; null when the
        /// dialog reads the engine's items as they are.
        /// </summary>
        protected virtual IParameterSetConverter OnGetParameterSetConverter(string key)
        {
            return null;
        }

        /// <summary>
        /// Called with the dialog's set before the dialog shows, for an app to add items of its
        /// own. The plain framework adds none.
        /// </summary>
        protected virtual void OnUpdateDlgSet(string key, TalretecParameterSet set)
        {
        }

        /// <summary>
        /// Called with the dialog's set after OK, before it goes back to the engine. The plain
        /// framework changes nothing.
        /// </summary>
        protected virtual void OnUpdateEngineSet(string key, TalretecParameterSet set)
        {
        }

        /// <summary>
        /// False stops the dialog from showing.
        /// </summary>
        protected virtual bool OnInitDlg(string key, ParameterSetDlg dlg)
        {
            return dlg != null;
        }

        private static TalretecParameterSet ToDlgSet(IParameterSetConverter converter, TalretecParameterSet engineSet)
        {
            if (engineSet == null)
            {
                return null;
            }
            if (converter != null)
            {
                return converter.ToDlgSet(engineSet);
            }
            TalretecParameterSet copy = new TalretecParameterSet(engineSet.GetSetID());
            copy.Merge(engineSet);
            return copy;
        }

        /// <summary>
        /// Writes the dialog's values into the engine's set (which the engine owns and keeps).
        /// </summary>
        private static TalretecParameterSet ToEngineSet(IParameterSetConverter converter, TalretecParameterSet dlgSet, TalretecParameterSet engineSet)
        {
            if (dlgSet == null)
            {
                return engineSet;
            }
            if (converter != null)
            {
                TalretecParameterSet converted = converter.ToEngineSet(dlgSet);
                if (engineSet == null)
                {
                    return converted;
                }
                engineSet.Merge(converted);
                converted.Dispose();
                return engineSet;
            }
            if (engineSet == null)
            {
                // The dialog disposes its own set, so the engine gets a copy.
                engineSet = new TalretecParameterSet(dlgSet.GetSetID());
            }
            engineSet.Merge(dlgSet);
            return engineSet;
        }

        private static void SetOwner(ParameterSetDlg dlg, IntPtr hParent)
        {
            if (hParent == IntPtr.Zero)
            {
                return;
            }
            Window window = dlg.GetNativeImpl() as Window;
            if (window != null && window.Owner == null)
            {
                new WindowInteropHelper(window).Owner = hParent;
            }
        }

        #endregion

        #region Editors

        /// <summary>
        /// Runs the equation editor on the native equation data; an app that ships the editor
        /// overrides this. The plain framework has none and answers false (nothing edited).
        /// </summary>
        public virtual bool RunEqEditor(CEqDataSet eqDataSet, IntPtr hParent)
        {
            return false;
        }

        /// <summary>
        /// Runs the math editor on the native math data; false (nothing edited) unless an app
        /// overrides it.
        /// </summary>
        public virtual bool RunMathEditor(CMathDataSet mathDataSet, IntPtr hParent)
        {
            return false;
        }

        #endregion

        #region Recent files

        /// <summary>
        /// Puts the file first in the app's recent list.
        /// </summary>
        public void AddRecentFile(string pathName)
        {
            if (string.IsNullOrEmpty(pathName))
            {
                return;
            }
            Engine.RecentManager.AddRecentFileList(new RecentFileData(Engine.PathManager.AppName, pathName, false));
        }

        /// <summary>
        /// Records a document the engine closed with where the user stopped; an office recent
        /// manager decides where (see OfficeRecentManager.AddLastFileList), another one puts it
        /// first in the app's recent list.
        /// </summary>
        public void AddLastFile(string pathName, int lastPageIndex, string lastWorkingTime, string lastModifiedTime)
        {
            if (string.IsNullOrEmpty(pathName))
            {
                return;
            }
            RecentFileData data = new RecentFileData(Engine.PathManager.AppName, pathName, lastPageIndex, lastWorkingTime, lastModifiedTime);
            OfficeRecentManager officeRecentManager = Engine.RecentManager as OfficeRecentManager;
            if (officeRecentManager != null)
            {
                officeRecentManager.AddLastFileList(data);
            }
            else
            {
                Engine.RecentManager.AddRecentFileList(data);
            }
        }

        /// <summary>
        /// Removes the entry at index (0 is the newest) from the app's recent list.
        /// </summary>
        public void DelRecentFileList(int index)
        {
            Engine.RecentManager.RemoveRecentFileList(Engine.PathManager.AppName, index);
        }

        public int GetRecentCount()
        {
            return Engine.RecentManager.GetRecentFileListInfos(Engine.PathManager.AppName).Count;
        }

        #endregion
    }
}
