namespace Talretec.Frame
{
    /// <summary>
    /// 앱의 커멘드 정보 (액션 아이디 등)를 채우고 액션 아이디로 커멘드를 찾는다.
    /// </summary>
    public interface IAppCommandManager
    {
        void InitCommands();

        void InitDelayCommands();

        Controls.Command GetCommand(int actionId);
    }
}
