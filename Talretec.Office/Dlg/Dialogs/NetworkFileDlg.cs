using BrineVo;
using Talretec.Controls;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Opens from or saves to a cloud storage service. The service's drive is the folder in the
    /// "CloudDriveRoot_&lt;service&gt;" option (e.g. CloudDriveRoot_Dropbox); the last folder
    /// used is kept per service.
    /// </summary>
    public class NetworkFileDlg : RemoteFolderFileDlg
    {
        /// <summary>
        /// Prefix of the options holding each service's drive folder.
        /// </summary>
        public const string RootOptionPrefix = "CloudDriveRoot_";

        public enum NetworkFileDlgType
        {
            Load = 0,
            Save = 1,
            NetworkFileDlgType_Open = Load,
            NetworkFileDlgType_SaveAs = Save,
        }

        public NetworkFileDlg(Engine engine, NetworkFileDlgType type, CloudServiceType serviceType)
            : base(engine, "common_network_file_dlg.xml", type == NetworkFileDlgType.Save)
        {
            DlgType = type;
            ServiceType = serviceType;
        }

        public NetworkFileDlgType DlgType { get; private set; }

        public CloudServiceType ServiceType { get; private set; }

        protected override string GetRootPath()
        {
            return Engine.Framework.GetOptionString(RootOptionPrefix + ServiceType.ToString());
        }

        /// <summary>
        /// Kept where RecentManager.ClearTFCLastDirPath forgets it.
        /// </summary>
        protected override string GetLastFolder()
        {
            return Engine.RecentManager.GetString("TFCLastDirPath", ServiceType.ToString(), "value");
        }

        protected override void SetLastFolder(string folder)
        {
            Engine.RecentManager.SetString("TFCLastDirPath", ServiceType.ToString(), "value", folder);
        }

        protected override void OnInitDialog()
        {
            string caption = Engine.StringManager.GetString(DlgType == NetworkFileDlgType.Save ? "IDS_NetworkFileSave" : "IDS_NetworkFileOpen", ContainerType.Dialog, false);
            base.OnInitDialog();
            if (string.IsNullOrEmpty(caption) == false)
            {
                Caption = caption + " - " + ServiceType.ToString();
            }
        }
    }
}
