namespace Talretec.Controls.Views
{
    /// <summary>
    /// 작업창 패널에 끌어 놓을 때 표시되는 도킹 위치
    /// </summary>
    public enum DockingPosition
    {
        None,
        Top,
        Bottom
    }
}
