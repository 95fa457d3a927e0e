using Talretec.Foundation.Interface;

namespace Talretec.Controls.Views
{
    /// <summary>
    /// 목록에서 보이기/숨기기를 바꿀 수 있는 항목 (작업창, 도구 상자, 도구 모음)
    /// </summary>
    public interface IVisibilityObject
    {
        string Id { get; }
        string Caption { get; }
        AttrType.Visibility VisibilityStatus { get; set; }
    }
}
