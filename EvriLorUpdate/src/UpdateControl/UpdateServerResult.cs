/*
 * Outcome codes passed between the update steps, and the phases a run goes through. Delta.Patch,
 * for one, returns TRUE when it patched every listed file, FALSE when one or more failed, and
 * Error_UserAbort when a BeginPatchFile handler set abort.
 */
namespace EvriLor.Update.UpdateControl
{
    /// <summary>
    /// Result of every update step, from the server answers to the local apply phases.
    /// </summary>
    public enum UpdateServerResult
    {
        /// <summary>
        /// As the first member it is the enum's default value, so a field that is never assigned
        /// reads as Not_Set.
        /// </summary>
        Not_Set,
        OK,
        OK_Delay,
        OK_Download,
        OK_SelfUpdate,
        OK_OnlySelfUpdate,
        OK_Terminate,
        Success_No_Update,
        NO,
        NO_Complete,
        TRUE,
        FALSE,
        UserAbortCheck,
        Notice_Hwpx_File_Format,
        Notice_Hwpx_File_Format_Change,
        /// <summary>
        /// Delta.Patch returns this at once, so files it patched earlier in the list stay patched.
        /// </summary>
        Error_UserAbort,
        Error_Bad_Serial,
        Error_Bad_Serial_OR_Key,
        Error_User_Full,
        Error_Packet,
        Error_Process_Packet00,
        Error_Send_Packet,
        Error_Recevie_Packet,
        Error_Unknown_Update_Server,
        Error_Dissconnect_Network,
        Error_Cannot_Connect_Network,
        Error_Fail_Protocol_Initialize,
        Error_Fail_FTP_Host,
        Error_Fail_FTP_Protocol_Initialize,
        Error_Invalid_Digital_Signature,
        Error_Invalid_Download_Path,
        Error_Invalid_Local_Path,
        Error_Invalid_Xml_Config,
        Error_Cannot_Download_File,
        Error_Cannot_Download_MainFile,
        Error_No_Exists_File,
        Error_No_Cabinet_File,
        Error_Cannot_Extract_Cabinet,
        Error_Cannot_Apply_Cabinet,
        Error_Cannot_Apply_Copy,
        /// <summary>
        /// Delta.PatchFile logs a failed file under this code, while Patch itself returns only
        /// FALSE for that file.
        /// </summary>
        Error_Cannot_Apply_Delta,
        Error_Cannot_Apply_Delta_After_Delete,
        Error_Cannot_Create_Update_Engnie,
        Error_Not_Enough_Diskspace,
        Error_No_Exit_Update_Target,
        Error_No_Exit_Update_Target_NoAbort,
        Error_Excute_IExplore,
        Error_Excute_IExplore_NoAbort,
        Error_No_Exist_Extern_Execute_File,
        Error_TimerOver_Terminate_Extern_Execute_File,
    }

    /// <summary>
    /// The phases of one update run, in the order they are done.
    /// </summary>
    public enum DoUpdateStep
    {
        Download,
        Apply,
        Execute_Lock,
        Finalize,
        Done,
    }
}
