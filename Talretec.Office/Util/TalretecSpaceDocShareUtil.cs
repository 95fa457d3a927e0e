using System;
using BrineVo;
using Talretec.Controls;

namespace Talretec.Office.Util
{
    /// <summary>
    /// Sharing a document through the cloud space: a document is shared from the signed-in
    /// drive (it is uploaded there first), and the share is its web address on the drive.
    /// </summary>
    public static class TalretecSpaceDocShareUtil
    {
        /// <summary>
        /// True when the drive can take documents now (signed in, no transfer running).
        /// </summary>
        public static bool IsUsable()
        {
            using (NetfficeUtilProxy util = new NetfficeUtilProxy())
            {
                return util.InitProtocolModule() && util.FindSessionByNetfficeDriveUrl() && util.IsUsable();
            }
        }

        /// <summary>
        /// True when the document at path lies on the signed-in drive and exists there; id is then
        /// its path on the drive (as "\folder\name"), else null.
        /// </summary>
        public static bool IsExistTalretecSpace(string path, out string id)
        {
            id = null;
            if (string.IsNullOrEmpty(path))
            {
                return false;
            }

            using (NetfficeUtilProxy util = new NetfficeUtilProxy())
            {
                if (!util.InitProtocolModule() || !util.FindSessionByNetfficeDriveUrl())
                {
                    return false;
                }

                string drivePath = ToDrivePath(util, path);
                if (drivePath == null || !PathUtil.NetfficeFileExist(path, util))
                {
                    return false;
                }

                id = drivePath;
                return true;
            }
        }

        /// <summary>
        /// Uploads the current document to the drive through the app's "save to drive" command;
        /// a document already on the drive needs nothing.
        /// </summary>
        public static bool DocSave(Engine engine, string path)
        {
            string id;
            if (IsExistTalretecSpace(path, out id))
            {
                return true;
            }

            return engine.ActorManager.Run("SaveNetfficeDlg", null);
        }

        /// <summary>
        /// The web address of the document id on the drive, to open and share it in the space's
        /// editor; false without a session or drive address.
        /// </summary>
        public static bool DocShare(Engine engine, string id, out string editLink)
        {
            editLink = string.Empty;
            if (string.IsNullOrEmpty(id))
            {
                return false;
            }

            using (NetfficeUtilProxy util = new NetfficeUtilProxy())
            {
                if (!util.InitProtocolModule() || !util.FindSessionByNetfficeDriveUrl())
                {
                    return false;
                }

                string driveUrl = util.GetNetfficeDriveUrl();
                if (string.IsNullOrEmpty(driveUrl))
                {
                    return false;
                }

                string[] parts = id.Trim('\\', '/').Split('\\', '/');
                for (int i = 0; i < parts.Length; i++)
                {
                    parts[i] = Uri.EscapeDataString(parts[i]);
                }

                editLink = driveUrl.TrimEnd('/') + "/" + string.Join("/", parts);
                return true;
            }
        }

        /// <summary>
        /// The path of a file on the drive ("\folder\name") from its web address or from its path
        /// below the mounted drive; null for a file elsewhere.
        /// </summary>
        private static string ToDrivePath(NetfficeUtilProxy util, string path)
        {
            string driveUrl = util.GetNetfficeDriveUrl();
            if (!string.IsNullOrEmpty(driveUrl) && path.StartsWith(driveUrl, StringComparison.OrdinalIgnoreCase))
            {
                return "\\" + Uri.UnescapeDataString(path.Substring(driveUrl.Length)).Replace('/', '\\').TrimStart('\\');
            }

            string root = util.GetNetfficeDriveRootPath();
            if (!string.IsNullOrEmpty(root) && path.StartsWith(root, StringComparison.OrdinalIgnoreCase))
            {
                return "\\" + path.Substring(root.Length).TrimStart('\\', '/');
            }

            return null;
        }
    }
}
