// Stand-in for the upload check of the cloud-drive service of the office utility engine
// (TalretecOfficeUtil) behind BrineVo.NetfficeUtilProxy.IsUsable: the drive takes an upload when
// its protocol module is up and no transfer is running (see the NetfficeUtil stand-ins in Natives.cs).
namespace TalretecOfficeUtil
{
    public unsafe partial class Natives
    {
        public static bool NetfficeIsUsable(NetfficeUtil* p, ushort* dlgKey) => cyq(p) && cyn(p) != 0;
    }
}
