/*
 * Builds a notice dialog from one UpdateServerResult. PageUtil maps the result to a message, used
 * as both title and body, and to a ButtonType layout that decides which buttons become visible.
 * The constructor loads the XAML and adds Alt-key shortcuts unless the resource culture is ar-SA,
 * which instead switches the window to right-to-left; it then calls MessageInit. Each button
 * handler and shortcut stores a ButtonType in UserSelected and closes the window, and
 * GetUserSelected returns that choice. Window_Loaded centers the dialog over MainWindow.TempWindow
 * once actual sizes are known.
 */
using System.Windows;
using System.Windows.Input;
using EvriLor.Update.UpdateControl;

namespace EvriLor.Update
{
    /// <summary>
    /// NoticeMsgBox.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class NoticeMsgBox
    {
        /// <summary>
        /// Serves two roles: it is the layout returned by ErrorCodeToButtonType and the choice
        /// stored in UserSelected. MessageInit has no case for Cancel or Change, so as layouts they
        /// make no button visible. As choices, Cancel, OK, Retry and Change are the only values the
        /// handlers store.
        /// </summary>
        public enum ButtonType
        {
            OK = 0,
            Cancel = 1, //Buttons
            OKCancel = 2,
            Retry = 3,
            RetryCancel = 4,
            None = 5, 
            YesOrNo = 6,
            Change = 7,             // 사용자가 '적용' 버튼
            ChangeOrOk = 8           // 사용자가 파일 포멧 이상으로 인해 '다시' 시도 버튼 또는 '확인' 버튼
        }
        /// <summary>
        /// Layout chosen in MessageInit; only its switch reads it.
        /// </summary>
        private ButtonType Type;
        /// <summary>
        /// The user's choice. Until a handler runs it holds the enum default, OK (0), so closing
        /// the window any other way also reads back as OK.
        /// </summary>
        private ButtonType UserSelected;
        
        

        /// <summary>
        /// Binds five Alt shortcuts on the window through RoutedCommands: R to Retry, S and Y to
        /// the agree handler, C and N to the cancel handler. The letters match the "(R)", "(S)",
        /// "(C)", "(Y)" and "(N)" suffixes MessageInit adds to the labels. The bindings are added
        /// whatever the layout, so a shortcut runs its handler even when its button is hidden.
        /// </summary>
        private void AddHotKey()
        {
            try
            {
                RoutedCommand rCommand_Retry = new RoutedCommand();
                rCommand_Retry.InputGestures.Add(new
                System.Windows.Input.KeyGesture(Key.R, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(rCommand_Retry, Retry_Button_Click));

                RoutedCommand rCommand_OK = new RoutedCommand();
                rCommand_OK.InputGestures.Add(new
                System.Windows.Input.KeyGesture(Key.S, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(rCommand_OK, Agree_Button_Click));

                RoutedCommand rCommand_Cancel = new RoutedCommand();
                rCommand_Cancel.InputGestures.Add(new
                System.Windows.Input.KeyGesture(Key.C, ModifierKeys.Alt));
                CommandBindings.Add(new CommandBinding(rCommand_Cancel, Cancel_Button_Click));

                RoutedCommand rCommand_Yes = new RoutedCommand();
                rCommand_Yes.InputGestures.Add(new
                System.Windows.Input.KeyGesture(Key.Y, ModifierKeys.Alt));
                // Yes shares the agree handler, so a Yes answer is stored as ButtonType.OK.
                CommandBindings.Add(new CommandBinding(rCommand_Yes, Agree_Button_Click));

                RoutedCommand rCommand_No = new RoutedCommand();
                rCommand_No.InputGestures.Add(new
                System.Windows.Input.KeyGesture(Key.N, ModifierKeys.Alt));
                // No shares the cancel handler and is stored as ButtonType.Cancel.
                CommandBindings.Add(new CommandBinding(rCommand_No, Cancel_Button_Click));
            }
            catch(System.Exception exp)
            {
                // A failure is shown in a message box instead of being thrown, so the constructor
                // goes on and the dialog still opens, without the shortcuts that were not yet
                // bound.
                MessageBox.Show(exp.ToString(), "HotKeyTest", MessageBoxButton.OK);
            }
        }

        public NoticeMsgBox(UpdateServerResult result)
        {
            InitializeComponent();

            // ar-SA gets no shortcuts, and MessageInit likewise leaves the letter suffixes off its
            // labels there.
            if(EvriLor.Properties.Resources.Culture.IetfLanguageTag != "ar-SA")
            {
                AddHotKey();
            }

            if ( EvriLor.Properties.Resources.Culture.IetfLanguageTag == "ar-SA")
            {
                this.FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }
            MessageInit(result);
        }

        private void MessageInit(UpdateServerResult result)
        {
            // The same localized message fills both the window title and the body text.
            Title = EvriLor.Update.UpdateControl.PageUtil.ErrorCodeToMessage(result);
            Text.Text = EvriLor.Update.UpdateControl.PageUtil.ErrorCodeToMessage(result);

            if ( EvriLor.Properties.Resources.Culture.IetfLanguageTag == "ar-SA")
            {
                Retry_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Retry;
                Agree_Button.Content = EvriLor.Properties.Resources.Check_Button;
                Cancel_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Cancel;
                Yes_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Yes;
                No_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_No;
                Change_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Change;
            }
            else
            {
                Retry_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Retry + "(R)";
                Agree_Button.Content = EvriLor.Properties.Resources.Check_Button + "(S)";
                Cancel_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Cancel + "(C)";
                Yes_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Yes + "(Y)";
                No_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_No + "(N)";
                // Change has no shortcut, so its label gets no suffix in either branch.
                Change_Button.Content = EvriLor.Properties.Resources.UpdatePage_ResStr_ButtonText_Change;
            }
            

            Type = EvriLor.Update.UpdateControl.PageUtil.ErrorCodeToButtonType(result);

            // Each case only makes buttons visible and never hides any, so every other button
            // keeps the visibility it already has. For example, a result mapped to RetryCancel
            // shows Retry, Cancel and Close_Button_Panel.
            switch (Type)
            {
                case ButtonType.OK:
                    {
                        Agree_Button.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
                case ButtonType.OKCancel:
                    {
                        Agree_Button.Visibility = System.Windows.Visibility.Visible;
                        Cancel_Button.Visibility = System.Windows.Visibility.Visible;
                        // Close_Button_Panel is shown only by the two layouts that also offer
                        // Cancel.
                        Close_Button_Panel.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
                case ButtonType.Retry:
                    {
                        Retry_Button.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
                case ButtonType.RetryCancel:
                    {
                        Retry_Button.Visibility = System.Windows.Visibility.Visible;
                        Cancel_Button.Visibility = System.Windows.Visibility.Visible;
                        Close_Button_Panel.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
                case ButtonType.None:
                    {
                        //버튼이 없으므로 확인버튼 추가
                        Agree_Button.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
                case ButtonType.YesOrNo:
                    {
                        Yes_Button.Visibility = System.Windows.Visibility.Visible;
                        No_Button.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }

                case ButtonType.ChangeOrOk:
                    {
                        // Clicking Change stores ButtonType.Change; the agree button stores OK.
                        Change_Button.Visibility = System.Windows.Visibility.Visible;
                        Agree_Button.Visibility = System.Windows.Visibility.Visible;
                        break;
                    }
            }

            // Update:469 hwp file에 대한 경고 메지시박스는 아이콘을 삽입하지 않는다 이유는 모름
            if(result == UpdateServerResult.Notice_Hwpx_File_Format || result == UpdateServerResult.Notice_Hwpx_File_Format_Change)
            {
                Icon.Visibility = System.Windows.Visibility.Collapsed;
            }
            
        }

        /// <summary>
        /// Runs after layout, so ActualWidth and ActualHeight hold real sizes. The dialog is
        /// centered on MainWindow.TempWindow: with that window at Left 100 and 800 wide, and this
        /// dialog 400 wide, Left = 100 + 400 - 200 = 300.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Top_Title.Text = EvriLor.Properties.Resources.UpdatePage_AppTitle;
           
            Left = MainWindow.TempWindow.Left + MainWindow.TempWindow.ActualWidth / 2 - this.ActualWidth / 2;
            Top = MainWindow.TempWindow.Top + MainWindow.TempWindow.ActualHeight / 2 - this.ActualHeight / 2;

            // Caps the text width so it fits beside the icon. For example, MaxWidth 500, panel
            // margins 20 and 20, an icon 48 wide and a right margin of 12 give 500 - 20 - 20 - 48
            // - 12 = 400.
            Text.MaxWidth = NoticeMsgBoxWindow.MaxWidth - MainPanel.Margin.Left - MainPanel.Margin.Right - Icon.ActualWidth - Icon.Margin.Right;
        }

        private void Window_ContentRendered(object sender, System.EventArgs e)
        {
            
        }

        private void Window_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Lets the user drag the window from anywhere on it. DragMove needs the left button to
            // be down, which holds inside this handler.
            this.DragMove();
        }

        private void Close_Button_MouseLeftButtonDown(object sender, RoutedEventArgs e)
        {
            // The close button counts as a Cancel answer.
            UserSelected = ButtonType.Cancel;
            Close();
        }

        private void Cancel_Button_Click(object sender, RoutedEventArgs e)
        {
            UserSelected = ButtonType.Cancel;
            Close();
        }

        private void Agree_Button_Click(object sender, RoutedEventArgs e)
        {
            UserSelected = ButtonType.OK;
            Close();
        }

        private void Retry_Button_Click(object sender, RoutedEventArgs e)
        {
            UserSelected = ButtonType.Retry;
            Close();
        }

        private void Change_Button_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            UserSelected = ButtonType.Change;
            Close();
        }


        /// <summary>
        /// Returns the stored choice; see UserSelected for the value when no handler ran.
        /// </summary>
        public ButtonType GetUserSelected()
        {
            return UserSelected;
        }

        
    }
}
