using Talretec.Controls;
using Talretec.Controls.Views;
using Talretec.Controls.Widgets;
using Talretec.Frame.UxXml;
using System.Windows;
using System.Windows.Media;
using System.Xml;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// Builds a ColorPicker and, when the Updater attribute names one, attaches that updater from
    /// the control engine.
    /// </summary>
    internal sealed class ColorPickerLoader : ViewLoader
    {
        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="frameEngine">Parent frame engine</param>
        public ColorPickerLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// XML 설정에 따른 ColorPicker를 생성해 반환한다.
        /// </summary>
        /// <param name="node">XML node</param>
        /// <param name="containerType">Container type</param>
        /// <param name="args">Not used</param>
        /// <returns>Created widget</returns>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            ColorPicker colorpicker = new ColorPicker(this.FrameEngine.ControlEngine);
            Command cmd = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));
            // Updater 설정.
            string updater = Loader.ConvertString(node.Attributes[AttributeName.Updater]);

            // WidgetView attributes 설정.
            SetWidgetAttrs(colorpicker, node);
            colorpicker.CommandRef = cmd;
            SetHelpToolTip(colorpicker, containerType);                  // Help, ToolTip 설정.

            // An empty or missing Updater attribute leaves the picker without an updater instead
            // of looking up an empty name.
            if (!string.IsNullOrEmpty(updater))
            {
                colorpicker.Updater = this.FrameEngine.ControlEngine.UpdaterManager.GetAt(updater);
            }

            return colorpicker;
        }
    }

    /// <summary>
    /// Returns a Password control when IsPassword is true, otherwise an Edit; both share the
    /// attribute reads made first.
    /// </summary>
    internal sealed class EditLoader : ViewLoader
    {
        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="frameEngine">Parent frame engine</param>
        public EditLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// XML 설정에 따른 Edit를 생성해 반환한다.
        /// </summary>
        /// <param name="node">XML node</param>
        /// <param name="containerType">Container type</param>
        /// <param name="args">Not used</param>
        /// <returns>Created widget</returns>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            // Typed as View because either a Password or an Edit is returned.
            View tmpView;
            Command cmd = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));
            // Caption 확인.
            GetCaption(node.Attributes[AttributeName.Caption], containerType, cmd);
            // Text 설정.
            string text = GetCaption(node.Attributes[AttributeName.Text], containerType);
            // IsPassword 설정.
            bool? isPassword = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsPassword]);
            // IsMultiline 설정.
            bool? isMultiline = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsMultiline]);
            // IsEditable 설정.
            bool? isEditable = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsEditable]);
            // MaxLength 설정.
            int? maxlength = Loader.ConvertInt(node.Attributes[AttributeName.MaxLength]);
            // IsNumeric 설정.
            bool? isNumeric = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsNumeric]);
            // IsAlphanumeric 설정.
            bool? isAlphanumeric = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsAlphanumeric]);
            // HintText 설정.
            string hintText = GetCaption(node.Attributes[AttributeName.HintText], containerType);
            // Default width 설정.
            double? defaultWidth = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            // Text align 설정.
            TextAlignment align = Loader.ConvertTextAlign(node.Attributes[AttributeName.TextAlign]);

            // Only an explicit true selects Password; a missing or false IsPassword gives a plain
            // Edit.
            if (isPassword == true)
            {
                Password password = new Password(this.FrameEngine.ControlEngine);
                tmpView = password;

                SetWidgetAttrs(password, node);
                // Only the first child node is passed on, so CompatOptions is expected as the
                // first child of the element.
                SetCompatOptions(password, node.FirstChild);           // 특별 지원 항목 설정.
                password.CommandRef = cmd;
                SetHelpToolTip(password, containerType);                  // Help, ToolTip 설정.

                // The password branch applies only Editable and MaxLength; text, hint, multiline,
                // numeric, alignment and width are read but not used here.
                if (isEditable != null) password.Editable = isEditable.Value;
                if (maxlength != null) password.MaxLength = maxlength.Value;
            }
            else
            {
                Edit edit = new Edit(this.FrameEngine.ControlEngine);
                tmpView = edit;

                SetWidgetAttrs(edit, node);
                SetCompatOptions(edit, node.FirstChild);           // 특별 지원 항목 설정.
                edit.CommandRef = cmd;
                SetHelpToolTip(edit, containerType);                  // Help, ToolTip 설정.
                edit.ContainerType = containerType;

                // Text and HintText come through GetCaption like captions, and are set only when
                // they resolve to non-null.
                if (text != null) edit.Text = text;
                if (isMultiline != null) edit.Multiline = isMultiline.Value;
                if (isEditable != null) edit.IsEditable = isEditable.Value;
                if (isNumeric != null) edit.IsNumeric = isNumeric.Value;
                if (isAlphanumeric != null) edit.IsAlphanumeric = isAlphanumeric.Value;
                if (hintText != null) edit.HintText = hintText;
                if (maxlength != null) edit.MaxLength = maxlength.Value;
                if (defaultWidth != null) edit.DefaultWidth = defaultWidth.Value;
                // Alignment is always assigned, because ConvertTextAlign yields a value even when
                // the attribute is absent.
                edit.TextAlign = align;
            }

            return tmpView;
        }
    }

    /// <summary>
    /// Builds a RichEdit; the default width and height stay nullable and are passed as they are,
    /// not unwrapped.
    /// </summary>
    internal sealed class RichEditLoader : ViewLoader
    {
        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="frameEngine">Parent frame engine</param>
        public RichEditLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// XML 설정에 따른 RichEdit를 생성해 반환한다.
        /// </summary>
        /// <param name="node">XML node</param>
        /// <param name="containerType">Container type</param>
        /// <param name="args">Not used</param>
        /// <returns>Created widget</returns>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Command cmd = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));
            // Caption 설정.
            string caption = GetCaption(node.Attributes[AttributeName.Caption], containerType, cmd);
            // Is editable 설정.
            bool? isEditable = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsEditable]);
            // Default width 설정.
            double? defaultWidth = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultWidth]);
            // Default height 설정.
            double? defaultHeight = Loader.ConvertDouble(node.Attributes[AttributeName.DefaultHeight]);
            // Is accepts return 설정.
            bool? isAcceptsReturn = Loader.ConvertNullableBool(node.Attributes[AttributeName.IsAcceptsReturn]);
            // Background 설정.
            Color? background = Loader.ConvertColor(node.Attributes[AttributeName.Background]);

            RichEdit richEdit = new RichEdit(this.FrameEngine.ControlEngine);

            SetWidgetAttrs(richEdit, node);
            richEdit.CommandRef = cmd;
            SetHelpToolTip(richEdit, containerType);                  // Help, ToolTip 설정.

            // Each attribute is applied only when present, so the control's defaults remain for
            // the rest.
            if (caption != null) richEdit.Caption = caption;
            if (isEditable != null) richEdit.IsEditable = isEditable.Value;
            if (defaultWidth != null) richEdit.DefaultWidth = defaultWidth;
            if (defaultHeight != null) richEdit.DefaultHeight = defaultHeight;
            if (isAcceptsReturn != null) richEdit.IsAcceptsReturn = isAcceptsReturn.Value;
            if (background != null) richEdit.Background = background.Value;

            return richEdit;
        }
    }

    /// <summary>
    /// Script takes only the command, common widget attributes and help or tooltip; it reads
    /// nothing else from the node.
    /// </summary>
    internal sealed class ScriptLoader : ViewLoader
    {
        /// <summary>
        /// 생성자.
        /// </summary>
        /// <param name="frameEngine">Parent frame engine</param>
        public ScriptLoader(FrameEngine frameEngine)
            : base(frameEngine)
        {
        }

        /// <summary>
        /// XML 설정에 따른 Script를 생성해 반환한다.
        /// </summary>
        /// <param name="node">XML node</param>
        /// <param name="containerType">Container type</param>
        /// <param name="args">Not used</param>
        /// <returns>Created widget</returns>
        public override View Load(XmlNode node, ContainerType containerType = ContainerType.None, params object[] args)
        {
            Command cmd = this.FrameEngine.CommandManager.GetCommand(Loader.ConvertString(node.Attributes[AttributeName.Command]));

            Script script = new Script(this.FrameEngine.ControlEngine);

            SetWidgetAttrs(script, node);
            script.CommandRef = cmd;
            SetHelpToolTip(script, containerType);                  // Help, ToolTip 설정.

            return script;
        }
    }
}
