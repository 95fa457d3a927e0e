/*
 * Two startup checks read the Windows registry; when one finds its condition, it shows a message
 * box and returns true. IsRequiredReboot looks for a pending-restart value under RunOnce and can
 * restart the machine. IsReducedColorMode looks for a reduced-color compatibility flag set for
 * this code's assembly path. Both show Korean text only when the current culture name is exactly
 * "ko-KR", and every other culture gets English.
 */
using System;
using Microsoft.Win32;

namespace Talretec.Static
{
    public class CommonUtil
    {
        public static bool IsRequiredReboot()
        {
            // Check Registry
            RegistryKey localRegKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, Environment.Is64BitOperatingSystem ? RegistryView.Registry32 : RegistryView.Registry64);
            // On a 64-bit OS this key is the 32-bit (WOW6432Node) view of HKLM; otherwise the
            // 64-bit view is requested.
            if (localRegKey != null)
            {
                RegistryKey rebootRegKey = localRegKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\RunOnce", false);
                // Only the presence of the named value matters; its data is never read.
                if (rebootRegKey != null && rebootRegKey.GetValue(@"rraReboot130") != null)
                {
                    // If rraReboot is exist -> Show Reboot Message -> return true
                    string message = null;
                    if (System.Globalization.CultureInfo.CurrentCulture.Name == "ko-KR")
                    {
                        message = "한컴오피스가 정상적으로 업데이트되지 않았습니다. 컴퓨터를 다시 시작하지 않으면 한컴오피스를 실행할 수 없습니다. 지금 다시 시작하시겠습니까?";
                    }
                    else
                    {
                        message = "Drameza Office was not updated correctly. Drameza Office cannot be run until you restart your computer. Do you want to restart it now?";
                    }

                    if (System.Windows.MessageBox.Show(message, System.Diagnostics.Process.GetCurrentProcess().ProcessName, System.Windows.MessageBoxButton.YesNo) == System.Windows.MessageBoxResult.Yes)
                    {
                        // '-r -t 0' asks Windows to restart at once. True is returned whether the
                        // user chose Yes or No.
                        System.Diagnostics.Process.Start("shutdown.exe", "-r -t 0");
                    }

                    return true;
                }
            }
            return false;
        }

        public static bool IsReducedColorMode()
        {
            // HKEY_CURRENT_USER\SOFTWARE\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers
            RegistryKey userRegKey = RegistryKey.OpenBaseKey(RegistryHive.CurrentUser, Environment.Is64BitOperatingSystem ? RegistryView.Registry64 : RegistryView.Registry32);

            // Unlike IsRequiredReboot, this opens the registry view that matches the OS bitness.
            RegistryKey reducedColorModeKey = userRegKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows NT\CurrentVersion\AppCompatFlags\Layers");
            if (reducedColorModeKey != null)
            {
                string[] valueNames = reducedColorModeKey.GetValueNames();

                if (valueNames != null)
                {
                    foreach (string valueName in valueNames)
                    {
                        // Value names under Layers are executable paths. The comparison is
                        // case-insensitive through ToLower and uses the location of the assembly
                        // that contains this class.
                        if (System.Reflection.Assembly.GetExecutingAssembly().Location.ToLower() == valueName.ToLower())
                        {
                            string data = reducedColorModeKey.GetValue(valueName) as string;
                            if (!string.IsNullOrEmpty(data))
                            {
                                // This is a case-sensitive substring test, so data such as '~
                                // 256COLOR' matches.
                                if (data.Contains("256COLOR") || data.Contains("16BITCOLOR"))
                                {
                                    string message = null;
                                    if (System.Globalization.CultureInfo.CurrentCulture.Name == "ko-KR")
                                    {
                                        message = "축소된 컬러 모드는 지원되지 않습니다. 응용 프로그램 실행 파일의[속성 > 호환성] 탭에서[축소된 컬러 모드]를 선택 해제하세요.";
                                    }
                                    else
                                    {
                                        message = "Reduced color mode is not supported. Uncheck Reduced color mode in the Properties > Compatibility tab of the application executable file.";
                                    }

                                    System.Windows.MessageBox.Show(message, System.Diagnostics.Process.GetCurrentProcess().ProcessName, System.Windows.MessageBoxButton.OK);

                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            return false;
        }
    }
}
