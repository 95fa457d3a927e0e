/*
 * Builds the settings dialog from the hwp_config_dlg.xml layout and ties its controls to engine
 * and framework options. The constructor registers radio button groups before the dialog is shown.
 * OnInitControl supplies the data source for the hyperlink font combo. OnInitDialog loads current
 * values into the checkboxes and subscribes Commanding handlers. Most checkboxes write their
 * setting back as soon as they are toggled, while the usability-data consent is written only in
 * OnClosing, and only when DialogResult is not false.
 */
using System;

using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Office.Dlg;
using Hwp.XControl;
using Talretec.Foundation.Interface;
using HwpEngineWrapper;

namespace Hwp.Dlg
{
    sealed partial class ConfigDlg : Hwp.XControl.Dialog
    {
        /// <summary>
        /// Property key passed to both GetProperty and SetProperty on the engine site instance, so
        /// the language mark checkbox reads and writes the same engine setting.
        /// </summary>
        private const uint ShowLanguageMarkProperty = 138;

        public ConfigDlg( Engine engine )
            : base( engine, "hwp_config_dlg.xml", "ConfigDlg" )
        {
            // Group number shared by the buttons registered next. It is incremented after each
            // set, giving page orientation 0, gutter position 1, the four ConfigCodeDlg sets 2
            // through 5 and the text wrap buttons 6. Inserting a group in the middle shifts every
            // later number.
            int idx = 0;
            AddGroupButton( "ConfigNewDlg::IDC_RADIO_PORTRAIT", idx );
            AddGroupButton( "ConfigNewDlg::IDC_RADIO_LANDSCAPE", idx );
            ++idx;

            AddGroupButton( "ConfigNewDlg::IDC_RADIO_GUTTER_LEFT_ONLY", idx );
            AddGroupButton( "ConfigNewDlg::IDC_RADIO_GUTTER_LEFT_RIGHT", idx );
            AddGroupButton( "ConfigNewDlg::IDC_RADIO_GUTTER_TOP_BOTTOM", idx );
            ++idx;

            AddGroupButton( "ConfigCodeDlg::IDC_RCODE", idx );
            AddGroupButton( "ConfigCodeDlg::IDC_RCODE2", idx );
            ++idx;

            AddGroupButton( "ConfigCodeDlg::IDC_WCODE1", idx );
            AddGroupButton( "ConfigCodeDlg::IDC_WCODE2", idx );
            ++idx;

            AddGroupButton( "ConfigCodeDlg::IDC_HRCODE", idx );
            AddGroupButton( "ConfigCodeDlg::IDC_HRCODE1", idx );
            AddGroupButton( "ConfigCodeDlg::IDC_HRCODE2", idx );
            ++idx;

            AddGroupButton( "ConfigCodeDlg::IDC_HWMCODE", idx );
            AddGroupButton( "ConfigCodeDlg::IDC_HWMCODE1", idx );
            ++idx;

            AddGroupButton( "ConfigObjectDlg::IDC_BUTTON_TEXT_WRAP1", idx );
            AddGroupButton( "ConfigObjectDlg::IDC_BUTTON_TEXT_WRAP2", idx );
            AddGroupButton( "ConfigObjectDlg::IDC_BUTTON_TEXT_WRAP3", idx );
            // The text wrap set is the last group, so idx is not incremented after it.
            AddGroupButton( "ConfigObjectDlg::IDC_BUTTON_TEXT_WRAP4", idx );

            AddVisibilityCollapseControl( "ConfigEtcDlg::IDC_CHK_ACTION_PREVIEW" );
        }

        /// <summary>
        /// Called per control as the layout is built. Only the hyperlink font combo gets a custom
        /// source, with items drawn from dlg_font_type.png at 15 wide by 14 high; every other view
        /// keeps its default.
        /// </summary>
        protected override void OnInitControl( View view )
        {
            if ( view.Id == "ConfigEditingDlg::IDC_COMBO_HYPERLINK_FONT" )
            {
                DataSource source = new DataSource( Engine );
                source.ImageSource = "dlg_font_type.png";
                source.ItemHeight = 14;
                source.ItemWidth = 15;

                SetControlDataSource( view.Id, source );
            }
        }

        protected override void OnInitDialog()
        {
            base.OnInitDialog();

            InitCommandingCheck();

            // 글꼴/하이퍼링크 기본값
            Button mibResetFontButton = this.Find("ConfigFontDlg::IDC_BUTTON_CATEGORY_DEFAULT") as Button;
            // Each control is looked up by id and wired only if found, so a layout without it
            // skips the handler.
            if (mibResetFontButton != null)
            {
                mibResetFontButton.Commanding += new EventHandler(this.ResetFontListButton_Commanding);
            }

            ITalretecCheckable iUsabilityLog = this.Find("ConfigEtcDlg::IDC_AgreeCollectingUsabilityData") as ITalretecCheckable;
            if (iUsabilityLog != null)
            {
                // Handles unchecking of the consent box. The option itself is saved in OnClosing,
                // not here.
                iUsabilityLog.Commanding += new EventHandler(EnableUserbilityLog_Commanding);
            }
            InitUserInfoControl();
        }
        protected override void OnClosing()
        {
            // A dialog closed with DialogResult false returns before the consent is saved and
            // before base.OnClosing runs, so the usability options keep their prior values.
            if (DialogResult == false)
            {
                return;
            }

            // Consent is saved before the base closing logic runs.
            SetCollectingUsabilityData();            
            base.OnClosing();
        }

        /// <summary>
        /// Sets each of the four checkboxes to the current value, then subscribes a handler that
        /// writes any new state back at once. These settings therefore change independently of
        /// OnClosing.
        /// </summary>
        private void InitCommandingCheck()
        {
            ITalretecCheckable iBallonTip = this.Find("IDC_BallonTip") as ITalretecCheckable;
            if (iBallonTip != null)
            {
                iBallonTip.IsChecked = Engine.FrameSite.IsBallonTip;
                iBallonTip.Commanding += new EventHandler(IsBallonTipCheck_Commanding);
            }

            ITalretecCheckable iToastTip = this.Find("IDC_ToastTip") as ITalretecCheckable;
            if (iToastTip != null)
            {
                iToastTip.IsChecked = Engine.FrameSite.IsShowToastTip;
                iToastTip.Commanding += new EventHandler( isShowToastTipCheck_Commanding );
            }

            ITalretecCheckable langMark = this.Find("IDC_LangMark") as ITalretecCheckable;
            if ( langMark != null )
            {
                // Seeded with true, so the box shows checked if the call leaves the ref argument
                // unchanged.
                bool showLangMark = true;
                HwpEngineSiteCli.GetInstance().GetProperty( ShowLanguageMarkProperty, ref showLangMark );
                langMark.IsChecked = showLangMark;
                langMark.Commanding += new EventHandler( isShowLangMarkCheck_Commanding );
            }

            ITalretecCheckable iDevMode = this.Find("IDC_DevMode") as ITalretecCheckable;
            if (iDevMode != null)
            {
                // Checked when the framework reports the DevMode option as set.
                iDevMode.IsChecked = ( Engine.Framework.IsOption( "DevMode" ) ? true : false );
                iDevMode.Commanding += new EventHandler(DevMode_Commanding);
            }
        }

        /// <summary>
        /// Mirrors the toast tip checkbox into FrameSite.IsShowToastTip. The box is found again by
        /// id rather than through sender.
        /// </summary>
        private void isShowToastTipCheck_Commanding(object sender, EventArgs e)
        {
            if (((bool)(this.Find("IDC_ToastTip") as ITalretecCheckable).IsChecked) == true)
            {
                Engine.FrameSite.IsShowToastTip = true;
            }
            else 
            {
                Engine.FrameSite.IsShowToastTip = false;
            }
        }

        private void isShowLangMarkCheck_Commanding( object sender, EventArgs e )
        {
            // Writes 1 when the box is checked and 0 when it is unchecked or indeterminate, under
            // the same key that InitCommandingCheck reads.
            HwpEngineSiteCli.GetInstance().SetProperty(
                ShowLanguageMarkProperty,
                ( ( this.Find( "IDC_LangMark" ) as ITalretecCheckable ).IsChecked == true ) ? 1u : 0u );
        }

        private void DevMode_Commanding(object sender, EventArgs e)
        {
            ITalretecCheckable iDevMode = this.Find("IDC_DevMode") as ITalretecCheckable;
            // An indeterminate (null) state leaves the DevMode option unchanged.
            if (iDevMode == null || ( iDevMode.IsChecked == null ) )
            {
                return;
            }

            Engine.Framework.SetOption("DevMode" , ( iDevMode.IsChecked.Value ? 1 : 0 ) );
        }

        /// <summary>
        /// Follows the same pattern as the toast tip handler, applied to FrameSite.IsBallonTip.
        /// </summary>
        private void IsBallonTipCheck_Commanding(object sender, EventArgs e)
        {
            if (((bool)(this.Find("IDC_BallonTip") as ITalretecCheckable).IsChecked) == true)
            {
                Engine.FrameSite.IsBallonTip = true;
            }
            else
            {
                Engine.FrameSite.IsBallonTip = false;
            }
        }

        /// <summary>
        /// Prepares the two usability-data controls. The consent box is hidden when either TFOffice
        /// or DisableOnlineService is set; otherwise it is checked from the stored options. The
        /// more view button is hidden only under TFOffice, so it stays usable when only
        /// DisableOnlineService is set.
        /// </summary>
        private void InitUserInfoControl()
        {
            Check checkUserInfo = this.Find("ConfigEtcDlg::IDC_AgreeCollectingUsabilityData") as Check;
            if (checkUserInfo != null)
            {
                if (Engine.Framework.IsOption("TFOffice") || Engine.Framework.IsOption("DisableOnlineService"))
                {
                    checkUserInfo.Visibility = AttrType.Visibility.Collapse;
                }
                else
                {
                    if (IsEnableCollectingUsabilityData())
                    {
                        checkUserInfo.IsChecked = true;
                    }
                    else
                    {
                        checkUserInfo.IsChecked = false;
                    }
                }
            }

            Button buttonMoreView = this.Find("ConfigEtcDlg::IDC_MoreView") as Button;
            if (buttonMoreView != null)
            {
                if (Engine.Framework.IsOption("TFOffice"))
                {
                    buttonMoreView.Visibility = AttrType.Visibility.Collapse;
                }
                else
                {
                    buttonMoreView.Commanding += new EventHandler(moreView_Commanding);
                }
            }
        }

        /// <summary>
        /// True only when both EnableUsabilityLog and EnableUsabilityLogSending are set; a null
        /// Engine or Framework gives false.
        /// </summary>
        private bool IsEnableCollectingUsabilityData()
        {
            if(Engine != null && Engine.Framework != null 
                && Engine.Framework.IsOption("EnableUsabilityLog") && Engine.Framework.IsOption("EnableUsabilityLogSending"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Writes the same value to both options that IsEnableCollectingUsabilityData reads, so
        /// reopening the dialog shows the saved state. A null (indeterminate) check writes 0.
        /// </summary>
        private void SetCollectingUsabilityData()
        {
            Check checkUserInfo = this.Find("ConfigEtcDlg::IDC_AgreeCollectingUsabilityData") as Check;
            Engine.Framework.SetOption("EnableUsabilityLog", (checkUserInfo.IsChecked == true ? 1 : 0));
            Engine.Framework.SetOption("EnableUsabilityLogSending", (checkUserInfo.IsChecked == true ? 1 : 0));
        }
        
        /// <summary>
        /// Opens the more view dialog modally and disposes it once ShowDialog returns.
        /// </summary>
        private void moreView_Commanding(object sender, EventArgs e)
        {
            MoreViewDlg moreViewDlg = new MoreViewDlg(Engine);
            if (moreViewDlg != null)
            {
                moreViewDlg.ShowDialog();
                moreViewDlg.Dispose();
                moreViewDlg = null;
            }
        }

        /// <summary>
        /// If the consent box is now unchecked, shows a yes/no message keyed
        /// IDS_UsabilityLogAgreement, passing the dialog caption. Yes checks the box again; No
        /// leaves it unchecked. Checking the box needs no prompt.
        /// </summary>
        private void EnableUserbilityLog_Commanding(object sender, EventArgs e)
        {
            ITalretecCheckable check = sender as ITalretecCheckable;
            if(check != null)
            {
                if (check.IsChecked == false)
                {
                    if (this.Engine.Framework.InfoMessageUsingKey("IDS_UsabilityLogAgreement", this.Caption, (int)wMBox.MB_YESNO) == (int)wMBoxReturn.IDYES)
                    {
                        check.IsChecked = true;
                    }
                }
            }
        }
    }
}
