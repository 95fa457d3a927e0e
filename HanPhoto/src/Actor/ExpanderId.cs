namespace HanPhoto.Actor
{
    /// <summary>
    /// The simple-adjust expanders of the adjustment workspace, by id; the values are the preset
    /// codes the engine takes, in the order of HanPhotoSimpleAdjust's thumbnail data sources.
    /// </summary>
    enum ExpanderId
    {
        IDC_BrightExpander = 0,
        IDC_DarkExpander = 1,
        IDC_SharpenExpander = 2,
        IDC_RichColorExpander = 3,
        IDC_FlashYellowExpander = 4,
        IDC_FlashRedExpander = 5,
    }
}
