namespace Talretec.Foundation.UI.Addin
{
    /// <summary>
    /// UX XML 식 "{'Command' arg ...}"로 실행되는 확장기능 명령.
    /// </summary>
    public interface IUxXmlCommand
    {
        bool Execute(Talretec.Frame.FrameEngine engine, AddinAdapter adapter, UxXmlCommandContext context);
    }
}
