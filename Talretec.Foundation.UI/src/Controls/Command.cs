using System;
using System.Xml;
using Talretec.Foundation.Interface;

namespace Talretec.Controls
{
    /// <summary>
    /// A named command of the UX XML. Only the XML is kept when the command is loaded; its
    /// attributes (caption, images, actor, updater...) are parsed through the frame site the
    /// first time one of them is read.
    /// </summary>
    public class Command : ITalretecCommand, IDisposable
    {
        private string caption;
        private string desc;
        private string largeImage;
        private string smallImage;
        private string actor;
        private string updater;
        private string widget;
        private string helpImage;
        private string helpUrl;
        private string undoRedo;
        private string xmlText;
        private bool isCustom = true;
        private bool isAttrLoaded;
        private bool disposed;

        public Command()
        {
            this.IsEnabled = true;
            this.UpdateFlag = -1;
        }

        public Command(string name)
            : this()
        {
            Init(name);
        }

        public static Command Create(string name)
        {
            return new Command(name);
        }

        protected virtual void Init(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }

        public Engine Engine { get; set; }

        /// <summary>
        /// The Command element of the command file.
        /// </summary>
        public string OuterXml { get; set; }

        /// <summary>
        /// The Command element of the command property file, parsed after OuterXml.
        /// </summary>
        public string CommandPropertyOuterXml { get; set; }

        public virtual bool IsEnabled { get; set; }

        /// <summary>
        /// Update flag bits the command's widgets are refreshed for (-1: every update).
        /// </summary>
        public int UpdateFlag { get; set; }

        public string Caption
        {
            get { LoadAttr(); return this.caption; }
            set { this.caption = value; }
        }

        public string Desc
        {
            get { LoadAttr(); return this.desc; }
            set { this.desc = value; }
        }

        public string LargeImage
        {
            get { LoadAttr(); return this.largeImage; }
            set { this.largeImage = value; }
        }

        public string SmallImage
        {
            get { LoadAttr(); return this.smallImage; }
            set { this.smallImage = value; }
        }

        public string Actor
        {
            get { LoadAttr(); return this.actor; }
            set { this.actor = value; }
        }

        public string Updater
        {
            get { LoadAttr(); return this.updater; }
            set { this.updater = value; }
        }

        /// <summary>
        /// Name of the widget element the command is shown with, when the XML names one.
        /// </summary>
        public string Widget
        {
            get { LoadAttr(); return this.widget; }
            set { this.widget = value; }
        }

        public string HelpImage
        {
            get { LoadAttr(); return this.helpImage; }
            set { this.helpImage = value; }
        }

        public string HelpUrl
        {
            get { LoadAttr(); return this.helpUrl; }
            set { this.helpUrl = value; }
        }

        public string UndoRedo
        {
            get { LoadAttr(); return this.undoRedo; }
            set { this.undoRedo = value; }
        }

        /// <summary>
        /// Inner XML of the Command element: the widget the command is built with.
        /// </summary>
        public string XmlText
        {
            get { LoadAttr(); return this.xmlText; }
            set { this.xmlText = value; }
        }

        /// <summary>
        /// Whether the user may place the command (the frame turns off commands of disabled
        /// services).
        /// </summary>
        public bool IsCustom
        {
            get { LoadAttr(); return this.isCustom; }
            set { this.isCustom = value; }
        }

        /// <summary>
        /// The caption of the widget in XmlText, for commands that have none of their own.
        /// </summary>
        public virtual string GetSubCaption()
        {
            return GetSubAttribute("Caption", ContainerType.None);
        }

        /// <summary>
        /// The description of the widget in XmlText, for commands that have none of their own.
        /// </summary>
        public virtual string GetSubDesc()
        {
            return GetSubAttribute("Desc", ContainerType.HelpToolTip);
        }

        private string GetSubAttribute(string attributeName, ContainerType containerType)
        {
            if (string.IsNullOrEmpty(this.XmlText))
                return null;

            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<Root>" + this.XmlText + "</Root>");

            foreach (XmlNode node in doc.DocumentElement.SelectNodes("//*[@" + attributeName + "]"))
            {
                string value = node.Attributes[attributeName].Value;
                // "{IDS_x}" names a string of the string table.
                if (value.Length > 2 && value[0] == '{' && value[value.Length - 1] == '}')
                {
                    if (this.Engine == null)
                        return null;
                    return this.Engine.StringManager.GetString(value.Substring(1, value.Length - 2), containerType, false);
                }
                return value;
            }
            return null;
        }

        private void LoadAttr()
        {
            if (this.isAttrLoaded || this.Engine == null || this.Engine.FrameSite == null)
                return;

            // Set first: the loaders read the properties they have just set.
            this.isAttrLoaded = true;

            if (!string.IsNullOrEmpty(this.OuterXml))
                this.Engine.FrameSite.LoadCommandAttr(this.OuterXml, this);

            if (!string.IsNullOrEmpty(this.CommandPropertyOuterXml))
                this.Engine.FrameSite.LoadCommandPropertyAttr(this.CommandPropertyOuterXml, this);
        }

        public override string ToString()
        {
            return this.Name;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (this.disposed)
                return;

            if (disposing)
            {
                this.Engine = null;
                this.OuterXml = null;
                this.CommandPropertyOuterXml = null;
            }
            this.disposed = true;
        }
    }
}
