namespace Talretec.Controls
{
    /// <summary>
    /// Option keys. Changing a constant's value changes which setting is read.
    /// </summary>
    public class OptionNames
    {
        public const string EnableUsabilityLog = "EnableUsabilityLog"; // 사용성 로그 기능 사용여부
        public const string EnableUsabilityLogSending = "EnableUsabilityLogSending"; // 사용성 로그 기능중 전송 기능 사용여부
        public const string EnableExceptionLog = "EnableExceptionLog"; // 크래시 로그 기능 사용여부
    }
}
