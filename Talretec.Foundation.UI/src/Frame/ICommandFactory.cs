namespace Talretec.Frame
{
    /// <summary>
    /// 앱이 등록하는 커멘드 생성 팩토리. CommandManager가 커멘드 이름으로 호출한다.
    /// </summary>
    public interface ICommandFactory
    {
        Controls.Command Create(string commandName);
    }
}
