/*
 * Turns an UpdateServerResult into what the update page shows. ErrorCodeToMessage picks a
 * localized message from the resources and also records a short error-code name in the registry.
 * ErrorCodeToButtonType picks the NoticeMsgBox buttons for that same result. The two switches are
 * separate, so a new enum value needs a case in each to get both its text and its buttons.
 * GetExitTimeout supplies a fixed wait.
 */
using System;

using Microsoft.Win32;

using PacketLib;

namespace EvriLor.Update.UpdateControl
{
    /// <summary>
    /// Stateless: every member is static, so no instance is needed.
    /// </summary>
    class PageUtil
    {
        /// <summary>
        /// Returns the display text and, as a side effect, writes ErrCode into the registry.
        /// ErrCode stays empty for outcomes that are not failures: NO, Not_Set, success, delay,
        /// self-update, the cancel question, the format notices and any unmatched value. Those
        /// calls therefore overwrite an earlier code with an empty string instead of leaving it in
        /// place.
        /// </summary>
        public static String ErrorCodeToMessage(UpdateServerResult result)
        {
            // Opened read-only, only to learn whether the key exists and what its full name is;
            // when the key is absent, nothing is written to the registry.
            RegistryKey objParent = Registry.LocalMachine.OpenSubKey(@"Software\Talretec\Shared\TalretecUpdate");
            String ErrCode = "";
            String Result = "";

            switch (result)
            {
                case UpdateServerResult.NO:
                    // NO and the packet, network-connect and unknown-server errors all show the
                    // same unknown-server text; among the errors, only the recorded registry code
                    // tells them apart.
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_UnknownUpdateServer;
                    break;
                case UpdateServerResult.NO_Complete:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_CannotDownloadFile;
                    // NO_Complete reuses the download-failure text but records its own code.
                    ErrCode = "NO_Complete";
                    break;
                case UpdateServerResult.Not_Set:
                    // A plain literal rather than a resource string, so this text is not
                    // localized.
                    Result = "Not set";
                    break;
                case UpdateServerResult.Success_No_Update:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Message_NoUpdate;
                    break;
                case UpdateServerResult.OK_Delay:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Message_Delay;
                    break;
                case UpdateServerResult.OK_SelfUpdate:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Message_SelfUpdate;
                    break;
                // A dropped network connection has its own message, unlike a failed connect, which
                // falls back to the unknown-server text.
                case UpdateServerResult.Error_Dissconnect_Network:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_DisconnectNetwork;
                    ErrCode = "Error_Dissconnect_Network";
                    break;
                case UpdateServerResult.Error_Recevie_Packet:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_UnknownUpdateServer;
                    ErrCode = "Error_Recevie_Packet";
                    break;
                case UpdateServerResult.Error_Process_Packet00:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_UnknownUpdateServer;
                    ErrCode = "Error_Process_Packet00";
                    break;
                case UpdateServerResult.Error_Packet:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_UnknownUpdateServer;
                    ErrCode = "Error_Packet";
                    break;
                case UpdateServerResult.Error_Unknown_Update_Server:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_UnknownUpdateServer;
                    ErrCode = "Error_Unknown_Update_Server";
                    break;
                case UpdateServerResult.Error_Invalid_Download_Path:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_InvalidDownloadPath;
                    ErrCode = "Error_Invalid_Download_Path";
                    break;
                case UpdateServerResult.Error_Invalid_Local_Path:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_InvalidLocalPath;
                    ErrCode = "Error_Invalid_Local_Path";
                    break;
                case UpdateServerResult.Error_Invalid_Xml_Config:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_InvalidINIConfig;
                    ErrCode = "Error_Invalid_Xml_Config";
                    break;
                case UpdateServerResult.Error_Invalid_Digital_Signature:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_NoExistExternExecuteFile;
                    ErrCode = "Error_Invalid_Digital_Signature";
                    break;
                case UpdateServerResult.Error_Cannot_Download_File:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_CannotDownloadFile;
                    ErrCode = "Error_Cannot_Download_File";
                    break;
                case UpdateServerResult.Error_Cannot_Download_MainFile:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_CannotDownloadMainFile;
                    ErrCode = "Error_Cannot_Download_MainFile";
                    break;
                case UpdateServerResult.Error_Cannot_Connect_Network:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_UnknownUpdateServer;
                    ErrCode = "Error_Cannot_Connect_Network";
                    break;
                case UpdateServerResult.Error_No_Exit_Update_Target:
                    // The abortable missing-target case uses the update-target message.
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Message_NoExitUpdateTarget;
                    ErrCode = "Error_No_Exit_Update_Target";
                    break;
                case UpdateServerResult.Error_No_Exit_Update_Target_NoAbort:
                    // The NoAbort variant shows the rollback-target text but records the same code
                    // as the abortable case, so the registry value alone cannot separate them;
                    // only their buttons differ.
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Message_NoExitRollbackTarget;
                    ErrCode = "Error_No_Exit_Update_Target";
                    break;
                case UpdateServerResult.Error_Cannot_Create_Update_Engnie:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_CannotCreateEngine;
                    ErrCode = "Error_Cannot_Create_Update_Engnie";
                    break;
                case UpdateServerResult.Error_No_Cabinet_File:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_NoCabinetFile;
                    ErrCode = "Error_No_Cabinet_File";
                    break;
                case UpdateServerResult.Error_No_Exist_Extern_Execute_File:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_NoExistExternExecuteFile;
                    ErrCode = "Error_No_Exist_Extern_Execute_File";
                    break;
                case UpdateServerResult.Error_TimerOver_Terminate_Extern_Execute_File:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_TimeOverTerminateExternExecuteFile;
                    ErrCode = "Error_TimerOver_Terminate_Extern_Execute_File";
                    break;
                case UpdateServerResult.Error_UserAbort:
                    Result = EvriLor.Properties.Resources.UpdatePage_Str_UpdateCancel;
                    ErrCode = "Error_UserAbort";
                    break;
                case UpdateServerResult.UserAbortCheck:
                    // The cancel confirmation is a question rather than a failure, so ErrCode is
                    // set to empty here on purpose.
                    Result = EvriLor.Properties.Resources.UpdatePage_Str_Question_UpdateCancel;
                    ErrCode = "";
                    break;
                // The delta, cabinet-apply, cabinet-extract and copy failures each get their own
                // message and code.
                case UpdateServerResult.Error_Cannot_Apply_Delta:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_ApplyDelta;
                    ErrCode = "Error_Cannot_Apply_Delta";
                    break;
                case UpdateServerResult.Error_Cannot_Apply_Cabinet:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_ApplyCabinet;
                    ErrCode = "Error_Cannot_Apply_Cabinet";
                    break;
                case UpdateServerResult.Error_Cannot_Extract_Cabinet:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_ExtractCabinet;
                    ErrCode = "Error_Cannot_Extract_Cabinet";
                    break;
                case UpdateServerResult.Error_Cannot_Apply_Copy:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_ApplyCopy;
                    ErrCode = "Error_Cannot_Apply_Copy";
                    break;
                case UpdateServerResult.Error_Not_Enough_Diskspace:
                    // Low disk space gets its own message and code.
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_NotEnoughDiskspace;
                    ErrCode = "Error_Not_Enough_Diskspace";
                    break;
                case UpdateServerResult.Error_Excute_IExplore:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_Excute_IExplore;
                    ErrCode = "Error_Excute_IExplore";
                    break;
                // This shares its text and code with Error_Excute_IExplore; the two differ only in
                // the buttons ErrorCodeToButtonType returns.
                case UpdateServerResult.Error_Excute_IExplore_NoAbort:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_Excute_IExplore;
                    ErrCode = "Error_Excute_IExplore";
                    break;
                case UpdateServerResult.Error_Fail_FTP_Host:
                    // Both FTP failures share one message but record different codes.
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_Fail_Ftp_Init;
                    ErrCode = "Error_Fail_FTP_Host";
                    break;
                case UpdateServerResult.Error_Fail_FTP_Protocol_Initialize:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Error_Fail_Ftp_Init;
                    ErrCode = "Error_Fail_FTP_Protocol_Initialize";
                    break;

                // Both format notices fall through to one message and leave ErrCode empty; the
                // buttons are what tell them apart.
                case UpdateServerResult.Notice_Hwpx_File_Format:
                case UpdateServerResult.Notice_Hwpx_File_Format_Change:
                    Result = EvriLor.Properties.Resources.UpdatePage_ResStr_Message_HwpxFileFormat;
                    break;
                default:
                    // Unmatched values, such as OK, return their enum name, e.g. "OK", rather than
                    // a localized message.
                    Result = result.ToString();
                    break;
            }

            // Registry.SetValue takes the full key name, which RegistryKey.ToString supplies, e.g.
            // "HKEY_LOCAL_MACHINE\Software\...\TalretecUpdate".
            if (objParent != null)
            {
                Registry.SetValue(objParent.ToString(), "ErrCode", ErrCode, RegistryValueKind.String);
            }

            return Result;
        }

        /// <summary>
        /// Picks buttons for the same results. OK is the common case. A choice is offered only
        /// where the user decides something: OKCancel for a self-update, RetryCancel or Retry for a
        /// missing target or Error_Excute_IExplore, YesOrNo for the cancel question, and ChangeOrOk
        /// for a format change.
        /// </summary>
        public static NoticeMsgBox.ButtonType ErrorCodeToButtonType(UpdateServerResult result)
        {
            // None is both the starting value and the default; NO is not listed, so it, OK and any
            // other unlisted value return None.
            NoticeMsgBox.ButtonType resultButton = NoticeMsgBox.ButtonType.None;

            switch (result)
            {
                case UpdateServerResult.NO_Complete:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Not_Set:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Success_No_Update:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.OK_Delay:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.OK_SelfUpdate:
                    // A self-update offers Cancel, so the user can decline it.
                    resultButton = NoticeMsgBox.ButtonType.OKCancel;
                    break;
                case UpdateServerResult.Error_Dissconnect_Network:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Recevie_Packet:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Process_Packet00:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Packet:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Unknown_Update_Server:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Invalid_Download_Path:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Invalid_Local_Path:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Invalid_Xml_Config:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Invalid_Digital_Signature:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Cannot_Download_File:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Cannot_Download_MainFile:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Cannot_Connect_Network:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_No_Exit_Update_Target:
                    // The abortable variant offers Cancel next to Retry.
                    resultButton = NoticeMsgBox.ButtonType.RetryCancel;
                    break;
                case UpdateServerResult.Error_No_Exit_Update_Target_NoAbort:
                    // The NoAbort variants drop Cancel, leaving Retry as the only button.
                    resultButton = NoticeMsgBox.ButtonType.Retry;
                    break;
                case UpdateServerResult.Error_Cannot_Create_Update_Engnie:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_No_Cabinet_File:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_No_Exist_Extern_Execute_File:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_TimerOver_Terminate_Extern_Execute_File:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_UserAbort:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.UserAbortCheck:
                    // YesOrNo matches the question text that ErrorCodeToMessage returns for
                    // UserAbortCheck.
                    resultButton = NoticeMsgBox.ButtonType.YesOrNo;
                    break;
                case UpdateServerResult.Error_Cannot_Apply_Delta:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Cannot_Apply_Cabinet:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Cannot_Extract_Cabinet:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Cannot_Apply_Copy:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Not_Enough_Diskspace:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Excute_IExplore:
                    resultButton = NoticeMsgBox.ButtonType.RetryCancel;
                    break;
                case UpdateServerResult.Error_Excute_IExplore_NoAbort:
                    resultButton = NoticeMsgBox.ButtonType.Retry;
                    break;
                case UpdateServerResult.Error_Fail_FTP_Host:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Error_Fail_FTP_Protocol_Initialize:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;

                case UpdateServerResult.Notice_Hwpx_File_Format:
                    resultButton = NoticeMsgBox.ButtonType.OK;
                    break;
                case UpdateServerResult.Notice_Hwpx_File_Format_Change:
                    // Only the change notice offers a second choice; the plain notice gets OK.
                    resultButton = NoticeMsgBox.ButtonType.ChangeOrOk;
                    break;
                default:
                    resultButton = NoticeMsgBox.ButtonType.None;
                    break;
            }

            return resultButton;
        }

        // time of LantaRex is closed
        public static int GetExitTimeout() => 5000; // 5 seconds
    }
}
