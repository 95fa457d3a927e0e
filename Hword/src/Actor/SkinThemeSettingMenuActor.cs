/*
 * Lets the user preview program skins from a popup palette opened under the clicked button, and
 * either commit a choice or fall back to the skin that was active on opening. Run records that
 * starting skin, clears the selection state, ticks the radio matching the current skin and wires
 * the handlers. Radio clicks apply skins as previews through ChangeSkin. The setting button
 * commits the chosen skin, and the cancel button or any close without a commit reapplies the
 * starting skin. All handlers of one open palette share the instance fields, which Run resets on
 * every opening.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Frame.Dlg;
using Talretec.Foundation.Interface;
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Hword.Actor
{	
	// 보기 -> 테마설정 버튼 클릭 시 테마 팔레트가 열리도록 함	
	// 테마 팔레트 기본스킨/라이트그레이/다크스킨/시스템설정/설정/취소/사용자설정 버튼 클릭 시 각각 프로그램 테마 설정 작업 수행	
    internal class SkinThemeSettingMenuActor : HwordActor
    {
		/// <summary>
		/// Set only when the setting button commits a skin; the Closed handler reads it to decide
		/// whether to roll back.
		/// </summary>
		private bool isSkinChanged = false;
		/// <summary>
		/// Skin active when the palette opened, and the target of every rollback through SkipSkin.
		/// </summary>
		private string prevSkinName = string.Empty;
		/// <summary>
		/// Last skin a radio or the setting button applied; stays empty until the user picks a skin
		/// different from the starting one.
		/// </summary>
		private string selectedSkinName = string.Empty;
		private ContextMenu contextMenu;
		
		public override bool Run(RunEventArgs args)
		{
			if (args == null || args.Sender == null || args.Engine == null || args.Engine.PathManager == null)
				return false;

			Button button = args.Sender as Button;
			if(button == null)
				return false;

			contextMenu = args.Engine.ContextMenuManager.Load("IDC_SkinThemeSettingMenu");
			if (contextMenu == null)
				return false;

			// Reset on each opening so the choices from an earlier palette cannot affect this one.
			prevSkinName = args.Engine.PathManager.SkinName;
			selectedSkinName = string.Empty;
			isSkinChanged = false;

			contextMenu.PlacementTarget = (args.Sender as Talretec.Controls.Views.View).GetNativeImpl();
			contextMenu.Placement = PlacementMode.Bottom;
			// StaysOpen keeps the popup up on outside clicks, so several radios can be previewed
			// in turn; the buttons close it by clearing IsOpen.
			contextMenu.StaysOpen = true;

			Button userConfigButton = (contextMenu.Find("IDC_UserSettingButton", true) as Button);
			if (userConfigButton != null)
			{
				userConfigButton.Commanding += UserSetting_Commanding;
			}
			
			Radio basicSkinRadio = (contextMenu.Find("IDC_BasicSkin", true) as Radio);
			if (basicSkinRadio != null)
			{
                // The basic radio is ticked when the starting skin is the basic theme itself, or
                // when it is the system-following theme while the OS theme resolves to the basic
                // type.
                if(((SkinManager.AppSystemTheme == prevSkinName) && (SkinManager.GetAppSystemTheme() == SkinManager.ThemeType.Drameza)) || 
                    (SkinManager.DramezaTheme == prevSkinName))
                    basicSkinRadio.IsChecked = true;                

				basicSkinRadio.Commanding += Radio_Commanding;
			}

			Radio lightGrayRadio = (contextMenu.Find("IDC_LightGray", true) as Radio);
			if (lightGrayRadio != null)
			{
				if (SkinManager.LightGrayTheme == prevSkinName)
					lightGrayRadio.IsChecked = true;

				lightGrayRadio.Commanding += Radio_Commanding;
			}
			
			Radio darkSkinRadio = (contextMenu.Find("IDC_DarkSkin", true) as Radio);
			if (darkSkinRadio != null)
			{
				if (SkinManager.DarkTheme == prevSkinName)
					darkSkinRadio.IsChecked = true;

				darkSkinRadio.Commanding += Radio_Commanding;
			}

			Radio systemSettingRadio = (contextMenu.Find("IDC_SystemSetting", true) as Radio);

            if (systemSettingRadio != null)
            {
                //현재 OS의 설정테마가 기본 테마인 경우
                if (SkinManager.GetAppSystemTheme() == SkinManager.ThemeType.Drameza)
                {
                    // With the OS on the basic type the system item is hidden and gets no handler,
                    // so it can never be checked or clicked here.
                    systemSettingRadio.Visibility = AttrType.Visibility.Hide; //항목을 숨김
                }
                else
                {
                    if (SkinManager.AppSystemTheme == prevSkinName)
                        systemSettingRadio.IsChecked = true;

                    systemSettingRadio.Commanding += Radio_Commanding;
                }
            }

            Button settingButton = (contextMenu.Find("IDC_Setting", true) as Button);
			settingButton.Commanding += SettingButton_Commanding;

			Button cancelButton = (contextMenu.Find("IDC_Cancel", true) as Button);
			cancelButton.Commanding += CancelButton_Commanding;

			// Any close that did not commit, whether by cancel or after previews only, reapplies
			// the starting skin; in every case the toggle button is released.
			contextMenu.Closed += (s, e) => 
			{
				if (!isSkinChanged)
					SkipSkin(args.Engine);

				button.IsChecked = false;
			};

			// The title-bar button stays checked for as long as the palette is open.
			button.IsChecked = true;
			contextMenu.IsOpen = true;

			return true;
		}
		
		/// <summary>
		/// Reapplies the starting skin with the preview flag set; it does nothing when no engine is
		/// given or no starting skin was recorded.
		/// </summary>
		private void SkipSkin(Engine engine)
		{
			if (engine == null)
				return;

			if (string.IsNullOrEmpty(prevSkinName))
				return;

			engine.FrameSite.ChangeSkin(prevSkinName, true);
		}
		
		// 취소 -> 테마 팔레트 취소 단추 클릭 시 수행 함수
		private void CancelButton_Commanding(object sender, EventArgs e)
		{
			Button btn = sender as Button;
			if (btn == null)
				return;

			if (btn.Engine == null)
				return;

			// Closing then raises Closed, which calls SkipSkin again because nothing was
			// committed.
			SkipSkin(btn.Engine);
			contextMenu.IsOpen = false;
		}

		// 설정 -> 테마 팔레트 설정 단추 클릭 시 수행 함수
		private void SettingButton_Commanding(object sender, EventArgs e)
		{
			Button btn = sender as Button;
			if (btn == null)
				return;

			if (btn != null && btn.Engine != null)
			{
				// Commits only if a radio already selected a skin; with no selection the palette
				// just closes.
				if (!string.IsNullOrEmpty(selectedSkinName))
					ChangeSkin(btn.Engine, false, selectedSkinName);
			}

			contextMenu.IsOpen = false;
		}

		// 사용자 설정 -> 테마 팔레트 사용자 설정 단추 클릭 시 수행 함수
		private void UserSetting_Commanding(object sender, EventArgs e)
		{
			Button btn = sender as Button;
			if (btn == null || btn.Engine == null || btn.Engine.PathManager == null)
				return;

			// The user settings dialog opens modally on top of the palette and is disposed when it
			// returns.
			using (UserConfigDlg dlg = new UserConfigDlg(btn.Engine, HwordApp.Instance.FrameEngine))
			{
				dlg.ShowDialog();
			}
		}

		// 테마 팔레트 각 라디오 단추들 클릭 시 수행 함수 
		// 각각 기본스킨(고정), 라이트그레이, 다크스킨, 윈도우 설정(윈도우 사용 시)에 대해 공통으로 적용
		private void Radio_Commanding(object sender, EventArgs e)
		{
			Radio radio = sender as Radio;
			if (radio == null || radio.Engine == null)
				return;

			string skinName = string.Empty;
			switch (radio.Id)
			{
				case "IDC_BasicSkin":
					skinName = SkinManager.DramezaTheme;
					break;

				case "IDC_LightGray":
					skinName = SkinManager.LightGrayTheme;
					break;

				case "IDC_DarkSkin":
					skinName = SkinManager.DarkTheme;
					break;

				case "IDC_SystemSetting":
					skinName = SkinManager.AppSystemTheme;
					break;
			}

			// An Id not listed above leaves skinName empty, and that empty name is still passed
			// on.
			ChangeSkin(radio.Engine, true, skinName);
		}
		
		private void ChangeSkin(Engine engine, bool isPreview, string skinName)
		{
			if (engine == null)
				return;

			// Example: the palette opens on the dark skin and the user clicks dark first; this
			// returns and selectedSkinName stays empty. After light gray has been picked,
			// selectedSkinName is no longer empty, so clicking dark again does preview it.
			if (string.IsNullOrEmpty(selectedSkinName) && skinName == prevSkinName)
				return;

			selectedSkinName = skinName;

			// A preview only swaps the skin; the commit path also raises both changed flags and
			// shows the info message.
			engine.FrameSite.ChangeSkin(selectedSkinName, isPreview);
			if (!isPreview)
			{
				isSkinChanged = true;
				engine.SkinManager.IsSkinChanged = true;
				
				engine.Framework.ShowMessageBox(engine.StringManager.GetString("IDS_SkinSettingInfo"));
			}
		}
	}
}
