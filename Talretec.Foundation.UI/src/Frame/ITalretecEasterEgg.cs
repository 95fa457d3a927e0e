namespace Talretec.Frame
{
    /// <summary>
    /// 이벤트 테마 (한 번 적용되는 UX XML/스킨 테마).
    /// </summary>
    public interface ITalretecEasterEgg
    {
        /// <summary>
        /// 테마가 적용된 적이 있는지 여부.
        /// </summary>
        bool IsStarted { get; set; }

        /// <summary>
        /// 현재 UX XML이 이 테마인지 여부.
        /// </summary>
        bool IsActivated { get; }

        string GetThemeName();

        string GetSkinName();

        /// <summary>
        /// 조건이 맞으면 테마를 적용한다.
        /// </summary>
        void Run();
    }
}
