/*
 * Base for each page class: a tag, Initialize to read state, DoJobs to apply it.
 */
namespace HConfig110 {
    abstract class Page_Classes {
        internal string class_Tag { get; set; }

        #region Abstract
        public abstract bool Initialize();
        public abstract bool DoJobs(bool is_Seleced_Default);
        #endregion
    }
}
