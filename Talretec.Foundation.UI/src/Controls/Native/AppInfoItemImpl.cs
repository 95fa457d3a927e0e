/*
 * An item container that keeps an Engine and exposes three button captions read from the Engine's
 * StringManager by key. Each caption is looked up on its first get and cached in its field. A null
 * result leaves the field null, so the lookup is repeated on the next get.
 */
using System.Windows.Controls;

namespace Talretec.Controls.Native
{
    class AppInfoItemImpl : AppIconItemImpl
    {
        private string ids_Download = null;
        private string ids_execute = null;
        private string ids_Installed = null;

        /// <summary>
        /// Must be set before any caption getter is read, since each getter dereferences it.
        /// </summary>
        public Engine Engine { get; set; }
        public string IDS_Download
        {
            get
            {
                if (ids_Download == null)
                {
                    ids_Download = Engine.StringManager.GetString("IDS_Download_Button", false);
                }
                return ids_Download;
            }
        }

        public string IDS_Execute
        {
            get
            {
                if (ids_execute == null)
                {
                    ids_execute = Engine.StringManager.GetString("IDS_Execute_Button", false);
                }
                return ids_execute;
            }
        }

        public string IDS_Installed
        {
            get
            {
                if (ids_Installed == null)
                {
                    ids_Installed = Engine.StringManager.GetString("IDS_Install_Button", false);
                }
                return ids_Installed;
            }
        }

        public AppInfoItemImpl(Engine engine)
        {
            Engine = engine;

        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
        }

    }
}
