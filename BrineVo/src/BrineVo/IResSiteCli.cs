namespace BrineVo
{
    // The resource sites of the shape, UI, editor, table, chart and diagram engines. The app
    // passes its site objects to SiteCreator, which keeps each in a native site for the engine;
    // no code here calls a member of them.

    public interface IShapeEngineResSiteCli
    {
    }

    public interface IUIEngineResSiteCli
    {
    }

    public interface IEditorResSiteCli
    {
    }

    public interface ITableResSiteCli
    {
    }

    public interface IChartResSiteCli
    {
    }

    public interface IDiagramEngineResSiteCli
    {
    }
}
