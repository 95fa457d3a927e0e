/*
 * Fetches formatting parameter sets from the UI helper of HslApp.Instance.Current on first request
 * and hands back the same object until a reset method releases it. Each getter checks its own
 * field or dictionary, then walks frame to helper, and returns null without storing anything when
 * either is missing. Nothing here reacts to a change of current frame, so a stored set keeps being
 * returned until ResetPropertyCache or ResetBackgroundPropertyCache runs. Dispose runs both resets
 * once.
 */
using System.Collections.Generic;
using HslAppModule;
using BriraTor;

namespace Hsl
{
    /// <summary>
    /// Caches shape-formatting parameter sets fetched from the current frame's UI helper. Cached
    /// sets are disposed by this class on reset, so callers must not keep them past
    /// ResetPropertyCache.
    /// </summary>
    public sealed class HslPropertyCache 
    {
        /// <summary>
        /// Brush sets for fills and for pens live in separate fields. Each is null until its first
        /// successful fetch and becomes null again after ResetPropertyCache.
        /// </summary>
        private TalretecParameterSet m_CachedBrushSet;
        private TalretecParameterSet m_CachedPenBrushSet;
        /// <summary>
        /// Keyed per ParameterType; each type is fetched once until the cache is reset.
        /// </summary>
        private Dictionary<ParameterType, TalretecParameterSet> m_CachedBevelSet = new Dictionary<ParameterType, TalretecParameterSet>();
        /// <summary>
        /// Same per-type rule as the bevel dictionary: once an entry exists for a type, even a null
        /// one, that type is not fetched again until reset.
        /// </summary>
        private Dictionary<ParameterType, TalretecParameterSet> m_CachedSp3DSet = new Dictionary<ParameterType, TalretecParameterSet>();
        private Dictionary<ParameterType, TalretecParameterSet> m_CachedScene3DSet = new Dictionary<ParameterType, TalretecParameterSet>();
        private Dictionary<ParameterType, TalretecParameterSet> m_CachedEffectSet = new Dictionary<ParameterType, TalretecParameterSet>();
        /// <summary>
        /// The background image effects set has its own lifetime. Only ResetBackgroundPropertyCache
        /// and Dispose release it, so a caller can drop the shape sets while keeping this one.
        /// </summary>
        private TalretecParameterSet m_CachedImageEffectsSet;
        private TalretecParameterSet m_CachedBackgroundImageEffectsSet;
        private TalretecParameterSet m_CachedTransformSet;
        /// <summary>
        /// Set only by Dispose(bool). The getters never check it, so calling a getter after Dispose
        /// fetches and stores sets again.
        /// </summary>
        private bool disposed = false;

        public HslPropertyCache()
        {
        }

        /// <summary>
        /// Passes true, so the disposing branch runs and releases both the shape sets and the
        /// background set.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// The disposed flag makes repeated Dispose calls do nothing.
        /// </summary>
        void Dispose(bool disposing)
        {
            if (disposed)
                return;

            // Only Dispose() reaches this method, and it always passes true. With false, only the
            // flag would be set and no cached set would be released.
            if (disposing)
            {
                ResetPropertyCache();
                ResetBackgroundPropertyCache();
            }

            disposed = true;
        }

        /// <summary>
        /// Pen and non-pen brush sets are cached separately. A null result from the helper is not
        /// cached, so the next call asks again.
        /// </summary>
        public TalretecParameterSet GetBrushSet(bool isPen)
        {
            // For example, GetBrushSet(false) with m_CachedBrushSet filled returns it here.
            // GetBrushSet(true) skips this check and is answered only from the pen field below.
            if (m_CachedBrushSet != null && !isPen)
                return m_CachedBrushSet;

            // Non-short-circuit &; both operands are plain bools here, so the result matches &&.
            if (m_CachedPenBrushSet != null & isPen)
                return m_CachedPenBrushSet;

            // Without a current HslFrame or UI helper, returns null and leaves the cache
            // unchanged.
            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return null;
            
            TalretecParameterSet set = helper.GetBrushSet(isPen);

            if (isPen)
                m_CachedPenBrushSet = set;
            else
                m_CachedBrushSet = set;
            
            return set;
        }

        public TalretecParameterSet GetBevelSet(ParameterType type)
        {
            TalretecParameterSet set;
            // TryGetValue also succeeds for a stored null entry, so the cached null is returned
            // here without reaching the helper.
            if (m_CachedBevelSet.TryGetValue(type, out set))
                return set;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return null;

            // Add cannot meet an existing key here, because TryGetValue has just missed for this
            // type.
            set = helper.GetBevelSet(type);
            // A null set is stored too, so later calls return the cached null without asking the
            // helper again until reset.
            m_CachedBevelSet.Add(type, set);
            return set;
        }

        public TalretecParameterSet GetSp3DSet(ParameterType type)
        {
            TalretecParameterSet set;
            if (m_CachedSp3DSet.TryGetValue(type, out set))
                return set;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return null;

            // Like GetBevelSet, a null from the helper is stored, which blocks further fetches for
            // this type until reset.
            set = helper.GetSp3DSet(type);
            m_CachedSp3DSet.Add(type, set);
            return set;
        }

        public TalretecParameterSet GetScene3DSet(ParameterType type)
        {
            TalretecParameterSet set;
            if (m_CachedScene3DSet.TryGetValue(type, out set))
                return set;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return null;

            // Same lookup, fetch and store sequence as GetBevelSet, including storing a null
            // result.
            set = helper.GetScene3DSet(type);
            m_CachedScene3DSet.Add(type, set);
            return set;
        }

        public TalretecParameterSet GetEffectSet(ParameterType type)
        {
            TalretecParameterSet set;
            if (m_CachedEffectSet.TryGetValue(type, out set))
                return set;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return null;

            // Same lookup, fetch and store sequence as GetBevelSet, including storing a null
            // result.
            set = helper.GetEffectSet(type);
            m_CachedEffectSet.Add(type, set);
            return set;
        }

        /// <summary>
        /// A null result is not cached here, unlike the dictionary-based getters.
        /// </summary>
        public TalretecParameterSet GetImageEffectSet()
        {
            if (m_CachedImageEffectsSet != null)
                return m_CachedImageEffectsSet;


            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return null;

            TalretecParameterSet set = helper.GetImageEffectSet();
            m_CachedImageEffectsSet = set;
            return set;
        }

        public TalretecParameterSet GetBackgroundImageEffectSet()
        {
            // Same null-means-miss rule as GetImageEffectSet: if the helper returns null, the
            // field stays null and the next call asks again.
            if (m_CachedBackgroundImageEffectsSet != null)
                return m_CachedBackgroundImageEffectsSet;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return null;

            TalretecParameterSet set = helper.GetBackgroundImageEffectSet();
            m_CachedBackgroundImageEffectsSet = set;
            return set;
        }

        public TalretecParameterSet GetTransformationSet()
        {
            // Same pattern: a null from the helper leaves the field null, so only a non-null set
            // is reused.
            if (m_CachedTransformSet != null)
                return m_CachedTransformSet;

            HslFrame frame = HslApp.Instance.Current;
            if (frame == null)
                return null;

            HslUIHelper helper = frame.GetUIHelper();
            if (helper == null)
                return null;

            TalretecParameterSet set = helper.GetTransformationSet();
            m_CachedTransformSet = set;
            return set;
        }

        /// <summary>
        /// Disposes and drops every cached set except the background image effects, which only
        /// ResetBackgroundPropertyCache clears.
        /// </summary>
        public void ResetPropertyCache()
        {
            // Each set is disposed before its field is nulled, so the next getter call fetches a
            // new set from the helper instead of returning the disposed one.
            if (m_CachedBrushSet != null)
            {
                m_CachedBrushSet.Dispose();
                m_CachedBrushSet = null;
            }

            if (m_CachedPenBrushSet != null)
            {
                m_CachedPenBrushSet.Dispose();
                m_CachedPenBrushSet = null;
            }

            // The dictionaries are created at declaration and never reassigned in this class, so
            // these null checks always pass. The null test on each value skips the null entries
            // that the dictionary getters can store.
            if (m_CachedBevelSet != null)
            {
                foreach (var keyVal in m_CachedBevelSet)
                    if (keyVal.Value != null)
                        keyVal.Value.Dispose();
                // Clear runs after the loop because changing a dictionary while enumerating it
                // throws.
                m_CachedBevelSet.Clear();
            }

            if (m_CachedSp3DSet != null)
            {
                foreach (var keyVal in m_CachedSp3DSet)
                    if (keyVal.Value != null)
                        keyVal.Value.Dispose();
                m_CachedSp3DSet.Clear();
            }

            if (m_CachedScene3DSet != null)
            {
                foreach (var keyVal in m_CachedScene3DSet)
                    if (keyVal.Value != null)
                        keyVal.Value.Dispose();
                m_CachedScene3DSet.Clear();
            }

            if (m_CachedEffectSet != null)
            {
                foreach (var keyVal in m_CachedEffectSet)
                    if (keyVal.Value != null)
                        keyVal.Value.Dispose();
                m_CachedEffectSet.Clear();
            }

            // The image effects set is released here, while its background counterpart is left for
            // ResetBackgroundPropertyCache.
            if (m_CachedImageEffectsSet != null)
            {
                m_CachedImageEffectsSet.Dispose();
                m_CachedImageEffectsSet = null;
            }

            if (m_CachedTransformSet != null)
            {
                m_CachedTransformSet.Dispose();
                m_CachedTransformSet = null;
            }
        }

        public void ResetBackgroundPropertyCache()
        {
            // The field is nulled after Dispose, so a second call does nothing and the next
            // GetBackgroundImageEffectSet fetches a new set.
            if (m_CachedBackgroundImageEffectsSet != null)
            {
                m_CachedBackgroundImageEffectsSet.Dispose();
                m_CachedBackgroundImageEffectsSet= null;
            }
        }
    }
}
