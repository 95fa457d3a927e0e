/*
 * Keeps a title-bar button in step with the cloud sign-in state. When a session exists, the button
 * shows the account name and type with an avatar; otherwise it shows a sign-in caption with a
 * rounded template. Control templates are looked up from shared resource dictionaries only while
 * their fields are still null, then reused on every later update. A caption change triggers a
 * title-bar relayout and a notification refresh. Visibility follows a framework check, and forced
 * updates run only while the current frame's launcher is showing.
 */
using System;
using Talretec.Controls;
using Talretec.Controls.Widgets;
using BrineVo;
using Talretec.Office.Util;
using Talretec.Controls.Views;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Threading;
using Talretec.Foundation.Interface;
using Button = Talretec.Controls.Widgets.Button;

namespace Hword.Updater.Frame
{
	class TalretecSpaceTitlebarButtonUpdater : HwordUpdater
    {
        /// <summary>
        /// Created on first access and reused afterwards.
        /// </summary>
        private NetfficeUtilProxy netfficeUtilProxy;
        private NetfficeUtilProxy NetfficeUtilProxy
        {
            get
            {
                if (netfficeUtilProxy == null) netfficeUtilProxy = new NetfficeUtilProxy();

                return netfficeUtilProxy;
            }
        }
        
		protected override void OnUpdate(Widget widget, int flag)
		{
			// Templates must be resolved before one is chosen below; if a dictionary or key is
			// missing, that template stays null and the button's template is left unchanged.
			InitTemplate(widget);
		    Button button = widget as Button;
		    if (button == null) return;

		    ControlTemplate controlTemplate = null;
		    // Caption before this update, compared at the end to detect a sign-in state change.
		    string caption = button.Caption;
            // 클라우드 서비스에 등록된 사용자인지 확인.
            if (NetfficeUtilProxy.FindSessionByNetfficeDriveUrl())
            {
                button.Caption = NetfficeUtilProxy.GetAccountName() + " (" + NetfficeUtil.GetAccountTypeString(widget.Engine) + ")";
                button.FontColor = Color.FromRgb(51, 51, 51);
                button.FontWeight = FontWeights.Regular;

                // The avatar is loaded at background priority on the widget's dispatcher, so the
                // caption is set immediately and the image arrives later, falling back to the
                // login icon when no avatar is returned.
                widget.GetNativeImpl().Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)(() =>
                {
                    button.Image = NetfficeUtil.GetAvatarImage(HwordApp.ControlEngine, avatarSize: new Size(24, 24));
                    if (button.Image == null)
                        button.Image = HwordApp.ControlEngine.ImageManager.GetImage("sm_login");
                }));

                controlTemplate = defaultTemplate;
            }
            else
            {
                button.Caption = HwordApp.ControlEngine.StringManager.GetString("IDS_SignIn");
                controlTemplate = roundingTemplate;
                
            }

            // Assigning only on change avoids re-applying the same template on every update.
            if (controlTemplate != null && button.ControlTemplate != controlTemplate)
                button.ControlTemplate = controlTemplate;

            // A null previous caption skips the refresh, so a button that had no caption does not
            // relayout the title bar.
            if (caption != null && !caption.Equals(button.Caption))
            {
                UpdateTitleBar(HwordApp.FrameManager.CurrentFrame);
                NetfficeUtil.SetNotification(HwordApp.ControlEngine);
            }
		}		

        protected override void OnVisible(Widget widget)
        {
            if (!NetfficeUtil.IsVisibleDramezaSpace(widget.Engine.Framework))
            {
                widget.Visibility = AttrType.Visibility.Collapse;
                return;
            }

            widget.Visibility = AttrType.Visibility.Show;
        }

        protected override void ForcedUpdate(Widget widget)
        {
            if (HwordApp.FrameManager.CurrentFrame.Launcher != null
                && HwordApp.FrameManager.CurrentFrame.Launcher.IsShow())
                this.OnUpdate(widget, 0);
        }        

        private ControlTemplate defaultTemplate;
        private ControlTemplate roundingTemplate;
        private void InitTemplate(Widget widget)
        {
            Button button = widget as Button;
            if (defaultTemplate == null && button != null)
            {
                ResourceDictionary foundationDic;
                if (SharedResourceDictionary.SharedDictionaries.TryGetValue(new Uri("/Talretec.Foundation.UI;component/Themes/MenuItem.xaml", UriKind.RelativeOrAbsolute), out foundationDic))
                {
                    // The key is the button's style name followed by "Template", so a style named
                    // X looks up "XTemplate".
                    ControlTemplate temp = foundationDic[button.ButtonStyle.ToString() + "Template"] as ControlTemplate;
                    if(temp != null) defaultTemplate = temp;
                }
            }

            if (roundingTemplate == null)
            {
                ResourceDictionary hwordDictionary;
                if (SharedResourceDictionary.SharedDictionaries.TryGetValue(new Uri("/Talretec.Foundation.UI;component/Themes/ExternalThemes.xaml", UriKind.RelativeOrAbsolute), out hwordDictionary))
                {
                    ControlTemplate temp = hwordDictionary["RoundingButtonTemplate"] as ControlTemplate;
                    if(temp != null) roundingTemplate = temp;
                }
            }
        }

        private void UpdateTitleBar(FrameWindow frameWindow)
        {
            if (frameWindow == null || frameWindow.TitleBar == null)
                return;

            frameWindow.TitleBar.UpdateLayout();
        }
	}
}
