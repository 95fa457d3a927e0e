namespace EvriLor.Properties
{
    /// <summary>
    /// The updater's strings, looked up in Resources.resx for Culture.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("EvriLor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string Check_Button => ResourceManager.GetString("Check_Button", Culture);
        internal static string EULA_Drameza_Office_Viewer_ko_KR => ResourceManager.GetString("EULA_Drameza_Office_Viewer_ko_KR", Culture);
        internal static string UpdaePage_DownloadProgress_Title => ResourceManager.GetString("UpdaePage_DownloadProgress_Title", Culture);
        internal static string UpdaePage_UpdateProgress_Title => ResourceManager.GetString("UpdaePage_UpdateProgress_Title", Culture);
        internal static string UpdatePage_AppTitle => ResourceManager.GetString("UpdatePage_AppTitle", Culture);
        internal static string UpdatePage_ErrorOccuredPage_Text1 => ResourceManager.GetString("UpdatePage_ErrorOccuredPage_Text1", Culture);
        internal static string UpdatePage_ErrorOccuredPage_Text2 => ResourceManager.GetString("UpdatePage_ErrorOccuredPage_Text2", Culture);
        internal static string UpdatePage_ErrorOccuredPage_Text3 => ResourceManager.GetString("UpdatePage_ErrorOccuredPage_Text3", Culture);
        internal static string UpdatePage_ResStr_ButtonText_Cancel => ResourceManager.GetString("UpdatePage_ResStr_ButtonText_Cancel", Culture);
        internal static string UpdatePage_ResStr_ButtonText_Change => ResourceManager.GetString("UpdatePage_ResStr_ButtonText_Change", Culture);
        internal static string UpdatePage_ResStr_ButtonText_Close => ResourceManager.GetString("UpdatePage_ResStr_ButtonText_Close", Culture);
        internal static string UpdatePage_ResStr_ButtonText_No => ResourceManager.GetString("UpdatePage_ResStr_ButtonText_No", Culture);
        internal static string UpdatePage_ResStr_ButtonText_Retry => ResourceManager.GetString("UpdatePage_ResStr_ButtonText_Retry", Culture);
        internal static string UpdatePage_ResStr_ButtonText_Yes => ResourceManager.GetString("UpdatePage_ResStr_ButtonText_Yes", Culture);
        internal static string UpdatePage_ResStr_Error_ApplyCabinet => ResourceManager.GetString("UpdatePage_ResStr_Error_ApplyCabinet", Culture);
        internal static string UpdatePage_ResStr_Error_ApplyCopy => ResourceManager.GetString("UpdatePage_ResStr_Error_ApplyCopy", Culture);
        internal static string UpdatePage_ResStr_Error_ApplyDelta => ResourceManager.GetString("UpdatePage_ResStr_Error_ApplyDelta", Culture);
        internal static string UpdatePage_ResStr_Error_CannotCreateEngine => ResourceManager.GetString("UpdatePage_ResStr_Error_CannotCreateEngine", Culture);
        internal static string UpdatePage_ResStr_Error_CannotDownloadFile => ResourceManager.GetString("UpdatePage_ResStr_Error_CannotDownloadFile", Culture);
        internal static string UpdatePage_ResStr_Error_CannotDownloadMainFile => ResourceManager.GetString("UpdatePage_ResStr_Error_CannotDownloadMainFile", Culture);
        internal static string UpdatePage_ResStr_Error_DisconnectNetwork => ResourceManager.GetString("UpdatePage_ResStr_Error_DisconnectNetwork", Culture);
        internal static string UpdatePage_ResStr_Error_Excute_IExplore => ResourceManager.GetString("UpdatePage_ResStr_Error_Excute_IExplore", Culture);
        internal static string UpdatePage_ResStr_Error_ExtractCabinet => ResourceManager.GetString("UpdatePage_ResStr_Error_ExtractCabinet", Culture);
        internal static string UpdatePage_ResStr_Error_Fail_Ftp_Init => ResourceManager.GetString("UpdatePage_ResStr_Error_Fail_Ftp_Init", Culture);
        internal static string UpdatePage_ResStr_Error_InvalidDownloadPath => ResourceManager.GetString("UpdatePage_ResStr_Error_InvalidDownloadPath", Culture);
        internal static string UpdatePage_ResStr_Error_InvalidINIConfig => ResourceManager.GetString("UpdatePage_ResStr_Error_InvalidINIConfig", Culture);
        internal static string UpdatePage_ResStr_Error_InvalidLocalPath => ResourceManager.GetString("UpdatePage_ResStr_Error_InvalidLocalPath", Culture);
        internal static string UpdatePage_ResStr_Error_NoCabinetFile => ResourceManager.GetString("UpdatePage_ResStr_Error_NoCabinetFile", Culture);
        internal static string UpdatePage_ResStr_Error_NoExistExternExecuteFile => ResourceManager.GetString("UpdatePage_ResStr_Error_NoExistExternExecuteFile", Culture);
        internal static string UpdatePage_ResStr_Error_NotEnoughDiskspace => ResourceManager.GetString("UpdatePage_ResStr_Error_NotEnoughDiskspace", Culture);
        internal static string UpdatePage_ResStr_Error_TimeOverTerminateExternExecuteFile => ResourceManager.GetString("UpdatePage_ResStr_Error_TimeOverTerminateExternExecuteFile", Culture);
        internal static string UpdatePage_ResStr_Error_UnknownUpdateServer => ResourceManager.GetString("UpdatePage_ResStr_Error_UnknownUpdateServer", Culture);
        internal static string UpdatePage_ResStr_Message_Delay => ResourceManager.GetString("UpdatePage_ResStr_Message_Delay", Culture);
        internal static string UpdatePage_ResStr_Message_HwpxFileFormat => ResourceManager.GetString("UpdatePage_ResStr_Message_HwpxFileFormat", Culture);
        internal static string UpdatePage_ResStr_Message_NoExitRollbackTarget => ResourceManager.GetString("UpdatePage_ResStr_Message_NoExitRollbackTarget", Culture);
        internal static string UpdatePage_ResStr_Message_NoExitUpdateTarget => ResourceManager.GetString("UpdatePage_ResStr_Message_NoExitUpdateTarget", Culture);
        internal static string UpdatePage_ResStr_Message_NoUpdate => ResourceManager.GetString("UpdatePage_ResStr_Message_NoUpdate", Culture);
        internal static string UpdatePage_ResStr_Message_NotEnoughDiskspace => ResourceManager.GetString("UpdatePage_ResStr_Message_NotEnoughDiskspace", Culture);
        internal static string UpdatePage_ResStr_Message_SelfUpdate => ResourceManager.GetString("UpdatePage_ResStr_Message_SelfUpdate", Culture);
        internal static string UpdatePage_ResStr_UpdateReady => ResourceManager.GetString("UpdatePage_ResStr_UpdateReady", Culture);
        internal static string UpdatePage_Str_PageMessage_Check => ResourceManager.GetString("UpdatePage_Str_PageMessage_Check", Culture);
        internal static string UpdatePage_Str_PageMessage_NoUpdate => ResourceManager.GetString("UpdatePage_Str_PageMessage_NoUpdate", Culture);
        internal static string UpdatePage_Str_PageMessage_SuccessUpdate => ResourceManager.GetString("UpdatePage_Str_PageMessage_SuccessUpdate", Culture);
        internal static string UpdatePage_Str_PageMessage_UpdateExist => ResourceManager.GetString("UpdatePage_Str_PageMessage_UpdateExist", Culture);
        internal static string UpdatePage_Str_Question_ContinueUpdate => ResourceManager.GetString("UpdatePage_Str_Question_ContinueUpdate", Culture);
        internal static string UpdatePage_Str_Question_UpdateCancel => ResourceManager.GetString("UpdatePage_Str_Question_UpdateCancel", Culture);
        internal static string UpdatePage_Str_UpdateCancel => ResourceManager.GetString("UpdatePage_Str_UpdateCancel", Culture);
        internal static string UpdatePage_UpdateButton_Cancel => ResourceManager.GetString("UpdatePage_UpdateButton_Cancel", Culture);
        internal static string UpdatePage_UpdateButton_Check => ResourceManager.GetString("UpdatePage_UpdateButton_Check", Culture);
        internal static string UpdatePage_UpdateButton_Start => ResourceManager.GetString("UpdatePage_UpdateButton_Start", Culture);
        internal static string UpdatePage_Update_State_Rollback => ResourceManager.GetString("UpdatePage_Update_State_Rollback", Culture);
        internal static string Update_Button => ResourceManager.GetString("Update_Button", Culture);
    }
}
