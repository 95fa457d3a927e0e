namespace Talretec.Foundation.Interface
{
    using System;

    /// <summary>
    /// 앱에 대한 정보와 서비스를 제공한다.
    /// </summary>
    public interface ITalretecFrameEngine
    {
        /// <summary>
        /// 앱의 이름을 반환한다.
        /// </summary>
        string AppName { get; }

        /// <summary>
        /// 앱의 버전 정보를 담고 있는 문자열을 반환한다.
        /// </summary>
        string AppVersion { get; }

        /// <summary>
        /// 언어 코드
        /// </summary>
        string CultureName { get; }

        /// <summary>
        /// 현재 프레임의 아이디를 반환한다.
        /// </summary>
        string CurrentFrameId { get; }

        /// <summary>
        /// 현재 프레임의 타이틀을 반환한다.
        /// </summary>
        string Title { get; }

        /// <summary>
        /// Gives access to the office server session and document.
        /// </summary>
        ITalretecOfficeEngine TalretecOfficeEngine { get; }

        AttrType.Visibility GetWorkspaceItemVisibility(string id);

        void SetWorkspaceItemVisibility(string id, AttrType.Visibility visibility);

        ITalretecDialog GetDialog(string id);

        ITalretecContextMenu GetContextMenu(string id);

        void ShowToast(string message);

        /// <summary>
        /// Each overload adds one parameter; the fullest one also takes custom button captions.
        /// </summary>
        MBType.Result ShowMessageBox(string message);
        MBType.Result ShowMessageBox(string message, string title);
        MBType.Result ShowMessageBox(string message, string title, MBType.ButtonStyle buttonStyle);
        MBType.Result ShowMessageBox(string message, string title, MBType.ButtonStyle buttonStyle, MBType.IconStyle iconStyle);
        MBType.Result ShowMessageBox(string message, string title, MBType.ButtonStyle buttonStyle, MBType.IconStyle iconStyle, string[] buttonCaptions);

        ITalretecDataSource CreateDataSource();
        /// <summary>
        /// All parameters are optional, so CreateData() returns an item with no caption, image or
        /// tag.
        /// </summary>
        ITalretecData CreateData(string caption = null, ITalretecImage image = null, object tag = null);
        ITalretecCheckableData CreateCheckableData(bool isChecked = false, string caption = null, ITalretecImage image = null, object tag = null);

        ITalretecImage CreateImage(System.Windows.Media.Imaging.BitmapSource source);
        ITalretecImage GetImageByPath(string path);
        ITalretecImage GetImageByName(string name);

        ITalretecCommand GetCommand(string commandName);

        bool ExecuteCommand(ITalretecCommand command);

        /// <summary>
        /// The returned bool reports whether the host carried out the action.
        /// </summary>
        bool ExecuteAction(string action, object data);

        System.Collections.Generic.IList<string> GetShortcuts(string commandName);

        /// <summary>
        /// 애드인이 앱으로 데이터를 전달한다.
        /// </summary>
        /// <param name="data">보내는 데이터</param>
        /// <returns>애드인이 앱에서 돌아온 데이터를 반환한다.</returns>
        string SendDataToApp(string data);

        /// <summary>
        /// 애드인이 앱으로 데이터를 전달한다.
        /// </summary>
        /// <param name="data">보내는 데이터</param>
        /// <param name="targetFrameId">받는 프레임의 아이디</param>
        /// <returns>애드인이 앱에서 돌아온 데이터를 반환한다.</returns>
        string SendDataToApp(string data, string targetFrameId);

        object GetSkinDicObject(string key);

        /// <summary>
        /// Runs a service mode in a tool box with the given web view; ServiceModeClosed fires when
        /// the service mode has been closed.
        /// </summary>
        bool RunServiceMode(string serviceToolBoxId, ITalretecFrameWebView view);

        void CloseServiceMode();

        void UpdateToolBox(string toolBoxId);

        ITalretecFrameWebView CreateFrameWebView();

        ITalretecMenuItem CreateMenuItem();

        /// <summary>
        /// Asks the host whether the given url may be used in the web view.
        /// </summary>
        bool CheckEnableWeb(string url);

        /// <summary>
        /// 서비스 모드가 닫혔을 때 전달되는 이벤트.
        /// </summary>
        event EventHandler ServiceModeClosed;
    }
}
