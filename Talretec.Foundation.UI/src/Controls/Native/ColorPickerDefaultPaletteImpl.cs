using System.Windows.Controls.Primitives;

namespace Talretec.Controls.Native
{
    /// <summary>
    /// 색 선택기의 기본 팔레트. 테마 색 팝업을 함께 가진다.
    /// </summary>
    public class ColorPickerDefaultPaletteImpl : UniformGrid
    {
        /// <summary>
        /// 테마 색을 고르는 팝업
        /// </summary>
        public Popup ThemePopup { get; set; }

        /// <summary>
        /// 테마 색 팝업이 열려 있으면 닫는다.
        /// </summary>
        public void CloseThemePopup()
        {
            if (this.ThemePopup != null && this.ThemePopup.IsOpen)
                this.ThemePopup.IsOpen = false;
        }
    }
}
