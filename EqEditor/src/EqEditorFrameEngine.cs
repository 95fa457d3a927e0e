/*
 * Sets up the editor's frame engine, its settings store, and the updaters that fill toolbar
 * widgets from the proxy. The engine constructor installs the office framework, the command and
 * recent managers, the context menu manager, and the command, actor and updater factories. Init
 * then runs the base initialization, and only if it succeeds registers the context menu factory
 * and the widget loaders. EqRecentManager stores one XML element per setting under the app name
 * "EqEditor", in the FrameInfos or FontInfos group. Most of its Get methods return false unless a
 * parseable, in-range value exists. The updaters react to update flags by copying the proxy's
 * current font size, font name, zoom index or colour into their widget.
 */
using System;
using System.Reflection;

using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Widgets;

using Talretec.Controls.Views;
using Talretec.Office.Dlg;
using Talretec.Frame;


using Talretec.Office.Util;
using Talretec.Foundation.Interface;

namespace EqEditor
{
    public class EqEditorFrameEngine : FrameEngine
    {
        /// <summary>
        /// Replaces the base engine's managers and factories with the editor's own; the recent
        /// manager set here is what EqEditorApp.RecentManager casts back.
        /// </summary>
        public EqEditorFrameEngine()
            : base()
        {
            //Component를 load하기 위한 Framework socket을 생성한다.
            ControlEngine.Framework = new OfficeFramework();

            //command manager 를 만든다.
            CommandManager.AppCommandManager = new EqEditorCommandManager();

            ControlEngine.RecentManager = new EqRecentManager();

            ControlEngine.ContextMenuManager = new Talretec.Office.Controls.Manager.OfficeContextMenuManager(ControlEngine);

            //generic frame controller에 command factory를 생성
            CommandManager.CommandFactory = new EqEditorCommandFactory();

            //actor factory를 생성
            ControlEngine.ActorManager.ActorFactory = new EqEditorActorFactory();

            //updater factory를 생성
            ControlEngine.UpdaterManager.UpdaterFactory = new EqEditorUpdaterFactory();
        }

        /// <summary>
        /// Returns false as soon as base initialization fails, skipping both registrations below.
        /// </summary>
        public override bool Init(string productName, string versionName, string appName, string uxXmlName = null, string skinName = null, string cultureName = null, string helpMainUrl = null)
        {
            if (!base.Init(productName, versionName, appName, uxXmlName, skinName, cultureName, helpMainUrl))
                return false;

            ControlEngine.ContextMenuManager.RegisterFactory(new Talretec.Office.Controls.Manager.ContextMenuFactory(ControlEngine));

            //Generic widget에서도 BrineVo에 정의된 component를 사용할 수 있도록 OfficeWidgetfactory 생성자를 등록한다.
            Talretec.Office.Controls.LoaderRegister.Register(this);

            return true;
        }
    }

    public class EqRecentManager : OfficeRecentManager
    {
        /// <summary>
        /// Every IniManager call in this class uses this value as its app key.
        /// </summary>
        public static string appName = "EqEditor";

        /// <summary>
        /// Reads only the first element (index 0) of the group. The value changes only when the
        /// attribute parses as an int, so the caller's default survives a missing or bad entry. For
        /// example, "250" gives 250 and returns true, while "abc" leaves value unchanged and
        /// returns false.
        /// </summary>
        bool GetInteger(string groupName, string elementName, string attributeName, ref int value)
        {
            int count = IniManager.GetElementCount(appName, groupName, elementName, false);
            int x = 0;
            Boolean ret = false;

            if (count > 0)
            {
                string xml = IniManager.GetElement(appName, groupName, elementName, 0, false);
                if (xml != null)
                {
                    string att = RecentManager.XmlToData(xml, attributeName);
                    if (Int32.TryParse(att, out x))
                        ret = true;
                }
            }

            if (ret)
                value = x;

            return ret;
        }

        /// <summary>
        /// Unlike GetInteger, any non-null element overwrites value with whatever XmlToData
        /// returns, and the method reports true.
        /// </summary>
        bool GetString(string groupName, string elementName, string attributeName, ref string value)
        {
            int count = IniManager.GetElementCount(appName, groupName, elementName, false);
            Boolean ret = false;

            if (count > 0)
            {
                string xml = IniManager.GetElement(appName, groupName, elementName, 0, false);
                if (xml != null)
                {
                    value = RecentManager.XmlToData(xml, attributeName);
                    ret = true;
                }
            }

            return ret;
        }

        #region Get methods

        /// <summary>
        /// Has no range check, so any stored integer is accepted.
        /// </summary>
        public bool GetEditMode(ref int value)
        {
            string groupName = "FrameInfos";
            string elementName = "CaretPos";
            string attributeName = "Value";

            Boolean res = false;

            if (GetInteger(groupName, elementName, attributeName, ref value))
            {
                res = true;
            }

            return res;
        }

        /// <summary>
        /// A stored integer that parses but is not positive has already overwritten value when
        /// false is returned. For example, a stored 0 sets value to 0, and callers ignore it
        /// because the result is false.
        /// </summary>
        public bool GetFontSize(ref int value)
        {
            string groupName = "FontInfos";
            string elementName = "FontSize";
            string attributeName = "Value";

            Boolean res = false;

            if (GetInteger(groupName, elementName, attributeName, ref value))
            {
                if (value > 0)
                    res = true;
            }

            return res;
        }
        
        /// <summary>
        /// Accepts 100 through 500 inclusive; a stored 600 returns false.
        /// </summary>
        public bool GetScriptEditZoomRatio(ref int value)
        {
            string groupName = "FrameInfos";
            string elementName = "ScriptEditZoomRatio";
            string attributeName = "Value";

            Boolean res = false;

            if (GetInteger(groupName, elementName, attributeName, ref value))
            {
                if (value >= ScriptZoomRatio.Min && value <= ScriptZoomRatio.Max)
                    res = true;
            }

            return res;
        }

        /// <summary>
        /// Accepts indexes 0 through 5 only, the same range AddZoomComboIndex writes.
        /// </summary>
        public bool GetZoomComboIndex(ref int value)
        {
            string groupName = "FrameInfos";
            string elementName = "ZoomComboIndex";
            string attributeName = "Index";

            Boolean res = false;

            if (GetInteger(groupName, elementName, attributeName, ref value))
            {
                if (value >= 0 && value < 6)
                    res = true;
            }

            return res;
        }

        /// <summary>
        /// True only when the first element converts to a non-null ColorInfo.
        /// </summary>
        public bool GetAppliedColor(ref ColorInfo colorInfo)
        {
            string groupName = "FontInfos";
            string elementName = "FontColor";

            Boolean res = false;

            int count = IniManager.GetElementCount(appName, groupName, elementName, false);
            if (count > 0)
            {
                string xml = IniManager.GetElement(appName, groupName, elementName, 0, false);
                if (xml != null)
                {
                    colorInfo = RecentManager.XmlToColor(xml);

                    if (colorInfo != null)
                    {
                        res = true;
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// Uses the lowercase attribute "value", unlike the other settings; AddDividerPosRatio
        /// writes the same name, so the two must stay matched. It accepts 1 through 99.
        /// </summary>
        public bool GetDividerPosRatio(ref int value)
        {
            string groupName = "FrameInfos";
            string elementName = "DividerPosRatio";
            string attributeName = "value";

            Boolean res = false;

            if (GetInteger(groupName, elementName, attributeName, ref value))
            {
                if (value > 0 && value < 100)
                    res = true;
            }

            return res;
        }

        /// <summary>
        /// Returns true when the entry is missing, unreadable or not a boolean, because a failed
        /// TryParse sets res to false and the code then resets it to true. Only a stored false
        /// value yields false, and null is never returned.
        /// </summary>
        public bool? GetAutoCompleteValue()
        {
            string groupName = "FrameInfos";
            string elementName = "AutoComplete";
            string attributeName = "Value";

            int count = IniManager.GetElementCount(appName, groupName, elementName, false);

            bool res = true;

            if (count > 0)
            {
                string xml = IniManager.GetElement(appName, groupName, elementName, 0, false);
                if (xml != null)
                {
                    string value = RecentManager.XmlToData(xml, attributeName);

                    if (!Boolean.TryParse(value, out res))
                        res = true;
                }
            }

            return res;
        }

        #endregion

        #region Add methods

        /// <summary>
        /// Clears the element before adding, so each element holds at most one entry, and the Get
        /// methods read index 0.
        /// </summary>
        void AddItem(string groupName, string elementName, string attributeName, string value)
        {
            IniManager.Clear(appName, groupName, elementName, false);

            IniManager.AddData(appName, groupName, RecentManager.DataToXml(elementName, attributeName, value), false);
        }

        /// <summary>
        /// Saves the proxy's current font colour as colour XML, replacing the previous entry.
        /// </summary>
        public void AddAppliedColor()
        {
            string groupName = "FontInfos";
            string elementName = "FontColor";

            ColorInfo colorInfo = new ColorInfo(EqEditorApp.Instance.AppProxy.GetFontColor());
            if (colorInfo != null)
            {
                IniManager.Clear(appName, groupName, elementName, false);

                IniManager.AddData(appName, groupName, RecentManager.ColorToXml(colorInfo, elementName), false);
            }
        }

        /// <summary>
        /// Skips sizes that are not positive, matching GetFontSize, so nothing is written that
        /// could not be read back.
        /// </summary>
        public void AddFontSize()
        {
            int value = EqEditorApp.Instance.AppProxy.GetFontSize();
            if (value > 0)
            {
                AddItem("FontInfos", "FontSize", "Value", value.ToString());
            }
        }

        public void AddScriptEditZoomRatio()
        {
            int value = EqEditorApp.Instance.AppProxy.GetScriptEditZoomRatio();
            if (value >= ScriptZoomRatio.Min && value <= ScriptZoomRatio.Max)
            {
                AddItem("FrameInfos", "ScriptEditZoomRatio", "Value", value.ToString());
            }
        }

        public void AddZoomComboIndex()
        {
            int value = EqEditorApp.Instance.AppProxy.GetZoomComboIndex();
            if (value >= 0 && value < 6)
            {
                AddItem("FrameInfos", "ZoomComboIndex", "Index", value.ToString());
            }
        }

        /// <summary>
        /// Writes only values from 1 through 99, the same range GetDividerPosRatio accepts.
        /// </summary>
        public void AddDividerPosRatio()
        {
            int value = EqEditorApp.Instance.AppProxy.GetDividerPosRatio();

            if (value > 0 && value < 100)
            {
                AddItem("FrameInfos", "DividerPosRatio", "value", value.ToString());
            }
        }

        /// <summary>
        /// Reads the checkbox through the application's Frame; bool.ToString writes "True" or
        /// "False", which Boolean.TryParse reads back.
        /// </summary>
        public void AddAutoCompleteValue()
        {
            bool isChecked = EqEditorApp.Instance.Frame.IsCheckedAutoComplete();

            AddItem("FrameInfos", "AutoComplete", "Value", isChecked.ToString());
        }

        public void AddEditMode()
        {
            int isCaretPos = EqEditorApp.Instance.AppProxy.GetCaretPos();

            AddItem("FrameInfos", "CaretPos", "Value", isCaretPos.ToString());
        }

        public void AddFontName()
        {
            string name = EqEditorApp.Instance.AppProxy.GetFontName();

            // Stored under FrameInfos, which GetFontName reads, while font size and colour live
            // under FontInfos.
            AddItem("FrameInfos", "FontName", "Value", name);
        }

        #endregion

        #region Load methods

        public bool GetFontName(ref string value)
        {
            string groupName = "FrameInfos";
            string elementName = "FontName";
            string attributeName = "Value";

            Boolean res = false;

            if (GetString(groupName, elementName, attributeName, ref value))
            {
                res = true;
            }

            return res;
        }

        #endregion
    }

    /// <summary>
    /// Resolves updater names against types in the executing assembly, using the base class's
    /// assembly-based Create.
    /// </summary>
    class EqEditorUpdaterFactory : UpdaterFactory
    {
        public override IUpdater Create(string updaterName)
        {
            return this.Create(Assembly.GetExecutingAssembly(), updaterName);
        }
    }

    public class EqFontSizeComboUpdater : IUpdater
    {
        /// <summary>
        /// Acts only on the Init flag, and ignores widgets that are not text-editable.
        /// </summary>
        public virtual void Update(Widget widget, int flag)
        {
            if (flag == EqEditorUpdateFlag.Init)
            {
                ITalretecTextEditable editableText = widget as ITalretecTextEditable;

                if (editableText == null)
                    return;

                editableText.Text = EqEditorApp.Instance.AppProxy.GetFontSize().ToString();
            }
        }
    }

    public class EqFontNameComboUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        {
            // An empty font name leaves the combo unchanged; otherwise the combo selects the index
            // FindString returns for that name.
            if (flag == EqEditorUpdateFlag.Init)
            {
                string name = EqEditorApp.Instance.AppProxy.GetFontName().ToString();

                if (name.Length == 0)
                    return;

                Combo combo = widget as Combo;

                if (combo == null)
                    return;

                combo.SelectedIndex = combo.FindString(name);
            }
        }
    }

    public class EqZoomComboUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        {
            if (flag == EqEditorUpdateFlag.Init)
            {
                Combo combo = widget as Combo;

                if (combo == null)
                    return;

                // On Init, selects the proxy's current zoom combo index.
                combo.SelectedIndex = EqEditorApp.Instance.AppProxy.GetZoomComboIndex();
            }
        }
    }

    public class EqFontColorUpdater : IUpdater
    {
        public virtual void Update(Widget widget, int flag)
        {
            // Refreshes on both Init and OnColorChanged, building a new ColorInfo from the proxy's
            // font colour each time.
            if (flag == EqEditorUpdateFlag.Init || flag == EqEditorUpdateFlag.OnColorChanged)
            {
                ColorButton colorButton = widget as ColorButton;

                if (colorButton == null)
                    return;

                ColorInfo colorInfo = new ColorInfo(EqEditorApp.Instance.AppProxy.GetFontColor());

                colorButton.ColorInfo = colorInfo;
            }
        }
    }
}
