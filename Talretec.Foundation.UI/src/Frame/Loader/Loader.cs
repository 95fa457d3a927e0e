/*
 * Turns attribute text from UI description XML into typed settings for controls. It also resolves
 * description files, captions, images and lazy views through the FrameEngine the loader is built
 * with. Each ConvertXxx converter first passes the attribute through HasValue, then compares its
 * text with AttributeValue keywords in a fixed order and returns the first match as an enum,
 * number or object; unmatched text gets a per-converter default. The instance helpers read shared
 * managers from FrameEngine: the command manager for braced image ids, the string manager for
 * braced captions, the image manager for image files, and the UxXmlLoader for the dialog file map,
 * lazy views and reusable converters. ConvertImageId feeds GetImage and the attribute overload of
 * GetCaption feeds its string overload, so text rules run before any manager lookup.
 */
using System;
using System.Windows;
using System.Windows.Markup;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using System.Xml.XPath;
using Talretec.Controls;
using Talretec.Controls.Manager;
using Talretec.Controls.Native;
using Talretec.Controls.Widgets;
using Talretec.Controls.Views;
using Talretec.Frame.UxXml;
using Talretec.Util;
using ScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility;

namespace Talretec.Frame.Loader
{
    /// <summary>
    /// Base for UI loaders: maps raw XML attribute text to typed settings. Converters return null
    /// or a fixed default when the attribute is absent, and most also fall back to that default on
    /// unknown text rather than throwing.
    /// </summary>
    public class Loader
    {
        #region Property

        /// <summary>
        /// Assigned once by the constructor. The static converters never read it, while
        /// CreateXmlNodeByFileName, SetLazyViewInfo, ConvertImageId, GetCaption, GetImage and
        /// GetHelpImage all reach their managers through it.
        /// </summary>
        protected FrameEngine FrameEngine
        {
            get;
            // Private setter: subclasses can read the engine but cannot replace it after
            // construction.
            private set;
        }

        #endregion

        #region Constructor

        public Loader(FrameEngine frameEngine)
        {
            // Stored as given; the instance helpers expect a non-null engine whose managers are
            // already in place when they are first called.
            this.FrameEngine = frameEngine;            
        }

        #endregion

        #region Function

        /// <summary>
        /// Stores the loader and the XML so the view can build its content later from this text.
        /// </summary>
        protected void SetLazyViewInfo(ILazyView view, string xmlText)
        {
            // Reads the creator that the engine's UxXmlLoader exposes at the time of the call, so
            // views set up here share whatever creator it holds then.
            view.LazyViewCreater = FrameEngine.UxXmlLoader.LazyViewLoader;
            // Nothing is parsed at this point; the text is stored exactly as given, and this
            // method does no XML checking.
            view.XmlText = xmlText;
        }

        #region CreateXmlNodeByFileName

        /// <summary>
        /// Returns null when the file map has no entry for the name; a malformed file still throws
        /// from the XML load.
        /// </summary>
        public XmlNode CreateXmlNodeByFileName(String fileName)
        {
            // The dialog file map resolves the name to an item, and the item then decides below
            // whether the XML is read from a stream or from a path.
            DlgFileMap.Item item = FrameEngine.UxXmlLoader.DlgFileMap.GetItem(fileName);

            if(item == null)
            {
                // A name missing from the map is not an error here, so callers must handle a null
                // node.
                return null;
            }

            // Dll 파일일때는 XML 파일의 스트림을 넘어줌
            if (item.IsDll)
            {
                // XmlUtil loads the XML into a new XmlDocument with no resolver and returns its
                // document element, so the caller gets the root element and not the document.
                return XmlUtil.CreateXmlNodeByStream(item.GetStream());
            }
            else
            {
                // This is the same load as the stream branch, but it reads from the item's full
                // path.
                return XmlUtil.CreateXmlNodeByFilePath(item.GetFullPath());
            }
        }

        #endregion

        #region ConvertXXXX

        #region ConvertImageId
        /// <summary>
        /// Plain text (not starting with '{', or two chars or fewer) is returned as is, so ""
        /// yields "" and "{}" yields "{}". A "{id}" value is looked up as a command; e.g. "{Save}"
        /// asks for command "Save" and returns its large image unless isSmall is true. Passing
        /// findCommand false turns every braced value into null.
        /// </summary>
        protected string ConvertImageId(XmlAttribute attribute, bool? isSmall = false, bool findCommand = true)
        {
            // A missing attribute or a null Value gives null. This differs from the literal path
            // below, which can return an empty string.
            if (HasValue(attribute) == false)
            {
                return null;
            }

            // The length test already covers the empty case. Any value of 0 to 2 characters, or
            // one not starting with '{', is treated as a literal image name.
            if (attribute.Value == String.Empty ||
                attribute.Value.Length <= 2 ||
                attribute.Value[0] != '{')
            {
                // Example: "save.png" comes back unchanged as an image name. So does "{a", because
                // its length is 2.
                return attribute.Value;
            }

            // This runs after the literal test, so findCommand false never changes a plain image
            // name.
            if (findCommand == false)
            {
                return null;
            }

            // 커맨드 매니져에서 이미지 정보를 가져온다.
            Command command = null;
            // A value that opens with '{' but does not end with '}' never reaches the command
            // lookup and falls through to null.
            if (attribute.Value[0] == '{' && attribute.Value[attribute.Value.Length - 1] == '}')
            {
                // Strips the outer braces. For example, "{Save}" has length 6, and Substring(1, 4)
                // gives "Save". What an unknown id returns is up to the command manager; a null
                // result is handled just below.
                command = FrameEngine.CommandManager.GetCommand(attribute.Value.Substring(1, attribute.Value.Length - 2));
            } 
            // Returning null here means a braced "{id}" text is never passed on as a file name,
            // whether or not a command was found.
            if (command == null)
            {
                return null;
            }

            // Null isSmall counts as large here, while the image getter below treats null as
            // small.
            if (isSmall == null || isSmall.Value == false)
            {
                // Returns the command's image name as stored. If that name is null, GetImage
                // treats it like a missing name.
                return command.LargeImage;
            }
            else
            {
                // Only an explicit true selects the small image name.
                return command.SmallImage;
            }
        }
        #endregion

        #region ConvertId
        /// <summary>
        /// Same result as ConvertString: the raw value, including an empty string, or null when the
        /// attribute is absent.
        /// </summary>
        protected static string ConvertId(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            return attribute.Value;
        }
        #endregion

        #region ConvertSize
        /// <summary>
        /// Fit maps to -1 and Fill to -2, so callers must read negative sizes as these markers. Any
        /// other text goes through short.Parse, which throws on non-numbers and on values outside
        /// -32768..32767.
        /// </summary>
        protected static int? ConvertSize(XmlAttribute attribute)
        {
            // An empty value passes HasValue. Unless it equals one of the keywords, it reaches
            // short.Parse and throws.
            if (HasValue(attribute) == false)
            {
                return null;
            }

            // Fit and Fill are tested before parsing, so the keywords win over numeric text.
            if ( AttributeValue.Fit.Equals(attribute.Value) )
            {
                return -1;
            }
            else if ( AttributeValue.Fill.Equals(attribute.Value) )
            {
                return -2;
            }
            else
            {
                // Example: "120" gives 120, and "40000" overflows short and throws. "-1" parses to
                // -1, which is the same value the Fit keyword produces.
                return short.Parse(attribute.Value);
            }            
        }
        #endregion

        #region ConvertButtonStyle
        /// <summary>
        /// The result is nullable, but only a missing attribute yields null. Any text that is
        /// present, recognised or not, gives a ButtonStyle, and unknown text becomes Normal.
        /// </summary>
        protected static ButtonStyle? ConvertButtonStyle(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            if (AttributeValue.Normal.Equals(attribute.Value))
            {
                return ButtonStyle.Normal;
            }
            else if (AttributeValue.Combo.Equals(attribute.Value))
            {
                return ButtonStyle.Combo;
            }
            else if (AttributeValue.TwoPart.Equals(attribute.Value))
            {
                return ButtonStyle.TwoPart;
            }
            else if (AttributeValue.BottomText.Equals(attribute.Value))
            {
                return ButtonStyle.BottomText;
            }
            else if (AttributeValue.IconText.Equals(attribute.Value))
            {
                return ButtonStyle.IconText;
            }
            else if (AttributeValue.IconTextUnderline.Equals(attribute.Value))
            {
                return ButtonStyle.IconTextUnderline;
            }
            else
            {
                return ButtonStyle.Normal;
            }
        }
        #endregion

        #region ConvertVertAlign
        /// <summary>
        /// Absent and unknown values both give None, so a caller cannot tell a typo from no
        /// setting.
        /// </summary>
        protected static Foundation.Interface.AttrType.VertAlign ConvertVertAlign(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return Foundation.Interface.AttrType.VertAlign.None;
            }

            // Keywords are compared with string Equals, which is ordinal and case-sensitive. The
            // XML text must therefore match a keyword exactly, including letter case and
            // surrounding spaces.
            if (AttributeValue.Top.Equals(attribute.Value))
            {
                return Foundation.Interface.AttrType.VertAlign.Top;
            }
            else if (AttributeValue.Middle.Equals(attribute.Value))
            {
                return Foundation.Interface.AttrType.VertAlign.Middle;
            }
            else if (AttributeValue.Bottom.Equals(attribute.Value))
            {
                return Foundation.Interface.AttrType.VertAlign.Bottom;
            }
            else
            {
                return Foundation.Interface.AttrType.VertAlign.None;
            }
        }
        #endregion

        #region ConvertHorizAlign
        /// <summary>
        /// Mirrors ConvertVertAlign: Left, Center and Right map directly, while absent and
        /// unrecognised text both give None.
        /// </summary>
        protected static Foundation.Interface.AttrType.HorizAlign ConvertHorizAlign(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return Foundation.Interface.AttrType.HorizAlign.None;
            }

            if (AttributeValue.Left.Equals(attribute.Value))
            {
                return Foundation.Interface.AttrType.HorizAlign.Left;
            }
            else if (AttributeValue.Center.Equals(attribute.Value))
            {
                return Foundation.Interface.AttrType.HorizAlign.Center;
            }
            else if (AttributeValue.Right.Equals(attribute.Value))
            {
                return Foundation.Interface.AttrType.HorizAlign.Right;
            }
            else
            {
                return Foundation.Interface.AttrType.HorizAlign.None;
            }
        }
        #endregion

        #region ConvertStretch
        /// <summary>
        /// Only Fill and Uniform are recognised; everything else, including other Stretch names,
        /// yields null.
        /// </summary>
        protected static Stretch? ConvertStretch(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            // Fill is also the keyword that ConvertSize maps to -2 and ConvertItemsAlign maps to
            // Fill. The same attribute text means different things depending on which converter
            // reads it.
            if (AttributeValue.Fill.Equals(attribute.Value))
            {
                return Stretch.Fill;
            }
            else if (AttributeValue.Uniform.Equals(attribute.Value))
            {
                return Stretch.Uniform;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region ConvertTextAlign
        /// <summary>
        /// Non-nullable. Absent text, unknown text and the Left keyword all give Left, so a caller
        /// cannot tell whether left alignment was asked for. TextAlignment.Justify is never
        /// produced.
        /// </summary>
        protected static TextAlignment ConvertTextAlign(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return TextAlignment.Left;
            }

            if (AttributeValue.Left.Equals(attribute.Value))
            {
                return TextAlignment.Left;
            }
            else if (AttributeValue.Center.Equals(attribute.Value))
            {
                return TextAlignment.Center;
            }
            else if (AttributeValue.Right.Equals(attribute.Value))
            {
                return TextAlignment.Right;
            }
            else
            {
                return TextAlignment.Left;
            }
        }
        #endregion

        #region ConvertVisibility
        /// <summary>
        /// Show, Hide and Collapse map one to one; None is returned both for an absent attribute
        /// and for unknown text.
        /// </summary>
        protected static Foundation.Interface.AttrType.Visibility ConvertVisibility(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return Foundation.Interface.AttrType.Visibility.None;
            }

            if (AttributeValue.Show.Equals(attribute.Value))
            {
                return Foundation.Interface.AttrType.Visibility.Show;
            }
            else if (AttributeValue.Hide.Equals(attribute.Value))
            {
                return Foundation.Interface.AttrType.Visibility.Hide;
            }
            else if (AttributeValue.Collapse.Equals(attribute.Value))
            {
                return Foundation.Interface.AttrType.Visibility.Collapse;
            }
            else
            {
                return Foundation.Interface.AttrType.Visibility.None;
            }
        }
        #endregion

        #region ConvertResizeMode
        /// <summary>
        /// OnlyResize maps to CanResizeWithGrip, not to a same-named WPF value.
        /// </summary>
        protected static ResizeMode ConvertResizeMode(XmlAttribute attribute)
        {
            // Absent or unknown text gives CanResize. The window stays resizable unless
            // CanMinimize, OnlyResize or NoResize is named.
            if (HasValue(attribute) == false)
            {
                return ResizeMode.CanResize;
            }

            if (AttributeValue.CanResize.Equals(attribute.Value))
            {
                return ResizeMode.CanResize;
            }
            else if (AttributeValue.CanMinimize.Equals(attribute.Value))
            {
                return ResizeMode.CanMinimize;
            }
            else if (AttributeValue.OnlyResize.Equals(attribute.Value))
            {
                // Besides being resizable, the CanResizeWithGrip mode in WPF also shows a resize
                // grip on the window.
                return ResizeMode.CanResizeWithGrip;
            }
            else if (AttributeValue.NoResize.Equals(attribute.Value))
            {
                return ResizeMode.NoResize;
            }
            else
            {
                return ResizeMode.CanResize;
            }
        }
        #endregion

        #region ConvertFontWeight
        /// <summary>
        /// Anything other than the Bold keyword, including other weight names, gives Normal.
        /// </summary>
        protected static FontWeight ConvertFontWeight(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                // Returning Normal for a missing attribute keeps the result non-null, so callers
                // always get a usable FontWeight.
                return FontWeights.Normal;
            }

            if (AttributeValue.Bold.Equals(attribute.Value))
            {
                return FontWeights.Bold;
            }
            else
            {
                return FontWeights.Normal;
            }
        }
        #endregion

        #region ConvertItemSizeStyle
        /// <summary>
        /// No branch tests a Normal keyword, so Normal is reached only as the fallback for absent
        /// and unknown text. Small, Middle and Large map directly.
        /// </summary>
        protected static ItemSizeStyle ConvertItemSizeStyle(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return ItemSizeStyle.Normal;
            }

            if (AttributeValue.Small.Equals(attribute.Value))
            {
                return ItemSizeStyle.Small;
            }
            else if (AttributeValue.Middle.Equals(attribute.Value))
            {
                return ItemSizeStyle.Middle;
            }
            else if (AttributeValue.Large.Equals(attribute.Value))
            {
                return ItemSizeStyle.Large;
            }
            else
            {
                return ItemSizeStyle.Normal;
            }
        }
        #endregion

        #region ConvertSelectionMode
        /// <summary>
        /// Single is given for absent text, unknown text and the explicit keyword. Multiple,
        /// Extended and Disable map to the list modes of the same names.
        /// </summary>
        protected static ListSelectionMode ConvertSelectionMode(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return ListSelectionMode.Single;
            }

            if (AttributeValue.Single.Equals(attribute.Value))
            {
                return ListSelectionMode.Single;
            }
            else if (AttributeValue.Multiple.Equals(attribute.Value))
            {
                return ListSelectionMode.Multiple;
            }
            else if (AttributeValue.Extended.Equals(attribute.Value))
            {
                return ListSelectionMode.Extended;
            }
            else if (AttributeValue.Disable.Equals(attribute.Value))
            {
                return ListSelectionMode.Disable;
            }
            else
            {
                return ListSelectionMode.Single;
            }
        }
        #endregion

        #region ConvertListItemStyle
        /// <summary>
        /// StartPageBottomText maps to LauncherBottomText; all unknown values fall back to
        /// BottomText.
        /// </summary>
        protected static ListItemStyle ConvertListItemStyle(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return ListItemStyle.BottomText;
            }

            if (AttributeValue.BottomText.Equals(attribute.Value))
            {
                return ListItemStyle.BottomText;
            }
            else if (AttributeValue.StartPageBottomText.Equals(attribute.Value))
            {
                // This is the only branch here whose keyword name differs from the ListItemStyle
                // value it returns.
                return ListItemStyle.LauncherBottomText;
            }
            else if (AttributeValue.IconOnly.Equals(attribute.Value))
            {
                return ListItemStyle.IconOnly;
            }
            else if (AttributeValue.TextOnly.Equals(attribute.Value))
            {
                return ListItemStyle.TextOnly;
            }
            else if (AttributeValue.IconText.Equals(attribute.Value))
            {
                return ListItemStyle.IconText;
            }
            else if (AttributeValue.FreeIconText.Equals(attribute.Value))
            {
                return ListItemStyle.FreeIconText;
            }
            else if (AttributeValue.IconTextDesc.Equals(attribute.Value))
            {
                return ListItemStyle.IconTextDesc;
            }
            else if (AttributeValue.CheckableTextOnly.Equals(attribute.Value))
            {
                return ListItemStyle.CheckableTextOnly;
            }
            else if (AttributeValue.Translation.Equals(attribute.Value))
            {
                return ListItemStyle.Translation;
            }
            else if (AttributeValue.Command.Equals(attribute.Value))
            {
                return ListItemStyle.Command;
            }
            else
            {
                return ListItemStyle.BottomText;
            }
        }
        #endregion

        #region ConvertComboItemStyle
        /// <summary>
        /// Nullable, with both absent and unknown text giving null. Only IconOnly, IconText and
        /// LargeIconText are recognised.
        /// </summary>
        protected static ComboItemStyle? ConvertComboItemStyle(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            if (AttributeValue.IconOnly.Equals(attribute.Value))
            {
                return ComboItemStyle.IconOnly;
            }
            else if (AttributeValue.IconText.Equals(attribute.Value))
            {
                return ComboItemStyle.IconText;
            }
            else if (AttributeValue.LargeIconText.Equals(attribute.Value))
            {
                return ComboItemStyle.LargeIconText;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region ConvertSeparatorSizeStyle
        /// <summary>
        /// Large, Small and Indent are the only keywords. There is no branch for a normal size, so
        /// absent and unknown text both give null.
        /// </summary>
        protected static SeparatorSizeStyle? ConvertSeparatorSizeStyle(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            if (AttributeValue.Large.Equals(attribute.Value))
            {
                return SeparatorSizeStyle.Large;
            }
            else if (AttributeValue.Small.Equals(attribute.Value))
            {
                return SeparatorSizeStyle.Small;
            }
            else if (AttributeValue.Indent.Equals(attribute.Value))
            {
                return SeparatorSizeStyle.Indent;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region ConvertPosition
        /// <summary>
        /// Non-nullable, with Bottom as the default. There is no branch for the Left keyword, so
        /// that text also falls to Bottom.
        /// </summary>
        protected static CommonPanelPosition ConvertPosition(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return CommonPanelPosition.Bottom;
            }

            if (AttributeValue.Bottom.Equals(attribute.Value))
            {
                return CommonPanelPosition.Bottom;
            }
            else if (AttributeValue.Top.Equals(attribute.Value))
            {
                return CommonPanelPosition.Top;
            }
            else if (AttributeValue.Right.Equals(attribute.Value))
            {
                return CommonPanelPosition.Right;
            }
            else
            {
                return CommonPanelPosition.Bottom;
            }
        }
        #endregion

        #region ConvertHeaderStyle
        /// <summary>
        /// Only Bottom and Right are recognised. Top, which ConvertPosition accepts, gives null
        /// here, just like absent or unknown text.
        /// </summary>
        protected static HeaderStyle? ConvertHeaderStyle(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            if (AttributeValue.Bottom.Equals(attribute.Value))
            {
                return HeaderStyle.Bottom;
            }
            else if (AttributeValue.Right.Equals(attribute.Value))
            {
                return HeaderStyle.Right;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region ConvertListViewStyle
        /// <summary>
        /// Works like ConvertListItemStyle but returns list view styles. BottomText is the default,
        /// and Content, View and CheckableIconText exist only here.
        /// </summary>
        protected static ListViewItemStyle ConvertListViewStyle(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return ListViewItemStyle.BottomText;
            }

            if (AttributeValue.BottomText.Equals(attribute.Value))
            {
                return ListViewItemStyle.BottomText;
            }
            else if (AttributeValue.IconOnly.Equals(attribute.Value))
            {
                return ListViewItemStyle.IconOnly;
            }
            else if (AttributeValue.TextOnly.Equals(attribute.Value))
            {
                return ListViewItemStyle.TextOnly;
            }
            else if (AttributeValue.IconText.Equals(attribute.Value))
            {
                return ListViewItemStyle.IconText;
            }
            else if (AttributeValue.CheckableIconText.Equals(attribute.Value))
            {
                return ListViewItemStyle.CheckableIconText;
            }
            else if (AttributeValue.Content.Equals(attribute.Value))
            {
                return ListViewItemStyle.Content;
            }
            else if (AttributeValue.View.Equals(attribute.Value))
            {
                return ListViewItemStyle.View;
            }
            else if (AttributeValue.IconTextDesc.Equals(attribute.Value))
            {
                return ListViewItemStyle.IconTextDesc;
            }
            else
            {
                return ListViewItemStyle.BottomText;
            }
        }
        #endregion

        #region ConvertMenuItemStyle
        /// <summary>
        /// Seven keywords map one to one onto MainMenuItemStyle; absent and unknown text both give
        /// Normal.
        /// </summary>
        protected static MainMenuItemStyle ConvertMenuItemStyle(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return MainMenuItemStyle.Normal;
            }

            if (AttributeValue.Normal.Equals(attribute.Value))
            {
                return MainMenuItemStyle.Normal;
            }
            else if (AttributeValue.Case.Equals(attribute.Value))
            {
                return MainMenuItemStyle.Case;
            }
            else if (AttributeValue.CaseFixed.Equals(attribute.Value))
            {
                return MainMenuItemStyle.CaseFixed;
            }
            else if (AttributeValue.Object.Equals(attribute.Value))
            {
                return MainMenuItemStyle.Object;
            }
            else if (AttributeValue.ObjectLeft.Equals(attribute.Value))
            {
                return MainMenuItemStyle.ObjectLeft;
            }
            else if (AttributeValue.ObjectRight.Equals(attribute.Value))
            {
                return MainMenuItemStyle.ObjectRight;
            }
            else if (AttributeValue.User.Equals(attribute.Value))
            {
                return MainMenuItemStyle.User;
            }
            else
            {
                return MainMenuItemStyle.Normal;
            }
        }
        #endregion

        #region ConvertRadioStyle
        /// <summary>
        /// Only BottomText and IconOnly are recognised; absent and unknown text both give None.
        /// </summary>
        protected static RadioStyle ConvertRadioStyle(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return RadioStyle.None;
            }

            if (AttributeValue.BottomText.Equals(attribute.Value))
            {
                return RadioStyle.BottomText;
            }
            else if (AttributeValue.IconOnly.Equals(attribute.Value))
            {
                return RadioStyle.IconOnly;
            }
            else
            {
                return RadioStyle.None;
            }
        }
        #endregion

        #region ConvertItemsAlign
        /// <summary>
        /// Left, Fill and Right are recognised. Anything else, including the Center keyword that
        /// the alignment converters accept, gives null.
        /// </summary>
        protected static ItemsAlignType? ConvertItemsAlign(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            if (AttributeValue.Left.Equals(attribute.Value))
            {
                return ItemsAlignType.Left;
            }
            else if (AttributeValue.Fill.Equals(attribute.Value))
            {
                return ItemsAlignType.Fill;
            }
            else if (AttributeValue.Right.Equals(attribute.Value))
            {
                return ItemsAlignType.Right;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region ConvertTabHeaderStyle
        /// <summary>
        /// Default, Radio and Scroll are recognised. Unknown text gives null, the same as a missing
        /// attribute.
        /// </summary>
        protected static TabHeaderStyle? ConvertTabHeaderStyle(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            if (AttributeValue.Default.Equals(attribute.Value))
            {
                return TabHeaderStyle.Default;
            }
            else if (AttributeValue.Radio.Equals(attribute.Value))
            {
                return TabHeaderStyle.Radio;
            }
            else if (AttributeValue.Scroll.Equals(attribute.Value))
            {
                return TabHeaderStyle.Scroll;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region ConvertString
        /// <summary>
        /// Returns the text unchanged, so an empty attribute yields "" rather than null. Callers
        /// that treat empty as missing have to test for it themselves.
        /// </summary>
        protected static string ConvertString(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            return attribute.Value;
        }
        #endregion

        #region ConvertType
        /// <summary>
        /// Unknown and absent differ here: absent gives null, unknown text gives string.
        /// </summary>
        protected static Type ConvertType(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            // Example: the View keyword gives typeof(Talretec.Controls.Views.View), while a
            // misspelt keyword gives typeof(string), the same as the String keyword.
            if (AttributeValue.String.Equals(attribute.Value))
            {
                return typeof(string);
            }
            else if (AttributeValue.Data.Equals(attribute.Value))
            {
                return typeof(Data);
            }
            else if (AttributeValue.FrameworkElement.Equals(attribute.Value))
            {
                return typeof(System.Windows.FrameworkElement);
            }
            else if (AttributeValue.View.Equals(attribute.Value))
            {
                return typeof(Talretec.Controls.Views.View);
            }
            else
            {
                return typeof(string);
            }
        }
        #endregion

        #region ConvertNullableBool
        /// <summary>
        /// Three-state result: only the exact True and False keywords give a bool. Absent text,
        /// empty text and anything else, including a different letter case of those keywords, give
        /// null.
        /// </summary>
        protected static Nullable<bool> ConvertNullableBool(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            if (AttributeValue.True.Equals(attribute.Value))
            {
                return true;
            }
            else if (AttributeValue.False.Equals(attribute.Value))
            {
                return false;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region ConvertDouble
        /// <summary>
        /// Infinity keywords are matched before numeric parsing. Parsing uses the current culture,
        /// so decimal separators follow the machine's settings; unparsable text yields null.
        /// </summary>
        protected static double? ConvertDouble(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            if (AttributeValue.PositiveInfinity.Equals(attribute.Value))
            {
                return System.Double.PositiveInfinity;
            }
            else if (AttributeValue.NegativeInfinity.Equals(attribute.Value))
            {
                return System.Double.NegativeInfinity;
            }
            else
            {
                Double value;
                // TryParse without a provider uses the current culture. For example, "1.5" reads
                // as 1.5 where '.' is the decimal separator, but may not where the culture uses
                // ','.
                if (Double.TryParse(attribute.Value, out value) == true)
                {
                    return value;
                }

                return null;
            }
        }
        #endregion

        #region ConvertInt
        /// <summary>
        /// Unparsable or out-of-range text yields null instead of throwing.
        /// </summary>
        protected static int? ConvertInt(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            Int32 value;
            // Parses the full Int32 range, unlike ConvertSize and ConvertIndex, which parse as
            // short. For example, "40000" gives 40000 here but throws there.
            if (Int32.TryParse(attribute.Value, out value) == true)
            {
                return value;
            }

            return null;
        }
        #endregion

        #region ConvertThickness
        /// <summary>
        /// The converter comes from the loader so one instance is reused. It parses
        /// invariant-culture text and throws on malformed input; the null check only covers a
        /// non-Thickness result.
        /// </summary>
        protected static Thickness? ConvertThickness(XmlAttribute attribute, UxXmlLoader uxXmlLoader)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            // The loader argument is needed because this static method has no FrameEngine. It is
            // dereferenced without a check, so callers must pass a loader.
            Thickness? value = uxXmlLoader.ThicknessConverter.ConvertFromInvariantString(attribute.Value) as Thickness?;
            if (value != null)
            {
                return value;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region ConvertDoubleCollection
        /// <summary>
        /// DoubleCollection.Parse throws on malformed text; there is no fallback.
        /// </summary>
        protected static DoubleCollection ConvertDoubleCollection(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            // A new collection is created on every call; for example, "4 2" or "4,2" gives a
            // collection of two values.
            return DoubleCollection.Parse(attribute.Value);
        }
        #endregion

        #region ConvertDock
        /// <summary>
        /// Compared with == rather than Equals like its neighbours; both are ordinal string
        /// comparisons, so the result is the same.
        /// </summary>
        protected static Foundation.Interface.AttrType.Dock ConvertDock(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return Foundation.Interface.AttrType.Dock.None;
            }

            // Only Left and Right are recognised; Top, Bottom and any unknown text give None.
            if (AttributeValue.Left == attribute.Value)
            {
                return Foundation.Interface.AttrType.Dock.Left;
            }
            else if (AttributeValue.Right == attribute.Value)
            {
                return Foundation.Interface.AttrType.Dock.Right;
            }
            else
            {
                return Foundation.Interface.AttrType.Dock.None;
            }
        }
        #endregion

        #region ConvertUnitType
        /// <summary>
        /// Char maps to Character; unknown text gives None while absent gives null.
        /// </summary>
        protected static UnitType? ConvertUnitType(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            // Fifteen keywords are checked in order and the first one equal to the text wins. The
            // None keyword and unknown text both lead to UnitType.None.
            if ( AttributeValue.None.Equals(attribute.Value) )
            {
                return UnitType.None;
            }
            else if ( AttributeValue.Milimeter.Equals(attribute.Value) )
            {
                return UnitType.Milimeter;
            }
            else if ( AttributeValue.Centimeter.Equals(attribute.Value) )
            {
                return UnitType.Centimeter;
            }
            else if ( AttributeValue.Inch.Equals(attribute.Value) )
            {
                return UnitType.Inch;
            }
            else if ( AttributeValue.Pica.Equals(attribute.Value) )
            {
                return UnitType.Pica;
            }
            else if ( AttributeValue.Pixel.Equals(attribute.Value) )
            {
                return UnitType.Pixel;
            }
            else if ( AttributeValue.Point.Equals(attribute.Value) )
            {
                return UnitType.Point;
            }
            else if ( AttributeValue.Geup.Equals(attribute.Value) )
            {
                return UnitType.Geup;
            }
            else if ( AttributeValue.Angle.Equals(attribute.Value) )
            {
                return UnitType.Angle;
            }
            else if ( AttributeValue.Percentage.Equals(attribute.Value) )
            {
                return UnitType.Percentage;
            }
            else if ( AttributeValue.Second.Equals(attribute.Value) )
            {
                return UnitType.Second;
            }
            else if ( AttributeValue.Char.Equals(attribute.Value) )
            {
                return UnitType.Character;
            }
            else if ( AttributeValue.Twip.Equals(attribute.Value) )
            {
                return UnitType.Twip;
            }
            else if ( AttributeValue.Line.Equals(attribute.Value) )
            {
                return UnitType.Line;
            }
            else if ( AttributeValue.Time.Equals(attribute.Value) )
            {
                return UnitType.Time;
            }
            else
            {
                return UnitType.None;
            }
        }
        #endregion

        #region ConvertIndex
        /// <summary>
        /// Parsed as short and widened to int, so indices are limited to -32768..32767, and bad
        /// text throws.
        /// </summary>
        protected static int? ConvertIndex(XmlAttribute attribute)
        {
            if ( HasValue(attribute) == false )
            {
                return null;
            }

            // Example: "12" gives 12. Both "" and "abc" throw FormatException, and "70000" throws
            // OverflowException; ConvertInt would return null for these instead.
            int index = short.Parse(attribute.Value);

            return index;
        }
        #endregion

        #region ConvertShortCutMode
        /// <summary>
        /// Absent and unknown values both give None.
        /// </summary>
        protected static ShortCutMode ConvertShortCutMode(XmlAttribute attribute)
        {
            if ( HasValue(attribute) == false )
            {
                return ShortCutMode.None;
            }

            // Nineteen keywords map one to one onto ShortCutMode values of the same names. Tests
            // run in order, and the first one equal to the text decides the result.
            if ( AttributeValue.Default == attribute.Value )
            {
                return ShortCutMode.Default;
            }
            else if ( AttributeValue.Custom == attribute.Value )
            {
                return ShortCutMode.Custom;
            }
            else if ( AttributeValue.Edit == attribute.Value )
            {
                return ShortCutMode.Edit;
            }
            else if ( AttributeValue.Shape == attribute.Value )
            {
                return ShortCutMode.Shape;
            }
            else if ( AttributeValue.Table == attribute.Value )
            {
                return ShortCutMode.Table;
            }
            else if ( AttributeValue.Chart == attribute.Value )
            {
                return ShortCutMode.Chart;
            }
            else if ( AttributeValue.SlideShow == attribute.Value )
            {
                return ShortCutMode.SlideShow;
            }
            else if ( AttributeValue.TableEdit == attribute.Value )
            {
                return ShortCutMode.TableEdit;   
            }
            else if ( AttributeValue.TableCell == attribute.Value )
            {
                return ShortCutMode.TableCell;   
            }
            else if ( AttributeValue.TableTabMoveCell == attribute.Value )
            {
                return ShortCutMode.TableTabMoveCell;   
            }
            else if (AttributeValue.Equation == attribute.Value)
            {
                return ShortCutMode.Equation;
            }
            else if (AttributeValue.Preview == attribute.Value)
            {
                return ShortCutMode.Preview;
            }
            else if (AttributeValue.Media == attribute.Value)
            {
                return ShortCutMode.Media;
            }
            else if (AttributeValue.Object == attribute.Value)
            {
                return ShortCutMode.Object;
            }
            else if (AttributeValue.InTable == attribute.Value)
            {
                return ShortCutMode.InTable;
            }
            else if (AttributeValue.Field == attribute.Value)
            {
                return ShortCutMode.Field;
            }
            else if (AttributeValue.ShapeTFOffice == attribute.Value)
            {
                return ShortCutMode.ShapeTFOffice;  
            }
            else if (AttributeValue.NoneEdit == attribute.Value)
            {
                return ShortCutMode.NoneEdit;  
            }
            else if (AttributeValue.Launcher == attribute.Value) 
            {
                return ShortCutMode.Launcher;
            }
            else
            {
                return ShortCutMode.None;
            }
        }
        #endregion

        #region ConvertModifiers
        /// <summary>
        /// Splits on '+' and ORs each known token; e.g. "Ctrl+Shift+K" gives Control|Shift and the
        /// "K" is ignored. Duplicates are harmless because OR is idempotent, and an empty string
        /// gives None.
        /// </summary>
        protected static ModifierKeys ConvertModifiers(XmlAttribute attribute)
        {
            if ( HasValue(attribute) == false )
            {
                return ModifierKeys.None;
            }

            ModifierKeys modifierKeys = ModifierKeys.None;

            string value = attribute.Value;
            // Split keeps empty entries, so "Ctrl++Shift" yields an empty token that GetModifier
            // ignores. Tokens are not trimmed, so "Ctrl + Shift" matches neither name and gives
            // None.
            string[] tokens = value.Split(new char[] { '+' });
            foreach ( string token in tokens )
            {
                // GetModifier is evaluated twice for each token. It only compares strings, so both
                // calls return the same value.
                if ( GetModifier(token) != ModifierKeys.None )
                {
                    modifierKeys |= GetModifier(token);
                }
            }

            // Example: "Alt+Shift" gives Alt|Shift, and "K" alone gives None, the same as a
            // missing attribute.
            return modifierKeys;
        }

        /// <summary>
        /// Matching is exact and case-sensitive: "ctrl" or " Ctrl" with a space is not recognised.
        /// </summary>
        private static ModifierKeys GetModifier(string value)
        {
            // These literal names do not come from AttributeValue, so the modifier vocabulary is
            // set here. ModifierKeys.Windows is never produced.
            if ( value == "Ctrl" )
            {
                return ModifierKeys.Control;
            }
            else if ( value == "Alt" )
            {
                return ModifierKeys.Alt;
            }
            else if ( value == "Shift" )
            {
                return ModifierKeys.Shift;
            }

            return ModifierKeys.None;
        }
        #endregion

        #region ConvertKey
        /// <summary>
        /// Any converter failure is swallowed and reported as Key.None, so an unknown key name
        /// looks the same as no key.
        /// </summary>
        protected static Key ConvertKey(XmlAttribute attribute, UxXmlLoader uxXmlLoader)
        {
            if ( HasValue(attribute) == false )
            {
                return Key.None;
            }

            try
            {
                // Unboxing with (Key) throws on a null or non-Key result. The catch turns that
                // into Key.None as well as any parse error from the converter.
                return (Key)uxXmlLoader.KeyConverter.ConvertFromString(attribute.Value);
            }
            catch
            {
                return Key.None;
            }
        }
        #endregion

        #region ConvertCompatStyle
        /// <summary>
        /// Ten keywords are recognised; absent and unknown text give Disable. ConvertArgs later
        /// uses the style returned here to decide how to parse its own attribute.
        /// </summary>
        protected static CompatStyle ConvertCompatStyle(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return CompatStyle.Disable;
            }

            if ( AttributeValue.Disable.Equals(attribute.Value))
            {
                return CompatStyle.Disable;
            }
            else if (AttributeValue.Unsupported.Equals(attribute.Value))
            {
                return CompatStyle.Unsupported;
            }
            else if ( AttributeValue.UnsupportedCheck.Equals(attribute.Value))
            {
                return CompatStyle.UnsupportedCheck;
            }
            else if (AttributeValue.SupportedCheck.Equals(attribute.Value))
            {
                return CompatStyle.SupportedCheck;
            }
            else if (AttributeValue.UnsupportedChild.Equals(attribute.Value))
            {
                return CompatStyle.UnsupportedChild;
            }
            else if (AttributeValue.SupportedChild.Equals(attribute.Value))
            {
                return CompatStyle.SupportedChild;
            }
            else if (AttributeValue.SupportedRange.Equals(attribute.Value))
            {
                return CompatStyle.SupportedRange;
            }
            else if (AttributeValue.SupportedColor.Equals(attribute.Value))
            {
                return CompatStyle.SupportedColor;
            }
            else if (AttributeValue.SupportedCharCount.Equals(attribute.Value))
            {
                return CompatStyle.SupportedCharCount;
            }
            else if (AttributeValue.MessageResult.Equals(attribute.Value))
            {
                return CompatStyle.MessageResult;
            }
            else
            {
                return CompatStyle.Disable;
            }     
        }
        #endregion

        #region ConvertArgs
        /// <summary>
        /// Parses the argument text according to the style already parsed. Disable and styles with
        /// no argument yield null. The parse calls throw on malformed text, and SupportedColor
        /// returns a boxed Color.
        /// </summary>
        protected static object ConvertArgs(CompatStyle style, XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            // Unsupported, UnsupportedCheck, SupportedCheck and MessageResult have no branch of
            // their own. They reach the final null even when an args attribute is present.
            if (CompatStyle.Disable.Equals(style))
            {
                return null;
            }
            else if (CompatStyle.UnsupportedChild.Equals(style))
            {
                // Example: "1,3,5" gives an Int32Collection of three numbers; both Child styles
                // share this format.
                return Int32Collection.Parse(attribute.Value);
            }
            else if (CompatStyle.SupportedChild.Equals(style))
            {
                return Int32Collection.Parse(attribute.Value);
            }
            else if (CompatStyle.SupportedRange.Equals(style))
            {
                // A range is read as a DoubleCollection, for example "0 100" gives two values. How
                // many values were given is not checked here.
                return DoubleCollection.Parse(attribute.Value);
            }
            else if (CompatStyle.SupportedColor.Equals(style))
            {
                // Accepts the formats ColorConverter understands, such as named colours and hex
                // text. The result is returned as object and not as Color?.
                return ColorConverter.ConvertFromString(attribute.Value);
            }
            else if (CompatStyle.SupportedCharCount.Equals(style))
            {
                // Int32.Parse uses the current culture and throws on empty, non-numeric or
                // out-of-range text.
                return Int32.Parse(attribute.Value);
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region ConvertColor
        /// <summary>
        /// ColorConverter throws on unknown colour text; absent gives null.
        /// </summary>
        protected static Color? ConvertColor(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            // Example: "#FF0000" gives opaque red. The cast to Color? unboxes the object that the
            // converter returns.
            return (Color?)ColorConverter.ConvertFromString(attribute.Value);
        }
        #endregion

        #region HasValue

        /// <summary>
        /// The only gate used by the converters: an empty string still counts as a value.
        /// </summary>
        protected static bool HasValue(XmlAttribute attribute)
        {
            // Also checks Value for null, so every converter can read Value without its own null
            // test once this returns true.
            if (attribute == null || attribute.Value == null)
            {
                return false;
            }

            return true;
        }
        #endregion

        #region ConvertScrollBarVisibility
        /// <summary>
        /// Maps the four WPF ScrollBarVisibility values by keyword; unknown text gives null, the
        /// same as a missing attribute.
        /// </summary>
        protected static ScrollBarVisibility? ConvertScrollBarVisibility(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            if (AttributeValue.Auto.Equals(attribute.Value))
            {
                return ScrollBarVisibility.Auto;
            }
            else if (AttributeValue.Disabled.Equals(attribute.Value))
            {
                return ScrollBarVisibility.Disabled;
            }
            else if (AttributeValue.Visible.Equals(attribute.Value))
            {
                return ScrollBarVisibility.Visible;
            }
            else if (AttributeValue.Hidden.Equals(attribute.Value))
            {
                return ScrollBarVisibility.Hidden;
            }
            else
            {
                return null;
            }
        }
        #endregion

        #region ConvertDialogSerializeStyle
        /// <summary>
        /// Absent gives null but unknown text gives None, so the two cases are not interchangeable.
        /// </summary>
        protected static DialogSerializeStyle? ConvertDialogSerializeStyle(XmlAttribute attribute)
        {
            if (HasValue(attribute) == false)
            {
                return null;
            }

            // Six keywords map one to one onto DialogSerializeStyle. The explicit None keyword
            // gives the same result as any unrecognised text.
            if (AttributeValue.None.Equals(attribute.Value))
            {
                return DialogSerializeStyle.None;
            }
            else if (AttributeValue.Once.Equals(attribute.Value))
            {
                return DialogSerializeStyle.Once;
            }
            else if (AttributeValue.PositionAndSize.Equals(attribute.Value))
            {
                return DialogSerializeStyle.PositionAndSize;
            }
            else if (AttributeValue.SizeOnly.Equals(attribute.Value))
            {
                return DialogSerializeStyle.SizeOnly;
            }
            else if (AttributeValue.PositionOnly.Equals(attribute.Value))
            {
                return DialogSerializeStyle.PositionOnly;
            }
            else if (AttributeValue.Dynamic.Equals(attribute.Value))
            {
                return DialogSerializeStyle.Dynamic;
            }
            else
            {
                return DialogSerializeStyle.None;
            }
        }
        #endregion

        #endregion

        #region GetXXXX

        #region GetCaption
        /// <summary>
        /// A caption given as "{id}" is looked up in the string manager for the container type.
        /// Other text is used verbatim; with no caption, the command's caption is used if there is
        /// one.
        /// </summary>
        protected string GetCaption(XmlAttribute captionAttr, ContainerType containerType, Command command = null)
        {
            // A missing attribute and one with a null Value both become a null id, which lets the
            // string overload fall back to the command caption.
            string captionId = HasValue(captionAttr) ? captionAttr.Value : null;

            return GetCaption(captionId, containerType, command);            
        }
        /// <summary>
        /// Example: "{Open}" is looked up as "Open" for the given container type, and "Open" is
        /// returned as is. A null id with a command whose Caption is null returns null.
        /// </summary>
        protected string GetCaption(String captionId, ContainerType containerType, Command command = null)
        {
            // Only a truly absent caption falls back to the command; an empty attribute returns ""
            // and hides the command caption.
            if (captionId == null && command != null && command.Caption != null)
            {
                return command.Caption;
            }

            // Needs more than two characters, so "{}" is returned literally rather than looked up
            // with an empty id.
            if (captionId != null && captionId.Length > 2 &&
                captionId[0] == '{' && captionId[captionId.Length - 1] == '}')
            {
                // Substring drops the braces, so "{Title}" becomes "Title". The container type is
                // passed along to the string manager lookup.
                return FrameEngine.ControlEngine.StringManager.GetString(captionId.Substring(1, captionId.Length - 2), containerType, false);
            }

            // Plain text, a short value like "{}", and null when no command caption applied are
            // all returned unchanged.
            return captionId;
        }
        #endregion

        #region GetImage
        /// <summary>
        /// ConvertImageId is called with findCommand true, so a braced id that finds no command
        /// leads to a lookup of the passed command's images.
        /// </summary>
        protected Image GetImage(XmlAttribute imageAttr, ref bool isChangedSmallImage, Command command = null, bool? isSmall = null)
        {
            // Only isSmall is forwarded, and findCommand keeps its default. The same isSmall value
            // then sets the fallback order in the string overload.
            string imageFileName = ConvertImageId(imageAttr, isSmall);            
            return GetImage(imageFileName, ref isChangedSmallImage, command, isSmall);
        }
        /// <summary>
        /// Null name: use the command's images, trying the large one first only when isSmall is
        /// exactly false; otherwise small first. isChangedSmallImage reports that a large image was
        /// wanted but the small one was used. An empty name means no image on purpose and skips the
        /// command.
        /// </summary>
        protected Image GetImage(string imageFileName, ref bool isChangedSmallImage, Command command = null, bool? isSmall = null)
        {
            // Reset first so the flag is false on every path that does not set it.
            isChangedSmallImage = false;

            // A null name comes from a missing attribute, an unresolved braced id, or a command
            // image name that is itself null.
            if (imageFileName == null)
            {
                if (command == null)
                {
                    // Without a command there is nothing to fall back on, so a null name gives no
                    // image.
                    return null;
                }

                // A null isSmall takes the small-first branch.
                if (isSmall != null && isSmall.Value == false)
                {
                    // Large image first. Example: with isSmall false, no large image and an
                    // existing small image, the small one is returned and isChangedSmallImage
                    // becomes true.
                    Image image = FrameEngine.ControlEngine.ImageManager.GetImage(command.LargeImage, ImageCategory.Default);

                    if ( image == null )
                    {
                        image = FrameEngine.ControlEngine.ImageManager.GetImage(command.SmallImage, ImageCategory.Default);

                        if ( image != null )
                        {
                            // Set only when the small image was actually found; if both lookups
                            // fail, the result is null and the flag stays false.
                            isChangedSmallImage = true;
                        }
                    }

                    return image;
                }
                else
                {
                    // Small image first, with a fallback to the large one. The flag stays false on
                    // this branch even when the large image is used.
                    Image image = FrameEngine.ControlEngine.ImageManager.GetImage(command.SmallImage, ImageCategory.Default);

                    if ( image == null )
                    {
                        image = FrameEngine.ControlEngine.ImageManager.GetImage(command.LargeImage, ImageCategory.Default);
                    }

                    return image;
                }                                
            }
            else if (imageFileName == "")
            {
                // Reached only when the attribute text is exactly empty, because ConvertImageId
                // returns short plain values unchanged.
                return null;
            }
            else
            {
                // Any other name, including a command image name from ConvertImageId, goes
                // straight to the image manager. There is no command fallback if that lookup
                // returns nothing.
                return FrameEngine.ControlEngine.ImageManager.GetImage(imageFileName, ImageCategory.Default);
            }
        }
        #endregion

        #region GetDateTime
        /// <summary>
        /// Only a missing attribute is handled. Convert.ToDateTime uses the current culture and
        /// throws on bad text; a null value returns DateTime.MinValue.
        /// </summary>
        protected static DateTime? GetDateTime(XmlAttribute dateTimeAttr, Command command = null)
        {
            if (dateTimeAttr == null)
            {
                return null;
            }

            // Uses the current culture's date format, so the same text can parse differently, or
            // fail, on machines with different regional settings.
            DateTime convertDateTime = Convert.ToDateTime(dateTimeAttr.Value);

            return convertDateTime;

        }
        #endregion

        #region GetImage
        protected Image GetHelpImage(String imageFileName)
        {
            // Unlike GetImage, null and empty names are handled the same here, and help images are
            // looked up in the Help category rather than Default.
            if (String.IsNullOrEmpty(imageFileName) == false)
            {
                return FrameEngine.ControlEngine.ImageManager.GetImage(imageFileName, ImageCategory.Help);
            }
            return null;
        }
        #endregion

        #endregion

        #region CheckNode

        #region public static bool IsIgnoringNode(XmlNode node)
        /// <summary>
        /// Comment and text nodes are skipped by callers; other types such as whitespace or CDATA
        /// are not filtered here.
        /// </summary>
        public static bool IsIgnoringNode(System.Xml.XmlNode node)
        {
            // The node is dereferenced directly, so callers must pass an existing node. Element
            // nodes always return false and are kept.
            if (node.NodeType == XmlNodeType.Comment ||
                node.NodeType == XmlNodeType.Text)
            {
                return true;
            }

            return false;
        }
        #endregion

        #endregion

        #endregion


    }
}
