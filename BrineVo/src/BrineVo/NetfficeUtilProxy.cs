using System;
using System.Runtime.InteropServices;
using AlbeNia;

namespace BrineVo
{
    public partial class NetfficeUtilProxy
    {
        /// <summary>
        /// Whether the drive can take an upload now. When it cannot, the engine tells the user,
        /// with the string key dlgKey as the message title.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public unsafe bool IsUsable(string dlgKey)
        {
            fixed (char* key = dlgKey)
            {
                return Module1.NetfficeIsUsable(getInstance(), (ushort*)key);
            }
        }

        /// <summary>
        /// 1 when the file at path on the drive driveLetter exists.
        /// </summary>
        public unsafe int FileExists(string driveLetter, string path)
        {
            fixed (char* drive = driveLetter, file = path)
            {
                return Module1.NetfficeFileExists(getInstance(), (ushort*)drive, (ushort*)file);
            }
        }

        public unsafe string GetNetfficeDriveUrl()
        {
            return MarshalUtil.ToNetString(Module1.NetfficeDriveUrl(getInstance()));
        }
    }
}
