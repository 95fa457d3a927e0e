using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Talretec.Controls.Manager
{
    /// <summary>
    /// Turns key presses into commands through the shortcut maps of the UX XML. The user's Custom
    /// map is searched first, then the map of the target mode, then the base map (mode None).
    /// </summary>
    public sealed class ShortCutManager
    {
        private Dictionary<ShortCutMode, ShortCutMap> shortCutMaps = new Dictionary<ShortCutMode, ShortCutMap>();

        /// <summary>
        /// First key of a two-key sequence that is waiting for its second key.
        /// </summary>
        private ShortCut pendingSequence;

        private Engine Engine { get; set; }

        public IDictionary<ShortCutMode, ShortCutMap> ShortCutMaps
        {
            get { return this.shortCutMaps; }
        }

        /// <summary>
        /// (Re)loads the maps; called again when the UX XML or the user's shortcuts change.
        /// </summary>
        public void Init(Engine engine)
        {
            this.Engine = engine;
            this.pendingSequence = null;
            this.shortCutMaps.Clear();

            IList<ShortCutMap> maps = engine.FrameSite.LoadShortCutMaps();
            if (maps == null)
                return;

            foreach (ShortCutMap map in maps)
            {
                // A mode listed twice keeps its first map.
                if (!this.shortCutMaps.ContainsKey(map.Mode))
                    this.shortCutMaps.Add(map.Mode, map);
            }
        }

        public bool? ProcessShortCut(FrameSite frameSite, KeyEventArgs e, ShortCutMode targetMode, bool useDefaultMode)
        {
            Key key = e.Key == Key.System ? e.SystemKey : e.Key;
            bool? result = ProcessShortCut(frameSite, e.KeyboardDevice.Modifiers, key, targetMode, useDefaultMode);
            if (result == true)
                e.Handled = true;
            return result;
        }

        /// <summary>
        /// Returns true when the key ran a command or started a sequence, false when its shortcut
        /// names a command the frame does not have, null when no shortcut matched (and for a
        /// modifier key alone).
        /// </summary>
        public bool? ProcessShortCut(FrameSite frameSite, ModifierKeys modifiers, Key key, ShortCutMode targetMode, bool useDefaultMode)
        {
            if (IsModifierKey(key))
                return null;

            if (this.pendingSequence != null)
            {
                ShortCut first = this.pendingSequence;
                this.pendingSequence = null;

                foreach (ShortCut shortCut in GetSearchOrder(targetMode, useDefaultMode))
                {
                    if (shortCut.NextKey == key && shortCut.PrevKey == first.PrevKey && shortCut.Modifiers == first.Modifiers)
                        return RunShortCut(frameSite, shortCut);
                }
                return null;
            }

            ShortCut sequenceStart = null;
            foreach (ShortCut shortCut in GetSearchOrder(targetMode, useDefaultMode))
            {
                if (!shortCut.IsFirstKey(modifiers, key))
                    continue;

                if (shortCut.NextKey == Key.None)
                    return RunShortCut(frameSite, shortCut);

                if (sequenceStart == null)
                    sequenceStart = shortCut;
            }

            if (sequenceStart != null)
            {
                this.pendingSequence = sequenceStart;
                return true;
            }
            return null;
        }

        /// <summary>
        /// The text of the first shortcut bound to the command (for menus and tooltips); null when
        /// it has none.
        /// </summary>
        public string GetFirstShortCutString(string commandName)
        {
            foreach (ShortCut shortCut in GetSearchOrder(ShortCutMode.Default, true))
            {
                if (shortCut.CommandName == commandName)
                    return shortCut.ToString();
            }
            return null;
        }

        /// <summary>
        /// The texts of every shortcut bound to the command, in search order.
        /// </summary>
        public IList<string> GetShortCutStrings(string commandName)
        {
            List<string> result = new List<string>();
            foreach (ShortCut shortCut in GetSearchOrder(ShortCutMode.Default, true))
            {
                if (shortCut.CommandName == commandName)
                    result.Add(shortCut.ToString());
            }
            return result;
        }

        private IEnumerable<ShortCut> GetSearchOrder(ShortCutMode targetMode, bool useDefaultMode)
        {
            List<ShortCutMode> modes = new List<ShortCutMode>();
            modes.Add(ShortCutMode.Custom);
            if (targetMode != ShortCutMode.Default && targetMode != ShortCutMode.None)
                modes.Add(targetMode);
            if (useDefaultMode || targetMode == ShortCutMode.Default)
                modes.Add(ShortCutMode.None);

            foreach (ShortCutMode mode in modes)
            {
                ShortCutMap map;
                if (!this.shortCutMaps.TryGetValue(mode, out map))
                    continue;
                foreach (ShortCut shortCut in map.ShortCuts)
                    yield return shortCut;
            }
        }

        private bool RunShortCut(FrameSite frameSite, ShortCut shortCut)
        {
            Command command = frameSite.GetCommand(shortCut.CommandName);
            if (command == null)
                return false;

            // A bound but disabled command still eats the key.
            if (frameSite.IsEnabled(shortCut.CommandName))
            {
                this.Engine.ActorManager.SetRunningSourceType(ActorManager.RunningSourceType.DefaultKeyMap);
                this.Engine.ActorManager.Run(command, shortCut);
            }
            return true;
        }

        private static bool IsModifierKey(Key key)
        {
            return key == Key.LeftCtrl || key == Key.RightCtrl || key == Key.LeftShift || key == Key.RightShift
                || key == Key.LeftAlt || key == Key.RightAlt || key == Key.LWin || key == Key.RWin;
        }
    }
}
