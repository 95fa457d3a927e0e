/*
 * Contract for settings pages: a tag, Initialize, then DoJobs.
 */
namespace HConfig
{
	internal abstract class Page_Classes
	{
		internal string class_Tag { get; set; }

		public abstract bool Initialize();

		public abstract bool DoJobs(bool is_Seleced_Default);
	}
}
