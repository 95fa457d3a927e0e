using System;
using System.IO;
using System.Reflection;
using System.Windows.Input;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Xunit;

namespace Talretec.Foundation.UI.Tests
{
    /// <summary>
    /// ShortCutManager's answer to a key, which the apps' key handlers turn into e.Handled
    /// (!= null): null leaves the key to the view. Under Mono the frame site that runs a matched
    /// command and the UX XML map loader need WPF, so the map is built by hand and only keys that
    /// need no frame site are pressed. Mono cannot read the KeyEventArgs overload (PresentationCore)
    /// and so binds no direct call: the ModifierKeys overload is bound through reflection.
    /// </summary>
    public class ShortCutTests
    {
        delegate bool? PressKey(FrameSite frameSite, ModifierKeys modifiers, Key key, ShortCutMode targetMode, bool useDefaultMode);

        static PressKey Bind(ShortCutManager manager)
        {
            foreach (MethodInfo method in typeof(ShortCutManager).GetMethods())
            {
                try
                {
                    if (method.Name == "ProcessShortCut")
                        return (PressKey)Delegate.CreateDelegate(typeof(PressKey), manager, method);
                }
                catch (FileNotFoundException)
                {
                }
            }
            return null;
        }

        [Fact]
        public void KeyWithoutShortCutIsLeftToTheView()
        {
            ShortCutManager manager = new ShortCutManager();
            ShortCutMap map = new ShortCutMap(ShortCutMode.None);
            map.Add(new ShortCut(ShortCutMode.None, "FindDlg", ModifierKeys.Control, Key.K, Key.F));
            manager.ShortCutMaps.Add(ShortCutMode.None, map);
            PressKey press = Bind(manager);

            Assert.Null(press(null, ModifierKeys.None, Key.A, ShortCutMode.Default, true));
            Assert.Null(press(null, ModifierKeys.Control, Key.LeftCtrl, ShortCutMode.Default, true));
            Assert.True(press(null, ModifierKeys.Control, Key.K, ShortCutMode.Default, true));
            Assert.Null(press(null, ModifierKeys.Control, Key.C, ShortCutMode.Default, true));
        }
    }
}
