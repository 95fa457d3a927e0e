/*
 * Compares each ExternalItem's installed version with the version the update server reports. For
 * each item, Package_Version_Check asks the protocol for the server path, version, encoding key
 * and CDN. It stores the CDN and key on the item and sets the item's latest flag.
 * Is_Latest_Package runs that check over a list. It returns the first error a check reports and
 * otherwise returns OK. isLatestAll is cleared when any item is not installed or not latest.
 * Get_Installed_Info returns a new, empty list.
 */
using System.Collections;
using EvriLor.Update.UpdateControl;
using EvriLor.Update.UpdateControl.Protocol;
using EvriLor.Update.UpdateControl.Util;

namespace Talretec.Update.External
{
    #region External_PackageItem : public methods

    internal class External_PackageItem
    {
        #region Methods
        public static ArrayList Get_Installed_Info()
        {
            return new ArrayList();
        }

        public static UpdateServerResult Is_Latest_Package(ProtocolBase protocol, ArrayList installed, ref int delayTime, ref bool isLatestAll)
        {
            ArrayList packageVersion = new ArrayList();
            UpdateServerResult result = UpdateServerResult.Not_Set;
            // isLatestAll is reset to true on every call, so with an empty list it stays true.
            isLatestAll = true;
            bool isLatest = true;

            foreach (ExternalItem item in installed)
            {
                // A not-installed item clears isLatestAll here. Package_Version_Check then
                // overwrites isLatest, so this flag is what keeps the not-installed state.
                if (item.Get_Package_Installed() == false)
                {
                    isLatest = false;

                    if (isLatestAll == true)
                        isLatestAll = false;
                }

                result = Package_Version_Check(protocol, item, ref delayTime, ref isLatest);

                // Package_Version_Check returns either OK or one of three error codes. An error
                // stops the loop, leaving later items unchecked and isLatestAll as set so far.
                if (result != UpdateServerResult.OK && result != UpdateServerResult.OK_Delay)
                {
                    return result;
                }

                if (isLatest == false)
                    isLatestAll = false;
            }

            // The result is OK rather than the last item's result.
            return UpdateServerResult.OK;
        }
        #endregion
        #region private methods
        /// <summary>
        /// 패키지를 구성하는 프로그램의 서버 버전을 확인한다.
        /// </summary>
        /// <param name="protocol">Config정보를 불러온 프로토콜</param>
        /// <param name="item">검사할 프로그램</param>
        /// <param name="delayTime">업데이트 지연시간</param>
        /// <param name="isLatest">프로그램의 최신버전 여부</param>
        /// <returns></returns>
        public static UpdateServerResult Package_Version_Check(ProtocolBase protocol, ExternalItem item, ref int delayTime, ref bool isLatest)
        {
            UpdateServerResult result = UpdateServerResult.Not_Set;
            string packageName = item.Get_Package_Name();
            string currentVersion = item.Get_Package_Current_Version();

            UpdateLog.WriteLog(string.Format("DEBUG: CoreCommon.IsLatestProduct(). packageName == {0}, currentVersion == {1}", packageName, currentVersion), "");

            string serverPath = string.Empty;
            string serverVersion = string.Empty;
            string serverCDN = string.Empty;
            string serverEncodingKey = string.Empty;

            // delayTime is passed through by reference, so each item's call may overwrite it, and
            // the last item's value is what the caller sees.
            result = protocol.GetServerProductUrl_Key_Version(protocol.GetRegServerPath(),
                packageName,
                ref serverPath,
                ref serverVersion,
                ref serverEncodingKey,
                ref serverCDN,
                ref delayTime);


            // The CDN path and key are stored before the result is examined, so they are set even
            // when an error is returned below.
            item.Set_CDN_Path(serverCDN);
            item.Set_Encoding_Key(serverEncodingKey);

            switch (result)
            {
                case UpdateServerResult.OK:
                case UpdateServerResult.OK_Delay:
                    break;

                case UpdateServerResult.Error_Process_Packet00:
                case UpdateServerResult.Error_Unknown_Update_Server:
                case UpdateServerResult.Error_Recevie_Packet:
                    return result;

                // Any other result falls through, and the comparison below uses whatever path and
                // version the call left.
                default:
                    break;
            }

            // A package missing on the server counts as latest. Otherwise currentVersion is
            // compared with serverVersion.
            if (serverPath == string.Empty)
            {
                UpdateLog.WriteLog(string.Format("DEBUG: CoreCommon.IsLatestProduct(). product == {0}, product not exists in server", packageName), "");

                item.Set_Latest(true);
                isLatest = true;
            }
            else if (currentVersion == serverVersion)
            {
                UpdateLog.WriteLog(string.Format("DEBUG: CoreCommon.IsLatestProduct(). product == {0}, product is latest", packageName), "");

                item.Set_Latest(true);
                isLatest = true;
            }
            else
            {
                UpdateLog.WriteLog(string.Format("DEBUG: CoreCommon.IsLatestProduct(). product == {0}, product is not latest", packageName), "");

                item.Set_Latest(false);
                isLatest = false;
            }

            return UpdateServerResult.OK;
        }
        #endregion
    }
    #endregion
}
