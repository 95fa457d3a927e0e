namespace Talretec.Frame
{
    /// <summary>
    /// 앱의 DRM 검사: 커멘드 실행/활성 여부와 파일 삽입 가능 여부.
    /// </summary>
    public interface IAppDRMManager
    {
        bool CheckExecute(Controls.Command command, Controls.Views.FrameWindow currentFrame);

        bool CheckEnable(Controls.Command command, int flag, Controls.Views.FrameWindow currentFrame);

        bool CheckInsertEnabled(string filename);
    }
}
