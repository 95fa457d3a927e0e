namespace HwordDefine
{
    /// <summary>
    /// Members take default values from 0 upward in declared order, so TRANSLATE_STATE_NONE is 0;
    /// inserting or reordering members changes stored or compared numbers.
    /// </summary>
    public enum TranslateProgressState
    {
        /** do nothing case */
        TRANSLATE_STATE_NONE,
        /** lang info error */
        TRANSLATE_STATE_LANG_ERROR,
        /** ready for translate */
        TRANSLATE_STATE_REDAY,
        /** doing */
        TRANSLATE_STATE_DOING,
        /** USER STOP */
        TRANSLATE_STATE_STOP,
        /** complete */
        TRANSLATE_STATE_COMPLETE,
        /** SERVER translate return err, stop */
        TRANSLATE_STATE_TRANSLATE_ERROR,
    }
    /// <summary>
    /// Unassigned values start at 0, so Exp is the default.
    /// </summary>
    public enum TrendlineType
    {
        Exp,
        Linear,
        Log,
        Polynomial,
        Power,
        MovingAvg
    }
    /// <summary>
    /// ZoomNormal is 0 and the default.
    /// </summary>
    public enum ZoomType
    {
        // 缩放页面：100%(正常显示)
        ZoomNormal,
        // 缩放页面：整页
        ZoomFitPage,
        // 缩放页面：页宽
        ZoomFitWidth,
        // 缩放页面：最佳显示比例
        ZoomFitText,
        // 多页
        ZoomMultipage,
    };
}
