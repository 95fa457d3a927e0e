/*
 * Turns editor UI commands into actions. A factory builds an actor by name, and each actor's Run
 * checks the command, records its action id once, and then either sends an id to the application
 * proxy or works a dialog, combo or list. Most list actors turn a selected index into an id by
 * adding it to a base value, then clear the selection. Macro actors change the shared macro
 * manager, then save the list and refresh the macro items so the UI matches. Combo actors work
 * from the sender control, and editable combos put back their text when an action fails.
 */
using Talretec.Controls;
using Talretec.Controls.Views;
using System;
using System.Collections.Generic;
using System.Text;
using EqMacro;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;
using Talretec.Foundation.Interface;
using Talretec.Foundation;
using AlbeNia;
using Talretec.Office.Controls.Widgets;
using Talretec.Office.Dlg;
using BriraTor;
using System.Windows.Controls;
using System.Windows;

namespace EqEditor
{
    /// <summary>
    /// Default actor: Run passes the command to Init, then calls OnRun. The base OnRun sends the
    /// stored action id. Subclasses override OnRun to do more than send that id.
    /// </summary>
    class EqEditorActor : IActor, IDisposable
    {
        /// <summary>
        /// Set by the first successful OnInit and never cleared, so the action id is taken only
        /// once per instance.
        /// </summary>
        protected bool IsInit { get; set; }
        /// <summary>
        /// Stays -1 until Init has copied an id from a command.
        /// </summary>
        protected int ActionId { get; set; }
        public EqEditorActor()
        {
            IsInit = false;
            ActionId = -1;
        }

        public virtual bool Run(RunEventArgs args)
        {
            // A null command stops here. A command of another type becomes null through the as
            // cast below, so Init then returns false.
            if (args.Command == null && !(args.Command is EqEditorCommand))
            {
                return false;
            }
            if (!Init(args.Command as EqEditorCommand))
            {
                return false;
            }
            // OnRun runs only after Init has succeeded, so ActionId is set by the time a subclass
            // reads it.
            bool isExecuted = OnRun(args);
            return isExecuted;
        }

        public void Dispose()
        {
        }

        public bool Init(EqEditorCommand command)
        {
            if (command == null)
            {
                return false;
            }
            // Null was rejected above, so OnInit always receives a real command.
            return OnInit(command);
        }

        protected virtual bool OnInit(EqEditorCommand command)
        {
            // Later commands do not replace the id. If the first call brings id 100 and a second
            // brings 200, ActionId stays 100.
            if (IsInit)
            {
                return true;
            }
            ActionId = command.ActionId;
            IsInit = true;
            return true;
        }

        protected virtual bool OnRun(RunEventArgs args)
        {
            // Returns whatever the proxy reports for the stored id. An actor that was never
            // initialised would send -1, but Run does not reach this point without Init.
            return EqEditorApp.Instance.AppProxy.SendCommandMessage(ActionId);
        }
    }

    class EqHelpActor : EqEditorActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            String sParentLibraryName = "Hwp";
            String sHelpKey = "/insert/equation/equation.htm";
            // The help location is the Resource folder under the executable directory, in a
            // subfolder named by the library name, with a trailing backslash.
            String strLocation = String.Format(@"{0}Resource\{1}\", PathManager.ExeDir, sParentLibraryName);

            // Always returns true afterwards, because DoDlgHelp's outcome is not checked.
            HelpUtil.DoDlgHelp(EqEditorApp.Instance.Engine.ControlEngine, sHelpKey, sParentLibraryName, strLocation);
            return true;
        }
    }

    class EqAddMacroDlgActor : EqEditorActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // The dialog writes the entered name into this parameter set in its OnOK. The set must
            // be assigned before ShowDialog, so that OnOK has somewhere to write.
            AddMacroDlg dlg = new AddMacroDlg(EqEditorApp.Instance.Engine.ControlEngine);
            dlg.Set = new TalretecParameterSet((int)AddMacroDlg.SetId.Main);
            bool? result = dlg.ShowDialog();
            // Cancelling, or closing without a name, falls through to return true with no macro
            // added.
            if (result == true)
            {
                if (dlg.Set.ItemExist((int)AddMacroDlg.ItemId.IDC_CommandName))
                {
                    EqMacro.EquationMacro macro = new EqMacro.EquationMacro();

                    // The name comes from the item the dialog stored under IDC_CommandName. The
                    // script is the editor's current script, taken from the proxy.
                    macro.Name = dlg.Set.GetString((int)AddMacroDlg.ItemId.IDC_CommandName);
                    if (macro.Name == null)
                    {
                        return false;
                    }
                    macro.Script = EqEditorApp.Instance.AppProxy.GetScript();
                    // When AddItem succeeds, the list is saved and the macro items are refreshed.
                    // When it refuses the macro, a warning is shown under the load-dialog title
                    // key and false is returned.
                    if (EqMacro.EqMacroManager.Instance.AddItem(macro))
                    {
                        EqMacroManager.Instance.SaveMacroList();
                        EqEditorApp.Instance.UpdateMacroItemsForSDS();
                    }
                    else
                    {
                        EqEditorApp.Instance.Engine.ControlEngine.Framework.WarningMessageUsingKey("IDS_EqMacroError2", "IDS_EqLoadMacroDlg");
                        return false;
                    }
                }
            }
            return true;
        }
    }

    class EqLoadMacroDlgActor : EqEditorActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            ExplorerStyleFileDlg exStyleDlg = new ExplorerStyleFileDlg(ExplorerStyleFileDlg.DIALOG_TYPE.openFileDlg, EqEditorApp.Instance.Engine.ControlEngine.Framework as IStringSiteCli);
            String sTitle = EqEditorApp.Instance.Engine.ControlEngine.StringManager.GetString("IDS_EqLoadMacroDlg", false);
            String sFilter = EqEditorApp.Instance.Engine.ControlEngine.StringManager.GetString("IDS_EqMacroFilter", false);
            exStyleDlg.SetTitle(sTitle);
            exStyleDlg.SetFilter(sFilter);
            string strFullPath = null;
            // A cancelled dialog leaves strFullPath null, which leads to the early return below.
            // The dialog is disposed on every return path.
            if (exStyleDlg.ShowDialog(EqEditorApp.Instance.Frame.frameWindow.GetWindowHandle(true)))
            {
                strFullPath = exStyleDlg.GetPathName();
            }
            if (strFullPath == null)
            {
                exStyleDlg.Dispose();
                return false;
            }
            // Only Success saves the loaded list and refreshes the macro items. OverCount and
            // NonExistFile each show their own warning. Any other result fails with no message.
            LoadResult result = EqMacro.EqMacroManager.Instance.LoadMacroList(strFullPath);
            if (result == LoadResult.Success)
            {
                EqMacroManager.Instance.SaveMacroList();
                EqEditorApp.Instance.UpdateMacroItemsForSDS();
                exStyleDlg.Dispose();
                return true;
            }
            else
            {
                if (result == LoadResult.OverCount)
                {
                    EqEditorApp.Instance.Engine.ControlEngine.Framework.WarningMessageUsingKey("IDS_EqMacroError2", "IDS_EqLoadMacroDlg");
                }
                else if (result == LoadResult.NonExistFile)
                {
                    EqEditorApp.Instance.Engine.ControlEngine.Framework.WarningMessageUsingKey("IDS_EqMacroError1", "IDS_EqLoadMacroDlg");
                }
                exStyleDlg.Dispose();
                return false;
            }
        }
    }

    class EqSaveMacroDlgActor : EqEditorActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            ExplorerStyleFileDlg exStyleDlg = new ExplorerStyleFileDlg(ExplorerStyleFileDlg.DIALOG_TYPE.saveFileDlg, EqEditorApp.Instance.Engine.ControlEngine.Framework as IStringSiteCli);
            String sTitle = EqEditorApp.Instance.Engine.ControlEngine.StringManager.GetString("IDS_EqSaveMacroDlg", false);
            String sFilter = EqEditorApp.Instance.Engine.ControlEngine.StringManager.GetString("IDS_EqMacroFilter", false);
            exStyleDlg.SetTitle(sTitle);
            exStyleDlg.SetFilter(sFilter);
            // Sets json as the default extension for the saved file.
            exStyleDlg.SetDefaultExtension("json");
            string strFolder = null;
            string strFileName = null;
            if (exStyleDlg.ShowDialog(EqEditorApp.Instance.Frame.frameWindow.GetWindowHandle(true)))
            {
                strFolder = exStyleDlg.GetFolder();
                strFileName = exStyleDlg.GetFileName();
            }
            // Either part being null means the dialog was not confirmed. The method then disposes
            // the dialog and reports failure without writing anything.
            if (strFolder == null || strFileName == null)
            {
                exStyleDlg.Dispose();
                return false;
            }
            // The return value of SaveAsMacroList is not checked, so the actor reports true once a
            // folder and a name were chosen.
            EqMacro.EqMacroManager.Instance.SaveAsMacroList(strFolder, strFileName);
            exStyleDlg.Dispose();
            return true;
        }
    }

    class EqDeleteMacroActor : EqEditorActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            bool isExecuted = false;
            // The macro list control is read from slot 1 of the extra data. A missing entry, or
            // one of another type, yields null and ends the method.
            List macroList = args.AddedDatas[1] as List;
            if (macroList == null)
            {
                return false;
            }
            // An ExecuteIndex of -1 means no item is chosen, so nothing is removed.
            int curSelécIndex = macroList.ExecuteIndex;
            if (curSelécIndex == -1)
            {
                return false;
            }
            // The removal is followed by saving the list, refreshing the macro items and updating
            // the frame window. The stored list and the UI then reflect the deletion.
            EqMacro.EqMacroManager.Instance.RemoveItem(curSelécIndex);
            EqMacroManager.Instance.SaveMacroList();
            EqEditorApp.Instance.UpdateMacroItemsForSDS();

            EqEditorApp.Instance.Frame.frameWindow.Update(3);

            return isExecuted;
        }
    }

    class EqLineModeActor : EqEditorActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // The frame window is updated only when the proxy accepted the command.
            bool result = EqEditorApp.Instance.AppProxy.SendCommandMessage(ActionId);
            if (result)
            {
                EqEditorApp.Instance.Frame.frameWindow.Update(1);
            }
            return result;
        }
    }

    class EqExitActor : EqEditorActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // The frame is closed only after the proxy has accepted the exit command. A refused
            // command leaves the frame open.
            bool result = EqEditorApp.Instance.AppProxy.SendCommandMessage(ActionId);
            if (result)
            {
                EqEditorApp.Instance.Frame.ExitFrame();
            }
            return result;
        }
    }

    class EqFontColorListActor : EqEditorActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            ColorPicker colorPicker = args.Sender as ColorPicker;
            if (colorPicker == null)
            {
                return false;
            }
            // The colour goes to the proxy as its ARGB value before it is recorded as a recent
            // colour.
            EqEditorApp.Instance.AppProxy.OnTextColorChanged(colorPicker.CurrentColor.Argb);
            String strId = colorPicker.Id;
            // When the picker has an empty Id, the name of its command is used as the key for the
            // recent colour.
            if (strId.Length == 0)
            {
                strId = colorPicker.CommandRef.Name;
            }
            EqEditorApp.Instance.RecentManager.AddColor(EqEditorApp.Instance.Engine.ControlEngine.PathManager.AppName, colorPicker.CurrentColor, 10, strId);
            EqEditorApp.Instance.Frame.frameWindow.Update(2);
            return true;
        }
    }

    /// <summary>
    /// Base for combos whose text the user can edit. It uses no action id. When OnRun fails, the
    /// sender's text is replaced with GetPrevItem, and focus always goes back to the equation view.
    /// </summary>
    abstract class EqEditableComboActor : IActor, IDisposable
    {
        public virtual bool Run(RunEventArgs args)
        {
            if (args.Command == null && !(args.Command is EqEditorCommand))
            {
                return false;
            }
            bool isExecuted = OnRun(args);
            if(!isExecuted)
            {
                ITalretecTextEditable sender = args.Sender as ITalretecTextEditable;
                // With the base GetPrevItem, a failed action clears the text to an empty string.
                // The font size actor restores the current size instead.
                sender.Text = GetPrevItem();
            }
            EqEditorApp.Instance.Frame.EqView.FocusViewHost();
            return isExecuted;
        }
        protected virtual bool OnRun(RunEventArgs args)
        {
            return true;
        }
        protected virtual String GetPrevItem()
        {
            return "";
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Base for combos acted on through their selection or text. A sender that is not a Combo makes
    /// Run return false before OnRun is called.
    /// </summary>
    abstract class EqComboActor : IActor, IDisposable
    {
        public virtual bool Run(RunEventArgs args)
        {
            if (args.Command == null && !(args.Command is EqEditorCommand))
            {
                return false;
            }
            Combo combo = args.Sender as Combo;
            if (combo == null)
            {
                return false;
            }
            bool isExecuted = OnRun(combo);
            return isExecuted;
        }
        protected virtual bool OnRun(Combo combo)
        {
            return true;
        }

        public void Dispose()
        {
        }
    }

    class EqZoomComboActor : EqComboActor
    {
        protected override bool OnRun(Combo combo)
        {
            // The selected index goes to the proxy unchanged, including -1 when nothing is
            // selected.
            return EqEditorApp.Instance.AppProxy.OnSelZoomRatioCombo(combo.SelectedIndex);
        }
    }

    class EqFontNameComboActor : EqComboActor
    {
        protected override bool OnRun(Combo combo)
        {
            string strFontName = combo.Text;
            // An empty font name is rejected before the proxy is called.
            if (strFontName.Length == 0)
            {
                return false;
            }
            return EqEditorApp.Instance.AppProxy.OnSelFontCombo(strFontName);
        }
    }


    class EqFontSizeComboActor : EqEditableComboActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            Combo combo = args.Sender as Combo;
            if (combo == null)
            {
                return false;
            }
            String sEditText = combo.EditingText;
            int nSize;
            bool result = false;
            // Non-numeric text such as "abc" fails to parse and shows the range warning. Text such
            // as "12" is passed as 12, and a false result from the proxy also shows the warning.
            // After a failure, the base class puts the proxy's current size back into the combo.
            if (Int32.TryParse(sEditText, out nSize))
            {
                result = EqEditorApp.Instance.AppProxy.OnSelFontSizeCombo(nSize);
            }
            if (!result)
            {
                EqEditorApp.Instance.Engine.ControlEngine.Framework.WarningMessageUsingKey("IDS_EqFontSizeInvalidRange", "IDS_APP_TITLE");
            }
            return result;
        }

        protected override String GetPrevItem()
        {
            return EqEditorApp.Instance.AppProxy.GetFontSize().ToString();
        }
    }

    class EqScriptComboActor : EqEditableComboActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            IncSearchCombo combo = args.Sender as IncSearchCombo;
            if (combo == null)
            {
                return false;
            }
            String editingText = null;
            editingText = combo.EditingText;
            // The typed text goes to the proxy whether or not an item is selected.
            EqEditorApp.Instance.AppProxy.OnSelScriptCombo(editingText);
            // Returning false with no selection makes the base class clear the combo text. When an
            // item is selected, the selection is cleared and the text is left as it is.
            if (combo.SelectedIndex == -1)
            {
                return false;
            }
            combo.SelectedIndex = -1;
            return true;
        }
    }

    /// <summary>
    /// Base for dropdown lists whose picked index chooses a command. OnGetActionId maps the index
    /// to an id, and DoAction sends that id.
    /// </summary>
    abstract class EqEditorSelectEditableActor : EqEditorActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            ITalretecSelectEditable selecter = null;
            selecter = args.Sender as ITalretecSelectEditable;
            if (selecter == null)
            {
                return false;
            }
            int selectedbutton = selecter.SelectedIndex;
            bool result = DoAction(selectedbutton);
            // The selection is reset to -1 after every action, whether or not it succeeded.
            selecter.SelectedIndex = -1;

            return result;
        }
        protected virtual bool DoAction(int itemIndex)
        {
            int actionId = OnGetActionId(itemIndex);
            // An index of -1 maps to id -1, and that id is still passed to SendCommandMessage.
            return EqEditorApp.Instance.AppProxy.SendCommandMessage(actionId);
        }
        protected virtual int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // By default, every selected item sends the command's own action id.
            return ActionId;
        }
    }

    class EqMacroListActor : EqEditorSelectEditableActor
    {
        protected override bool DoAction(int itemIndex)
        {
            // The index must lie within the manager's current count. An out-of-range index returns
            // false without touching the proxy.
            if (itemIndex < 0 || itemIndex >= EqMacro.EqMacroManager.Instance.GetCount())
            {
                return false;
            }
            string strScript = EqMacro.EqMacroManager.Instance.GetScriptAt(itemIndex);
            if (strScript == null)
            {
                return false;
            }
            // A macro with an empty script is treated like a missing one and is not applied.
            if (strScript.Length == 0)
            {
                return false;
            }
            EqEditorApp.Instance.AppProxy.OnSelMacroList(strScript);
            return true;
        }
    }

    class EqSubSupListActor : EqEditorSelectEditableActor
    {
        protected override int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // Indexes other than 0 to 4 keep -1.
            int actionId = -1;

            switch (itemIndex)
            {
                case 0: //간단SS
                    actionId = 54850;
                    break;
                case 1:	//간단SUB
                    actionId = 54853;
                    break;
                case 2:	//간단SUP
                    actionId = 54851;
                    break;
                case 3:	//SUBSUP
                    actionId = 54852;
                    break;
                case 4:	//라운드SS
                    actionId = 54854;
                    break;
            }
            return actionId;
        }
    }

    class EqDecoratorListActor : EqEditorSelectEditableActor
    {
        protected override int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // The id is the base value plus the index. For example, index 3 gives 54912 + 3 =
            // 54915.
            return 54912 + itemIndex;
        }
    }
    class EqSumListActor : EqEditorSelectEditableActor
    {
        protected override int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // Index 0 gives 55046, and each later item adds one.
            return 55046 + itemIndex;
        }
    }
    class EqIntegralListActor : EqEditorSelectEditableActor
    {
        protected override int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // The item's id is the base value plus its index.
            return 55067 + itemIndex;
        }
    }
    class EqLimListActor : EqEditorSelectEditableActor
    {
        protected override int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // The item's id is the base value plus its index.
            return 55073 + itemIndex;
        }
    }
    class EqRelListActor : EqEditorSelectEditableActor
    {
        protected override int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // The item's id is the base value plus its index.
            return 55081 + itemIndex;
        }
    }
    class EqParenListActor : EqEditorSelectEditableActor
    {
        protected override int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // The item's id is the base value plus its index.
            return 55095 + itemIndex;
        }
    }
    class EqMatrixListActor : EqEditorSelectEditableActor
    {
        protected override int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // The item's id is the base value plus its index.
            return 55105 + itemIndex;
        }
    }
    class EqGreekUpperListActor : EqEditorSelectEditableActor
    {
        protected override int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // Index 2 gives 55117 + 2 = 55119.
            return 55117 + itemIndex;
        }
    }
    class EqGreeklowerListActor : EqEditorSelectEditableActor
    {
        protected override int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // The item's id is the base value plus its index.
            return 55141 + itemIndex;
        }
    }
    class EqGreekSymbolListActor : EqEditorSelectEditableActor
    {
        protected override int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // The item's id is the base value plus its index.
            return 55165 + itemIndex;
        }
    }
    class EqSetSymbolListActor : EqEditorSelectEditableActor
    {
        protected override int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // The item's id is the base value plus its index.
            return 55180 + itemIndex;
        }
    }
    class EqArithSymbolListActor : EqEditorSelectEditableActor
    {
        protected override int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // The item's id is the base value plus its index.
            return 55214 + itemIndex;
        }
    }
    class EqArrowSymbolListActor : EqEditorSelectEditableActor
    {
        protected override int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // The item's id is the base value plus its index.
            return 55252 + itemIndex;
        }
    }
    class EqETCSymbolListActor : EqEditorSelectEditableActor
    {
        protected override int OnGetActionId(int itemIndex)
        {
            if (itemIndex == -1)
            {
                return -1;
            }
            // The item's id is the base value plus its index.
            return 55273 + itemIndex;
        }
    }

    class InsertSymbolButtonActor : EqEditorActor
    {
        protected override bool OnRun(RunEventArgs args)
        {
            // Sends a fixed id and ignores the command's ActionId.
            return EqEditorApp.Instance.AppProxy.SendCommandMessage(54832);
        }
    }

    class EqEditorActorFactory : ActorFactory
    {
        public override IActor Create(string actorName)
        {
            // The base factory looks the name up in this assembly. When it returns null, a plain
            // EqEditorActor is used, so every command still sends its own action id.
            IActor actor = base.Create(System.Reflection.Assembly.GetExecutingAssembly(), actorName);
            if (actor == null)
            {
                actor = new EqEditorActor();
            }
            return actor;
        }
    }

    /// <summary>
    /// Dialog that asks for a macro name. Its OK step writes the name into Set, and
    /// EqAddMacroDlgActor reads it from there.
    /// </summary>
    class AddMacroDlg : ParameterSetDlg
    {
        public enum ItemId
        {
            IDC_CommandName
        }
        public enum SetId
        {
            Main
        }
        Edit commandNameEdit;
        DialogButton okButton;
        string commandName;

        public AddMacroDlg(Engine engine) : base(engine, "eqeditor_add_custom_command_dlg.xml")
        {
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();
            // A missing control is tolerated here. The edit hooks text changes to enable OK, and
            // OK starts disabled until a name has been typed.
            commandNameEdit = Find("IDC_COMMAND_NAME", true) as Edit;
            if(commandNameEdit != null)
            {
                commandNameEdit.TextChanged += UpdateOkBtn_TextChanged;
            }
            okButton = Find("IDC_Ok", true) as DialogButton;
            if(okButton != null)
            {
                okButton.IsEnabled = false;
            }
        }

        protected override void OnOK()
        {
            if (commandNameEdit == null)
            {
                return;
            }
            // Does not call base.OnOK when the name is empty, so the dialog stays open and the set
            // is not filled.
            commandName = commandNameEdit.Text;
            if (commandName.Length == 0 || commandName == null)
            {
                return;
            }
            Set.SetString((int)ItemId.IDC_CommandName, commandName);
            base.OnOK();
        }
        private void UpdateOkBtn_TextChanged(object sender, TextChangedEventArgs e)
        {
            bool isEnabled = false;
            if(commandNameEdit != null)
            {
                // OK is enabled only while the edit holds at least one character.
                isEnabled = (commandNameEdit.Text.Length > 0) ? true : false;
            }
            okButton.IsEnabled = isEnabled;
        }
        protected override void OnHelp()
        {
            // When the DisableDialogHelp option is set, help is skipped entirely.
            if (Engine.Framework.IsOption("DisableDialogHelp"))
                return;
            string sParentLibraryName = "Hwp";
            string sHelpKey = "/insert/equation/equation(toolbar).htm";
            string strLocation = String.Format(@"{0}Resource\{1}\", PathManager.ExeDir, sParentLibraryName);
            HelpUtil.DoDlgHelp(EqEditorApp.Instance.Engine.ControlEngine, sHelpKey, sParentLibraryName, strLocation);
        }
    }
}
