/*
 * Declares an element that carries mnemonic text, can show or hide that text, and runs its action
 * through DoMnemonic, which returns an IMnemonicContainer.
 */
using Talretec.Controls.Manager;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 단축키(니모닉)를 표시하고 실행하는 요소
    /// </summary>
    public interface IMnemonic
    {
        string Mnemonic { get; set; }
        bool IsSettedAutoMnemonic { get; set; }
        bool IsSupportMnemonic { get; set; }
        bool IsEnableMnemonic { get; }
        bool IsShowMnemonic { get; }
        IMnemonicContainer DoMnemonic();
        void ShowMnemonic();
        void HideMnemonic();
    }
}
