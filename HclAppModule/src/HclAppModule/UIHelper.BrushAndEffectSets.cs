using HclUIWrapper;
using BriraTor;

namespace HclAppModule
{
    public unsafe partial class UIHelper
    {
        /// <summary>
        /// The fill (or, with isPen, the line) brush of the selection, cached until
        /// ResetCachedParameterSet; null when the selection has none.
        /// </summary>
        public TalretecParameterSet GetBrushSet(bool isPen)
        {
            if (isPen)
                return m_CachedPenBrushSet ?? (m_CachedPenBrushSet = FromNative(helper => helper.GetBrushSet(true)));
            return m_CachedBrushSet ?? (m_CachedBrushSet = FromNative(helper => helper.GetBrushSet(false)));
        }

        /// <summary>
        /// The text fill (or, with isPen, text outline) brush of the selection; not cached.
        /// </summary>
        public TalretecParameterSet GetTextBrushSet(bool isPen)
        {
            return FromNative(helper => helper.GetTextBrushSet(isPen));
        }

        /// <summary>
        /// The picture effects of the selection, cached until ResetCachedParameterSet.
        /// </summary>
        public TalretecParameterSet GetImageEffectSet()
        {
            return m_CachedImageEffectSet ?? (m_CachedImageEffectSet = FromNative(helper => helper.GetImageEffectSet()));
        }

        delegate CTalretecParameterSet* NativeSetGetter(CHclUIHelper helper);

        /// <summary>
        /// Asks the native helper of the current frame for a set and wraps it; null when there is
        /// no frame or the engine has no such set.
        /// </summary>
        TalretecParameterSet FromNative(NativeSetGetter get)
        {
            CHclUIHelper helper = Native();
            CTalretecParameterSet* nativeSet = helper != null ? get(helper) : null;
            return nativeSet == null ? null : new TalretecParameterSet(nativeSet);
        }
    }
}
