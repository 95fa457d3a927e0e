/*
 * Shows the modal terms dialog. On load it centres itself over MainWindow.TempWindow and fills its
 * rich text box from an RTF resource, using plain text when Windows high contrast is on.
 * Agree_Button_Click, also bound to Alt+S outside ar-SA, writes Update_EULA_Check = "True" under
 * the update key, trying the 6432Node path when the first key is missing, and then closes.
 * MainWindow.ShowAdsEULA reads that value to skip the dialog on later starts.
 */
using EvriLor.Update.UpdateControl;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Text;
using System.Windows.Controls;
using Constants = EvriLor.Update.UpdateControl.Constants;
using System.Windows.Forms;

namespace EvriLor.Update
{
    /// <summary>
    /// NoticeEULABox.xaml에 대한 상호 작용 논리
    /// </summary>
    public partial class NoticeEULABox : Window
    {
        /// <summary>
        /// 각 버튼의 타입에 따라 형변환 가능한 int형 Enum
        /// </summary>
        public enum ButtonType : int
        {
            /// <summary>
            /// Values start at 0 and rise by one, so Cancel is 1 and ChangeOrOk is 8 when cast to
            /// int.
            /// </summary>
            OK = 0,
            Cancel,
            OKCancel,
            Retry,
            RetryCancel,
            None,
            YesOrNo,
            Change,
            ChangeOrOk
        }
        private ButtonType Type;
        /// <summary>
        /// The user's choice; Agree_Button_Click sets it to OK before writing the registry.
        /// </summary>
        private ButtonType UserSelected;

        public NoticeEULABox()
        {
            InitializeComponent();

            // The Alt+S hotkey is registered for every culture except ar-SA.
            if (Properties.Resources.Culture.IetfLanguageTag != "ar-SA")
            {
                AddHotKey();
            }

            if (Properties.Resources.Culture.IetfLanguageTag == "ar-SA")
            {
                FlowDirection = System.Windows.FlowDirection.RightToLeft;
            }
        }

        public void SetRTFText()
        {
            MemoryStream stream = null;
            string szEULA = string.Empty;

            szEULA = Properties.Resources.EULA_Drameza_Office_Viewer_ko_KR;

            // Encoding.Default converts the RTF string to bytes in the system code page, which is
            // what Selection.Load reads.
            stream = new MemoryStream(Encoding.Default.GetBytes(szEULA));

            try
            {
                if (stream != null && EULABox != null)
                {
                    // In high contrast, the RTF is converted through a WinForms RichTextBox and
                    // only its plain text is inserted, which drops its colours. Otherwise the RTF
                    // is loaded as it is. Any failure leaves the box as designed.
                    if (SystemInformation.HighContrast)
                    {
                        System.Windows.Forms.RichTextBox rtbTemp = new System.Windows.Forms.RichTextBox();
                        rtbTemp.Rtf = szEULA;
                        EULABox.Selection.Text = rtbTemp.Text;
                    }
                    else
                    {
                        EULABox.Selection.Load(stream, System.Windows.DataFormats.Rtf);
                    }

                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// HotKey 설정.
        /// </summary>
        private void AddHotKey()
        {
            // The RoutedCommand carries an Alt+S gesture, and the window's CommandBinding routes
            // it to Agree_Button_Click. That handler fits ExecutedRoutedEventHandler because
            // ExecutedRoutedEventArgs derives from RoutedEventArgs.
            try
            {
                //변수선언
                System.Windows.Input.RoutedCommand Agree_RoutedCommand = new System.Windows.Input.RoutedCommand();

                //HotKey 추가
                Agree_RoutedCommand.InputGestures.Add(new KeyGesture(Key.S, ModifierKeys.Alt));

                //HotKey 이벤트 추가
                this.CommandBindings.Add(new CommandBinding(Agree_RoutedCommand, Agree_Button_Click));
            }
            catch (Exception ex)
            {
                System.Windows.MessageBox.Show(ex.ToString(), "HotKeyTest", MessageBoxButton.OK);
            }
        }

        /// <summary>
        /// NoticeBox창이 생성된 후(로딩된 후) 발생하는 이벤트 핸들러
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Centres the dialog on MainWindow.TempWindow using both windows' actual sizes, which
            // are known by Loaded. Example: an owner at Left 100 with width 800 and a dialog of
            // width 400 gives 100 + 400 − 200 = 300.
            this.Left = MainWindow.TempWindow.Left + (MainWindow.TempWindow.ActualWidth / 2) - (this.ActualWidth / 2);
            this.Top = MainWindow.TempWindow.Top + (MainWindow.TempWindow.ActualHeight / 2) - (this.ActualHeight / 2);

            SetRTFText();
        }

        /// <summary>
        /// NoticeBox창이 화면에 랜더링 된 후 발생하는 이벤트 핸들러.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_ContentRendered(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// 마우스 왼쪽 버튼으로 창 이동
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            DragMove();
        }

        /// <summary>
        /// Agree 버튼 클릭시의 코드
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Agree_Button_Click(object sender, RoutedEventArgs e)
        {
            UserSelected = ButtonType.OK;
            try
            {
                // Passing true requests write access. Exceptions are ignored and the dialog closes
                // either way, so if the write fails, ShowAdsEULA shows the dialog again on the
                // next launch.
                RegistryKey UpdateKey = Registry.LocalMachine.OpenSubKey(Constants.HKLM_UPDATE, true);
                if (UpdateKey == null)
                    UpdateKey = Registry.LocalMachine.OpenSubKey(Constants.HKLM_UPDATE_6432NODE, true);

                if (UpdateKey != null)
                    UpdateKey.SetValue("Update_EULA_Check", "True", RegistryValueKind.String);
            }
            catch (Exception)
            {
               
            }
            Close();
        }
    }
}
