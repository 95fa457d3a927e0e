/*
 * Turns resource keys into file paths under the resource folders and routes command requests to
 * the application's actors. GetPathName looks in two lazily built dictionaries. Culture entries
 * try the current culture folder, then en-US, then the plain folder. Plain entries try the
 * MelvaNor folder, then the common folder. ExecuteCommand maps a fixed set of names to frame
 * commands and queues them on the WPF dispatcher; it also answers file-id requests and forwards
 * chat-bot commands. Run, GetDefault, Modify and Execute find a command by numeric id and hand it
 * to an actor. ChangedSkin rebuilds both maps so the ruler images follow the current skin.
 */
using HslAppModule;
using BriraTor;
using MelvaNor;
using MelvaNor.Controls;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows;

using Talretec.Office.Dlg;

using Color = System.Drawing.Color;
using ColorConverter = System.Windows.Media.ColorConverter;
using DataFormats = System.Windows.DataFormats;
using DataObject = System.Windows.DataObject;
using DeviceFontFamily = System.Drawing.Text.InstalledFontCollection;
using FileAccess = System.IO.FileAccess;
using FileMode = System.IO.FileMode;
using Keyboard = System.Windows.Input.Keyboard;
using KeyboardNavigation = System.Windows.Input.KeyboardNavigation;
using Point = System.Windows.Point;
using Size = System.Windows.Size;
using UserControl = System.Windows.Controls.UserControl;

using HAccel = System.IntPtr;
using Visibility = System.Windows.Visibility;
using Talretec.Office.UI;
using Talretec.Controls;
using Hsl.Actor;

namespace Hsl
{
    /// <summary>
    /// Framework hook that supplies resource paths and command execution. It keeps two resource
    /// dictionaries that are filled on first use and refilled on every ChangedSkin call.
    /// </summary>
    public class HslOfficeFramework : OfficeFramework
    {
        /// <summary>
        /// Splits a localized resource into a relative folder (Path) and a file name (Name), so
        /// GetPathName can put a culture folder between them.
        /// </summary>
        class HslCultureMap
        {
            public string Path { get; private set; }
            public string Name { get; private set; }
            public HslCultureMap(string path, string name)
            {
                this.Path = path;
                this.Name = name;
            }
        }

        /// <summary>
        /// Stays null until ResourceMap is first read or ChangedSkin runs. InitResourceMap does
        /// nothing while this is null, so the dictionary must be created before that call.
        /// </summary>
        private Dictionary<string, string> m_ResourceMap = null;
        /// <summary>
        /// Same lazy rule as m_ResourceMap; holds the keys whose files live in per-culture
        /// subfolders.
        /// </summary>
        private Dictionary<string, HslCultureMap> m_ResourceCultureMap = null;

        /// <summary>
        /// Creates the dictionary before filling it, because InitResourceMap returns early on a
        /// null field. Later reads return the stored map without rebuilding it, so only ChangedSkin
        /// picks up a new skin.
        /// </summary>
        Dictionary<string, string> ResourceMap
        {
            get
            {
                if (m_ResourceMap == null)
                {
                    m_ResourceMap = new Dictionary<string, string>();
                    this.InitResourceMap();
                }
                return m_ResourceMap;
            }
        }

        /// <summary>
        /// Lazy getter for the culture map. It follows the same create-then-fill order as
        /// ResourceMap.
        /// </summary>
        Dictionary<string, HslCultureMap> ResourceCultureMap
        {
            get
            {
                if (m_ResourceCultureMap == null)
                {
                    m_ResourceCultureMap = new Dictionary<string, HslCultureMap>();
                    this.InitResourceCultureMap();
                }
                return m_ResourceCultureMap;
            }
        }

        public HslOfficeFramework()
        {
        }

        /// <summary>
        /// Resolves a resource key to a full path. A null or empty key, or a key found in neither
        /// map, gives "". The culture map is checked first, so a key in both maps resolves as a
        /// localized file.
        /// </summary>
        public override string GetPathName(string key)
        {
            if (string.IsNullOrEmpty(key))
                return "";

            HslCultureMap pathName;
            if (ResourceCultureMap.TryGetValue(key, out pathName))
            {
                // First try the current culture folder, e.g.
                // ResourceDir\MelvaNor\hpt/basic/ko-KR/Basic.hpt when GetCulture returns "ko-KR".
                string strPathName = string.Format("{0}{1}/{2}/{3}", HslApp.PathManager.ResourceDir + @"MelvaNor\", pathName.Path, GetCulture(), pathName.Name);
                FileInfo fileInfo = new FileInfo(strPathName);
                if (fileInfo.Exists)
                    return strPathName;
                // The culture file is missing, so en-US is tried next. Example: with culture
                // "ja-JP" and no hpt/basic/ja-JP/Basic.hpt, the result is
                // ...MelvaNor\hpt/basic/en-US/Basic.hpt if that file exists.
                strPathName = string.Format("{0}{1}/en-US/{2}", HslApp.PathManager.ResourceDir + @"MelvaNor\", pathName.Path, pathName.Name);
                fileInfo = new FileInfo(strPathName);
                if (fileInfo.Exists)
                    return strPathName;
                // Last fallback for a culture key. The path without a culture folder is returned
                // without checking that it exists, so callers can receive a path to a missing
                // file.
                return string.Format("{0}{1}/{2}", HslApp.PathManager.ResourceDir + @"MelvaNor\", pathName.Path, pathName.Name);
            }

            string res;
            if (ResourceMap.TryGetValue(key, out res))
            {
                // The MelvaNor resource folder takes precedence over the common folder, so a
                // product-specific file overrides a shared one with the same relative path.
                string resPath = string.Format("{0}{1}", (HslApp.PathManager.ResourceDir + @"MelvaNor\"), res);
                FileInfo fileInfo = new FileInfo(resPath);
                if (fileInfo.Exists)
                    return resPath;
                // The common-folder path is returned without an existence check. Both candidates
                // use the same relative path from ResourceMap.
                return string.Format("{0}{1}", HslApp.PathManager.CommonResourceDir, res);
            }
            return "";
        }

        /// <summary>
        /// Keys are the names ExecuteCommand accepts; values are the names passed to
        /// FrameSite.GetCommand. Most pairs are identical, but "SmartSearchPen" runs "SmartSearch"
        /// and "InsertText" runs "InsertSmartSearchResult".
        /// </summary>
        private readonly static Dictionary<string, string> CommandMap = new Dictionary<string, string>
        {
            {"New", "New" },
            {"NetfficeOpen", "NetfficeOpen" },
            {"NetfficeSave", "NetfficeSave" },
            { "NetfficeSaveAs", "NetfficeSaveAs" },
            { "UserFeedbackDlg", "UserFeedbackDlg"},
            { "LogInNetffice", "LogInNetffice"},
            { "SmartSearchPen", "SmartSearch"},
            { "StartSmartSearchPen", "StartSmartSearchPen"},
            { "CancelSearchPen", "CancelSearchPen"},
            { "InsertText", "InsertSmartSearchResult"}
        };

        /// <summary>
        /// Checks three cases in order: names in CommandMap, the exact name "GetNetfficeFileId",
        /// and names starting with "TalretecChatBot_". Any other name does nothing. A null
        /// commandName makes Dictionary.ContainsKey throw ArgumentNullException.
        /// </summary>
        public override void ExecuteCommand(string commandName, string commandArgs = null)
        {
            if (CommandMap.ContainsKey(commandName))
            {
                // If the frame site returns no command for the mapped name, the request is dropped
                // without any error.
                Command cmd = this.Engine.FrameSite.GetCommand(CommandMap[commandName]);
                if (cmd != null)
                {
                    Dictionary<string, string> properties = null;
                    // Arguments are only parsed when present, so the actor receives null
                    // properties for a null or empty commandArgs.
                    if (!string.IsNullOrEmpty(commandArgs))
                        properties = ChatBotUtil.CreateDicByText(commandArgs);
                    RunEventArgs e = new RunEventArgs(this.Engine, cmd, properties);
                    // BeginInvoke only queues the run, so ExecuteCommand returns before the actor
                    // starts. The event args are built before queuing, so they hold this call's
                    // command and properties.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        this.Engine.ActorManager.Run(e);
                    }), System.Windows.Threading.DispatcherPriority.Normal, null);
                }
            }
            else if (commandName == "GetNetfficeFileId")
            {
                // With no current frame or frame proxy, the file-id request is dropped and nothing
                // is sent back.
                HslFrame frame = HslApp.Instance.Current;
                if (frame == null || frame.FrameProxy == null)
                    return;

                string fileId = frame.FrameProxy.GetServerFileId();
                // Calls ExecuteCommand again with a "TalretecChatBot_" name. That name is not in
                // CommandMap, so the third branch handles it and passes the file id as the
                // arguments.
                this.ExecuteCommand("TalretecChatBot_GetNetfficeFileId", fileId);
            }
            else if (commandName.StartsWith("TalretecChatBot_"))
            {
                // Every other name with the chat-bot prefix goes to ChatBotWS together with the
                // raw argument text.
                ChatBotWS.ChatBotCommand(this.Engine, commandName, commandArgs);
            }
        }

        /// <summary>
        /// Returns false when the id does not give an HslCommand. Otherwise it returns what
        /// HslApp.ActorManager.Run reports for that command and marker.
        /// </summary>
        public override bool Run(int actionId, IntPtr? marker)
        {
            HslCommand command = HslApp.CommandManager.GetCommand(actionId) as HslCommand;
            if (command == null)
                return false;

            return HslApp.ActorManager.Run(command, marker);
        }

        /// <summary>
        /// Looks up the command, creates an actor for it, initializes it, asks it for defaults and
        /// releases it. Modify and Execute use the same steps. A missing command, a non-IHslActor
        /// actor or a failed Init returns false. ReleaseAction is only reached on the path that
        /// calls the actor.
        /// </summary>
        public override bool GetDefault(int actionId, ref TalretecParameterSet engineSet, IntPtr? marker)
        {
            HslCommand command = HslApp.CommandManager.GetCommand(actionId) as HslCommand;
            if (command == null)
                return false;
            IHslActor actor = HslApp.ControlEngine.ActorManager.Create(command, marker) as IHslActor;
            if (actor == null)
                return false;
            if (!actor.Init(command))
                return false;
            // engineSet is passed by ref, so the actor fills defaults into the caller's parameter
            // set.
            bool ret = actor.GetDefault(ref engineSet);
            // 액션을 사용하고 있는 모든 UI객체들이 사용을 종료하면 해제한다
            actor.ReleaseAction();

            return ret;
        }

        /// <summary>
        /// Same create-init-call-release steps as GetDefault. A missing command, missing actor or
        /// failed Init returns 0, which an actor's Modify result can also be.
        /// </summary>
        public override int Modify(int actionId, ref TalretecParameterSet engineSet, IntPtr? marker)
        {
            HslCommand command = HslApp.CommandManager.GetCommand(actionId) as HslCommand;
            if (command == null)
                return 0;
            IHslActor actor = HslApp.ControlEngine.ActorManager.Create(command, marker) as IHslActor;
            if (actor == null)
                return 0;
            if (!actor.Init(command))
                return 0;
            // By-ref again, so changes the actor makes to engineSet reach the caller along with
            // the int result.
            int ret = actor.Modify(ref engineSet);
            // 액션을 사용하고 있는 모든 UI객체들이 사용을 종료하면 해제한다
            actor.ReleaseAction();

            return ret;
        }

        /// <summary>
        /// Same steps as GetDefault, but engineSet is passed without ref, so the actor cannot
        /// replace the caller's reference.
        /// </summary>
        public override bool Execute(int actionId, TalretecParameterSet engineSet, IntPtr? marker)
        {
            HslCommand command = HslApp.CommandManager.GetCommand(actionId) as HslCommand;
            if (command == null)
                return false;
            IHslActor actor = HslApp.ControlEngine.ActorManager.Create(command, marker) as IHslActor;
            if (actor == null)
                return false;
            if (!actor.Init(command))
                return false;
            bool ret = actor.Execute(engineSet);
            // 액션을 사용하고 있는 모든 UI객체들이 사용을 종료하면 해제한다
            actor.ReleaseAction();

            return ret;
        }

        /// <summary>
        /// Creates either dictionary if needed and refills it right away. Reading the lazy
        /// properties would not work here, because they only fill a dictionary on first creation.
        /// Refilling lets the ruler entries follow the new skin name.
        /// </summary>
        public void ChangedSkin()
        {
            if (m_ResourceMap == null)
                m_ResourceMap = new Dictionary<string, string>();
            this.InitResourceMap();
            if (m_ResourceCultureMap == null)
                m_ResourceCultureMap = new Dictionary<string, HslCultureMap>();
            this.InitResourceCultureMap();
        }

        void InitResourceMap()
        {
            if (m_ResourceMap == null)
                return;

            // Cleared first because Dictionary.Add throws ArgumentException on a duplicate key.
            // Without this, a second call from ChangedSkin would fail on the first entry.
            m_ResourceMap.Clear();

            // Only an exact "DarkTheme" skin name changes the paths, and only the ruler entries
            // use it. Example: "ruler/ruler_left_tab.png" becomes
            // "ruler/DarkTheme/ruler_left_tab.png".
            string skin = "";
            if (HslApp.PathManager.SkinName == "DarkTheme")
                skin = "/DarkTheme";

            // Values are relative paths. GetPathName adds the MelvaNor resource folder or the
            // common resource folder in front of them.
            m_ResourceMap.Add("IDB_MULTIMEDIA_PLAY", @"multimedia/sm_play.png");
            m_ResourceMap.Add("IDB_MULTIMEDIA_PAUSE", @"multimedia/sm_pause.png");
            m_ResourceMap.Add("IDB_MULTIMEDIA_PREV", @"multimedia/sm_pre.png");
            m_ResourceMap.Add("IDB_MULTIMEDIA_NEXT", @"multimedia/sm_next.png");
            m_ResourceMap.Add("IDB_MULTIMEDIA_SOUND", @"multimedia/sm_volume.png");
            m_ResourceMap.Add("IDB_MULTIMEDIA_SOUND_MUTE", @"multimedia/sm_mute.png");
            m_ResourceMap.Add("IDB_MULTIMEDIA_SEEK_CTRL", @"multimedia/seek_ctrl.png");
            m_ResourceMap.Add("IDB_MULTIMEDIA_VOLUME_CTRL", @"multimedia/volume_ctrl.png");
            m_ResourceMap.Add("IDB_RULER_INACTIVE_CENTER_TAB_V", @"ruler" + skin + "/ruler_inactive_center_tab_v.png");
            m_ResourceMap.Add("IDB_RULER_INACTIVE_LEFT_TAB_V", @"ruler" + skin + "/ruler_inactive_left_tab_v.png");
            m_ResourceMap.Add("IDB_RULER_LEFT_TAB_V", @"ruler" + skin + "/ruler_left_tab_v.png");
            m_ResourceMap.Add("IDB_RULER_CENTER_TAB", @"ruler" + skin + "/ruler_center_tab.png");
            m_ResourceMap.Add("IDB_RULER_INACTIVE_DECIMAL_TAB", @"ruler" + skin + "/ruler_inactive_decimal_tab.png");
            m_ResourceMap.Add("IDB_RULER_INACTIVE_RIGHT_INDENT", @"ruler" + skin + "/ruler_inactive_right_indent.png");
            m_ResourceMap.Add("IDB_RULER_RIGHT_INDENT", @"ruler" + skin + "/ruler_right_indent.png");
            m_ResourceMap.Add("IDB_RULER_CENTER_TAB_V", @"ruler" + skin + "/ruler_center_tab_v.png");
            m_ResourceMap.Add("IDB_RULER_INACTIVE_DECIMAL_TAB_V", @"ruler" + skin + "/ruler_inactive_decimal_tab_v.png");
            m_ResourceMap.Add("IDB_RULER_INACTIVE_RIGHT_INDENT_V", @"ruler" + skin + "/ruler_inactive_right_indent_v.png");
            m_ResourceMap.Add("IDB_RULER_RIGHT_INDENT_V", @"ruler" + skin + "/ruler_right_indent_v.png");
            m_ResourceMap.Add("IDB_RULER_DECIMAL_TAB", @"ruler" + skin + "/ruler_decimal_tab.png");
            m_ResourceMap.Add("IDB_RULER_INACTIVE_FIRST_LINE_INDENT", @"ruler" + skin + "/ruler_inactive_first_line_indent.png");
            m_ResourceMap.Add("IDB_RULER_INACTIVE_RIGHT_TAB", @"ruler" + skin + "/ruler_inactive_right_tab.png");
            m_ResourceMap.Add("IDB_RULER_RIGHT_TAB", @"ruler" + skin + "/ruler_right_tab.png");
            m_ResourceMap.Add("IDB_RULER_DECIMAL_TAB_V", @"ruler" + skin + "/ruler_decimal_tab_v.png");
            m_ResourceMap.Add("IDB_RULER_INACTIVE_FIRST_LINE_INDENT_V", @"ruler" + skin + "/ruler_inactive_first_line_indent_v.png");
            m_ResourceMap.Add("IDB_RULER_INACTIVE_RIGHT_TAB_V", @"ruler" + skin + "/ruler_inactive_right_tab_v.png");
            m_ResourceMap.Add("IDB_RULER_RIGHT_TAB_V", @"ruler" + skin + "/ruler_right_tab_v.png");
            m_ResourceMap.Add("IDB_RULER_FIRST_LINE_INDENT", @"ruler" + skin + "/ruler_first_line_indent.png");
            m_ResourceMap.Add("IDB_RULER_INACTIVE_LEFT_INDENT", @"ruler" + skin + "/ruler_inactive_left_indent.png");
            m_ResourceMap.Add("IDB_RULER_LEFT_INDENT", @"ruler" + skin + "/ruler_left_indent.png");
            m_ResourceMap.Add("IDB_RULER_FIRST_LINE_INDENT_V", @"ruler" + skin + "/ruler_first_line_indent_v.png");
            m_ResourceMap.Add("IDB_RULER_INACTIVE_LEFT_INDENT_V", @"ruler" + skin + "/ruler_inactive_left_indent_v.png");
            m_ResourceMap.Add("IDB_RULER_LEFT_INDENT_V", @"ruler" + skin + "/ruler_left_indent_v.png");
            m_ResourceMap.Add("IDB_RULER_INACTIVE_CENTER_TAB", @"ruler" + skin + "/ruler_inactive_center_tab.png");
            m_ResourceMap.Add("IDB_RULER_INACTIVE_LEFT_TAB", @"ruler" + skin + "/ruler_inactive_left_tab.png");
            m_ResourceMap.Add("IDB_RULER_LEFT_TAB", @"ruler" + skin + "/ruler_left_tab.png");
            // From here down the entries do not use the skin value and map to the same files under
            // any skin.
            m_ResourceMap.Add("IDB_THEMESHOWPREVIEW_1", @"show/preview_1page.bmp");
            m_ResourceMap.Add("IDB_THEMESHOWPREVIEW_2", @"show/preview_2page.bmp");
            m_ResourceMap.Add("AnimationCatalog", @"catalog/AnimationCatalog.xml");
            // Pattern images are all .bmp files under hpt/Pattern, one key per pattern, with names
            // following the file names.
            m_ResourceMap.Add("IDB_PTRN_Y_PATTERN", @"hpt/Pattern/Y_pattern.bmp");
            m_ResourceMap.Add("IDB_PTRN_AMOEBA_TUNNEL", @"hpt/Pattern/Amoeba_tunnel.bmp");
            m_ResourceMap.Add("IDB_PTRN_BLOSSOMS", @"hpt/Pattern/Blossoms.bmp");
            m_ResourceMap.Add("IDB_PTRN_BLUE_FABRICS", @"hpt/Pattern/Blue_fabrics.bmp");
            m_ResourceMap.Add("IDB_PTRN_BOX", @"hpt/Pattern/Box.bmp");
            m_ResourceMap.Add("IDB_PTRN_BUBBLES", @"hpt/Pattern/Bubbles.bmp");
            m_ResourceMap.Add("IDB_PTRN_CAPSULE", @"hpt/Pattern/Capsule.bmp");
            m_ResourceMap.Add("IDB_PTRN_CARPET", @"hpt/Pattern/Carpet.bmp");
            m_ResourceMap.Add("IDB_PTRN_CHAMFERBOX", @"hpt/Pattern/Chamferbox.bmp");
            m_ResourceMap.Add("IDB_PTRN_CIRCLE_NEARANDFAR", @"hpt/Pattern/Circle_nearandfar.bmp");
            m_ResourceMap.Add("IDB_PTRN_CIRCLE_TILE", @"hpt/Pattern/Circle_tile.bmp");
            m_ResourceMap.Add("IDB_PTRN_CIRCLE_TUNNEL", @"hpt/Pattern/Circle_tunnel.bmp");
            m_ResourceMap.Add("IDB_PTRN_COMBINED_DOTS", @"hpt/Pattern/Combined_dots.bmp");
            m_ResourceMap.Add("IDB_PTRN_COMBINED_ELLIPSES", @"hpt/Pattern/Combined_ellipses.bmp");
            m_ResourceMap.Add("IDB_PTRN_CONE", @"hpt/Pattern/Cone.bmp");
            m_ResourceMap.Add("IDB_PTRN_CRYSTALS", @"hpt/Pattern/Crystals.bmp");
            m_ResourceMap.Add("IDB_PTRN_CUBES", @"hpt/Pattern/Cubes.bmp");
            m_ResourceMap.Add("IDB_PTRN_CYLINDER", @"hpt/Pattern/Cylinder.bmp");
            m_ResourceMap.Add("IDB_PTRN_DECAGON_TILE", @"hpt/Pattern/Decagon_tile.bmp");
            m_ResourceMap.Add("IDB_PTRN_DENIM", @"hpt/Pattern/Denim.bmp");
            m_ResourceMap.Add("IDB_PTRN_FAN_SHAPED", @"hpt/Pattern/Fan_shaped.bmp");
            m_ResourceMap.Add("IDB_PTRN_FIRECRACKER", @"hpt/Pattern/Firecracker.bmp");
            m_ResourceMap.Add("IDB_PTRN_FLANNEL_LINE", @"hpt/Pattern/Flannel_line.bmp");
            m_ResourceMap.Add("IDB_PTRN_FLOWERED_CLOTH", @"hpt/Pattern/Flowered_cloth.bmp");
            m_ResourceMap.Add("IDB_PTRN_HEPTAGON_TILE", @"hpt/Pattern/Heptagon_tile.bmp");
            m_ResourceMap.Add("IDB_PTRN_HERA", @"hpt/Pattern/Hera.bmp");
            m_ResourceMap.Add("IDB_PTRN_HEXAGON_TILE", @"hpt/Pattern/Hexagon_tile.bmp");
            m_ResourceMap.Add("IDB_PTRN_HORIZONTAL_LINE", @"hpt/Pattern/Horizontal_line.bmp");
            m_ResourceMap.Add("IDB_PTRN_HORIZONTAL_NEARANDFAR", @"hpt/Pattern/Horizontal_nearandfar.bmp");
            m_ResourceMap.Add("IDB_PTRN_HORIZONTAL_SHADOW", @"hpt/Pattern/Horizontal_shadow.bmp");
            m_ResourceMap.Add("IDB_PTRN_MAYAN_BRICKS", @"hpt/Pattern/Mayan_bricks.bmp");
            m_ResourceMap.Add("IDB_PTRN_NONAGON_TILE", @"hpt/Pattern/Nonagon_tile.bmp");
            m_ResourceMap.Add("IDB_PTRN_OCTAGON_TILE", @"hpt/Pattern/Octagon_tile.bmp");
            m_ResourceMap.Add("IDB_PTRN_PEAKED_TUNNEL", @"hpt/Pattern/Peaked_tunnel.bmp");
            m_ResourceMap.Add("IDB_PTRN_PENTAGONE_TILE", @"hpt/Pattern/Pentagone_tile.bmp");
            m_ResourceMap.Add("IDB_PTRN_PLASTERED_WALL", @"hpt/Pattern/Plastered_wall.bmp");
            m_ResourceMap.Add("IDB_PTRN_PYRAMID", @"hpt/Pattern/Pyramid.bmp");
            m_ResourceMap.Add("IDB_PTRN_QUADRANGLE_NEARANDFAR", @"hpt/Pattern/Quadrangle_nearandfar.bmp");
            m_ResourceMap.Add("IDB_PTRN_QUADRANGLE_TILE", @"hpt/Pattern/Quadrangle_tile.bmp");
            m_ResourceMap.Add("IDB_PTRN_RED_MARBLE", @"hpt/Pattern/Red_marble.bmp");
            m_ResourceMap.Add("IDB_PTRN_ROUGH", @"hpt/Pattern/Rough.bmp");
            m_ResourceMap.Add("IDB_PTRN_SAPPHIRE", @"hpt/Pattern/Sapphire.bmp");
            m_ResourceMap.Add("IDB_PTRN_SLATE", @"hpt/Pattern/Slate.bmp");
            m_ResourceMap.Add("IDB_PTRN_SNAKE_PATTERN", @"hpt/Pattern/Snake_pattern.bmp");
            m_ResourceMap.Add("IDB_PTRN_SNAKE_SKIN", @"hpt/Pattern/Snake_skin.bmp");
            m_ResourceMap.Add("IDB_PTRN_SNOWFLAKE", @"hpt/Pattern/Snowflake.bmp");
            m_ResourceMap.Add("IDB_PTRN_SPHERE", @"hpt/Pattern/Sphere.bmp");
            m_ResourceMap.Add("IDB_PTRN_STAR_TILE", @"hpt/Pattern/Star_tile.bmp");
            m_ResourceMap.Add("IDB_PTRN_STAR_WAVE", @"hpt/Pattern/Star_wave.bmp");
            m_ResourceMap.Add("IDB_PTRN_STONE", @"hpt/Pattern/Stone.bmp");
            m_ResourceMap.Add("IDB_PTRN_STREAKS", @"hpt/Pattern/Streaks.bmp");
            m_ResourceMap.Add("IDB_PTRN_STRIPED_SHADOW", @"hpt/Pattern/Striped_shadow.bmp");
            m_ResourceMap.Add("IDB_PTRN_SUMMER", @"hpt/Pattern/Summer.bmp");
            m_ResourceMap.Add("IDB_PTRN_TORUS", @"hpt/Pattern/Torus.bmp");
            m_ResourceMap.Add("IDB_PTRN_TORUS_KNOT", @"hpt/Pattern/Torus_knot.bmp");
            m_ResourceMap.Add("IDB_PTRN_TRIANGLE_TILE", @"hpt/Pattern/Triangle_tile.bmp");
            m_ResourceMap.Add("IDB_PTRN_VERTICAL_CONTENTS", @"hpt/Pattern/Vertical_contents.bmp");
            m_ResourceMap.Add("IDB_PTRN_VERTICAL_LINE", @"hpt/Pattern/Vertical_line.bmp");
            m_ResourceMap.Add("IDB_PTRN_VERTICAL_SHADOW", @"hpt/Pattern/Vertical_shadow.bmp");
            m_ResourceMap.Add("IDB_PTRN_WAFFLE_ILLUSION", @"hpt/Pattern/Waffle_Illusion.bmp");
            m_ResourceMap.Add("IDB_PTRN_WOOD", @"hpt/Pattern/Wood.bmp");
            // A list file under hpt/VPattern rather than an image; it is resolved the same way as
            // the other entries.
            m_ResourceMap.Add("IDR_VPTRN_VPT", @"hpt/VPattern/VptrnList.vpt");
            // Sits directly under the resource root, so the returned path has no subfolder.
            m_ResourceMap.Add("IDR_MAINFRAME", @"melvanor.ico");
        }

        void InitResourceCultureMap()
        {
            if (m_ResourceCultureMap == null)
                return;

            // Cleared before adding for the same duplicate-key reason as in InitResourceMap, since
            // ChangedSkin calls this again.
            m_ResourceCultureMap.Clear();

            // GetPathName puts the culture between Path and Name. Example: culture "ko-KR" gives
            // ...MelvaNor\hpt/basic/ko-KR/Basic.hpt.
            m_ResourceCultureMap.Add("IDR_HPTBASIC_KOR", new HslCultureMap(@"hpt/basic", @"Basic.hpt"));
            m_ResourceCultureMap.Add("IDR_HPTBASICMAS_KOR", new HslCultureMap(@"hpt/basic", @"Basic.mas"));
            // Localized like the hpt/basic entries but stored under hpt/motion, so the culture
            // folder goes inside hpt/motion.
            m_ResourceCultureMap.Add("IDR_MOTIONPATH_SVG_7", new HslCultureMap(@"hpt/motion", @"HslMotionPath.svg"));
        }
    }
}
