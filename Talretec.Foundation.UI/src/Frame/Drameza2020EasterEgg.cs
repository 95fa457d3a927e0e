/*
 * Switches the application to an event theme once and plays typing sounds while that theme is in
 * use. Run sets the engine's theme and skin names to the event values and records that this was
 * done, so later runs do nothing. The constructor subscribes to frame creation and closing so a
 * key handler is attached to each frame window and later removed. It also preloads five media
 * players per sound kind from the theme's sound folder. Each key press plays the next player of
 * its kind in turn, so quick repeats overlap instead of cutting each other off.
 */
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Views;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Talretec.Frame
{
    public class Drameza2020EasterEgg : ITalretecEasterEgg, IDisposable
    {
        #region Member Variables

        /// <summary>
        /// ThemeName is both the UX XML name that IsActivated compares against and the skin folder
        /// that holds the sound files.
        /// </summary>
        public static readonly string ThemeName = "Event2020";
        public static readonly string SkinName = "Event2020";


        private FrameEngine FrameEngine
        {
            get;
            set;
        }

        private DispatcherTimer timer;
        private Talretec.SplashScreen.SplashScreen splash;
        /// <summary>
        /// Index of the next player to use in each list; PlaySound advances it and InitSoundPlayers
        /// resets it to 0.
        /// </summary>
        private int lastKeySoundChannelIndex = 0;
        private int lastEnterSoundChannelIndex = 0;
        private int lastBackSoundChannelIndex = 0;
        private List<MediaPlayer> keySoundPlayers;
        private List<MediaPlayer> enterSoundPlayers;
        private List<MediaPlayer> backSoundPlayers;
        private string appName;
        private string versionName;


        #endregion //Member Variables

        #region Properties

        /// <summary>
        /// The getter reads the stored flag for the app and version given at construction, through
        /// the static RecentManager call. The setter writes through the engine's RecentManager
        /// instance without passing either.
        /// </summary>
        public bool IsAlreadyEasterEgg
        {
            get
            {
                return RecentManager.GetIsAlreadyEasterEgg(appName, versionName);
            }
            set
            {
                FrameEngine.ControlEngine.RecentManager.SetIsAlreadyEasterEgg(value);
            }
        }

        /// <summary>
        /// Loads the option info for the given version into the framework before querying
        /// RetroTrial, so the answer belongs to that version.
        /// </summary>
        public static bool IsOption(Framework framework, string versionName)
        {
            framework.InitOptionInfo(versionName);
            return framework.IsOption("RetroTrial");
        }

        #endregion //Properties

        #region Constructor

        public Drameza2020EasterEgg(FrameEngine frameEngine, string appName, string versionName)
        {
            this.FrameEngine = frameEngine;
            this.appName = appName;
            this.versionName = versionName;

            // Without a FrameManager no key handler is ever attached, so no sounds play, although
            // the players are still loaded.
            if (FrameEngine.FrameManager != null)
            {
                FrameEngine.FrameManager.FrameCreated += FrameManager_FrameCreated;
                FrameEngine.FrameManager.FrameClosed += FrameManager_FrameClosed;
            }

            InitSoundPlayers();
        }

        #endregion //Constructor

        #region IDisposable

        private bool disposed = false;

        public void Dispose()
        {
            Dispose(true);
        }

        private void Dispose(bool disposing)
        {
            if (disposed) return;
            //allocatable in dispose pattern
            if (disposing)
            {
                UnregisterEvent();

                // UnregisterEvent has to run first, because it reaches FrameManager through
                // FrameEngine.
                FrameEngine = null;

                if (timer != null)
                {
                    timer.Stop();
                    timer = null;
                }
                if (splash != null)
                {
                    splash.Dispose();
                    splash = null;
                }
                if (keySoundPlayers != null)
                {
                    keySoundPlayers.Clear();
                    keySoundPlayers = null;
                }
                if (enterSoundPlayers != null)
                {
                    enterSoundPlayers.Clear();
                    enterSoundPlayers = null;
                }
                if (backSoundPlayers != null)
                {
                    backSoundPlayers.Clear();
                    backSoundPlayers = null;
                }
            }
            disposed = true;
        }

        private void UnregisterEvent()
        {
            if (FrameEngine != null && FrameEngine.FrameManager != null)
            {
                FrameEngine.FrameManager.FrameCreated -= FrameManager_FrameCreated;
                FrameEngine.FrameManager.FrameClosed -= FrameManager_FrameClosed;
            }
        }

        #endregion //IDisposable

        #region EventHandler

        private void FrameManager_FirstFrameLoaded(object sender, EventArgs e)
        {
            FrameEngine.FrameManager.FirstFrameLoaded -= FrameManager_FirstFrameLoaded;
        }

        /// <summary>
        /// The sender is expected to be the new FrameWindow; any other sender is ignored.
        /// </summary>
        private void FrameManager_FrameCreated(object sender, EventArgs e)
        {
            FrameWindow frameWindow = sender as FrameWindow;
            if (frameWindow != null)
            {
                frameWindow.PreviewKeyDown += Frame_PreviewKeyDown;
            }
        }

        /// <summary>
        /// Detaches the handler added at creation, so a closed frame no longer holds a reference to
        /// this object.
        /// </summary>
        private void FrameManager_FrameClosed(object sender, EventArgs e)
        {
            FrameWindow frameWindow = sender as FrameWindow;
            if (frameWindow != null)
            {
                frameWindow.PreviewKeyDown -= Frame_PreviewKeyDown;
            }
        }

        private void Frame_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // IsActivated compares the current UX XML name, so sounds play only while the event
            // theme is the one in use.
            if (FrameEngine == null || IsActivated == false)
                return;

            // An option value of 1 turns the sounds off; any other value leaves them on.
            if (FrameEngine.ControlEngine.Framework.GetOption("DisableKeyboardSound") == 1)
                return;

            // No sound plays while a text box of the window holds keyboard focus. Some element
            // always holds it during a key event (the document's host while typing in it).
            if (Keyboard.FocusedElement is EditImplBase)
                return;

            Key key = e.GetRealKey();
            // Backspace and Enter have their own pools; every other key uses the general key pool.
            switch (key)
            {
                case System.Windows.Input.Key.Back:
                    // The returned index is stored so the next press of that kind uses the
                    // following player.
                    lastBackSoundChannelIndex = PlaySound(backSoundPlayers, lastBackSoundChannelIndex);
                    break;
                case System.Windows.Input.Key.Return:
                    lastEnterSoundChannelIndex = PlaySound(enterSoundPlayers, lastEnterSoundChannelIndex);
                    break;
                default:
                    lastKeySoundChannelIndex = PlaySound(keySoundPlayers, lastKeySoundChannelIndex);
                    break;
            }

        }

        #endregion //EventHandler

        #region ITalretecEasterEgg Impl

        public string GetThemeName()
        {
            return ThemeName;
        }

        public string GetSkinName()
        {
            return Drameza2020EasterEgg.SkinName;
        }

        /// <summary>
        /// Kept in the engine's RecentManager; ChangeEventTheme sets it to true.
        /// </summary>
        public bool IsStarted
        {
            get
            {
                return FrameEngine.ControlEngine.RecentManager.GetIsStartedEasterEgg();
            }
            set
            {
                FrameEngine.ControlEngine.RecentManager.SetIsStartedEasterEgg(value);
            }
        }

        public bool IsActivated
        {
            get
            {
                return FrameEngine.ControlEngine.PathManager.UxXmlName == ThemeName;
            }
        }

        /// <summary>
        /// Applies the theme only once: CheckCondition fails as soon as IsAlreadyEasterEgg is
        /// stored, and Run stores it right after switching.
        /// </summary>
        public void Run()
        {
            if (CheckCondition() == false)
                return;

            ChangeEventTheme();
            IsAlreadyEasterEgg = true;
        }

        #endregion //ITalretecEasterEgg Impl

        #region Public Function

        /// <summary>
        /// Returns true only while no applied flag is stored for this app and version.
        /// </summary>
        public bool CheckCondition()
        {
            if (IsAlreadyEasterEgg)
                return false;

            return true;
        }

        #endregion //Public Function

        #region Private Function

        private bool ShowMessageBox()
        {
            string message = FrameEngine.ControlEngine.StringManager.GetString("IDS_AskEventTheme");
            string[] buttonTexts = new string[]
                        {
                            FrameEngine.ControlEngine.StringManager.GetString("IDS_Yes"),
                            FrameEngine.ControlEngine.StringManager.GetString("IDS_No")
                        };
            Talretec.Controls.MessageBox.Result result = Talretec.Controls.MessageBox.Show(FrameEngine.ControlEngine, message, "", Talretec.Controls.MessageBox.ButtonStyle.YesNo, Talretec.Controls.MessageBox.IconStyle.Warning, buttonTexts);
            if (result == Talretec.Controls.MessageBox.Result.Yes)
            {
                ChangeEventTheme();
                return true;
            }

            return false;
        }

        private void ChangeEventTheme()
        {
            IsStarted = true;
            // Setting UxXmlName to ThemeName is what makes IsActivated true and enables the key
            // sounds.
            FrameEngine.ControlEngine.PathManager.UxXmlName = ThemeName;
            FrameEngine.ControlEngine.PathManager.SkinName = SkinName;
        }

        private void CloseAfterDelay(object sender, EventArgs e)
        {
            if (timer != null && splash != null)
            {
                timer.Stop();
                splash.Close();
            }
        }

        #endregion //Private Function

        #region KeyboardSound

        private void InitSoundPlayers()
        {
            // If the theme's sound folder is missing, the lists stay null and PlaySound returns 0
            // without playing anything.
            string soundPath = FrameEngine.ControlEngine.PathManager.GetSkinFileDir(ThemeName) + @"\sound\";
            if (Directory.Exists(soundPath) == false)
                return;

            lastKeySoundChannelIndex = 0;
            lastEnterSoundChannelIndex = 0;
            lastBackSoundChannelIndex = 0;

            // Existing lists are cleared and reused, so a repeated call rebuilds the pools instead
            // of appending to them.
            if (keySoundPlayers == null)
                keySoundPlayers = new List<MediaPlayer>();
            else
                keySoundPlayers.Clear();

            if (enterSoundPlayers == null)
                enterSoundPlayers = new List<MediaPlayer>();
            else
                enterSoundPlayers.Clear();

            if (backSoundPlayers == null)
                backSoundPlayers = new List<MediaPlayer>();
            else
                backSoundPlayers.Clear();

            // Five players per kind let up to five sounds of the same kind overlap; each kind
            // loads its own wav file.
            for (int i = 0; i < 5; i++)
            {
                MediaPlayer mediaPlayer = new MediaPlayer();
                mediaPlayer.Volume = 1;
                mediaPlayer.Open(new Uri(soundPath + @"Typing_key.wav"));
                keySoundPlayers.Add(mediaPlayer);

                mediaPlayer = new MediaPlayer();
                mediaPlayer.Volume = 1;
                mediaPlayer.Open(new Uri(soundPath + @"Typing_ent.wav"));
                enterSoundPlayers.Add(mediaPlayer);

                mediaPlayer = new MediaPlayer();
                mediaPlayer.Volume = 1;
                mediaPlayer.Open(new Uri(soundPath + @"Typing_back.wav"));
                backSoundPlayers.Add(mediaPlayer);
            }
        }

        private int PlaySound(List<MediaPlayer> targetPlayers, int lastPlayedChannelIndex)
        {
            if (targetPlayers == null)
                return 0;
            // An out-of-range index resets to 0 without playing. An empty list also ends here,
            // because index 0 is not below a Count of 0.
            if (lastPlayedChannelIndex < 0 || lastPlayedChannelIndex >= targetPlayers.Count)
                return 0;

            MediaPlayer player = targetPlayers[lastPlayedChannelIndex];
            player.Volume = 1;
            // Rewinding to zero makes a player that is still playing or has finished start again
            // from the beginning.
            player.Position = TimeSpan.Zero;
            player.Play();
            // Example: with 5 players and index 4, player 4 plays and 0 is returned for the next
            // press.
            lastPlayedChannelIndex = (lastPlayedChannelIndex + 1) % targetPlayers.Count;
            return lastPlayedChannelIndex;
        }

        #endregion

    }
}
