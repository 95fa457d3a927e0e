namespace Talretec.Controls.Views
{
    /// <summary>
    /// ILazyView가 보관한 XML로 하위 뷰를 만든다.
    /// </summary>
    public interface ILazyViewCreater
    {
        void CreateChildViews(ILazyView lazyView, ContainerType type = ContainerType.Submenu);
    }
}
