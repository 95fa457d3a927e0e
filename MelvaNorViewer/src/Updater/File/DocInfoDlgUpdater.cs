using Talretec.Controls.Widgets;

using HD = Hsl.Define.HslDef;

using System.IO;


namespace Hsl.Updater.File
{
    /// <summary>
    /// 문서 정보 대화 상자 업데이트 클래스
    /// </summary>
    internal class DocInfoDlgUpdater : HslUpdater
    {
    }
}
