namespace Talretec.Controls.Native
{
    /// <summary>
    /// 접근성 정보(단축키)를 받는 native 구현
    /// </summary>
    public interface IAutomationPeerImpl
    {
        string Mnemonic { get; set; }
    }
}
