/*
 * A page whose Initialize only fetches the shared Utils instance and whose DoJobs changes nothing
 * and always returns true.
 */
namespace HConfig
{
    class Page_Association : Page_Classes
    {
        Utils utils;

        public Page_Association(string tag)
        {
            class_Tag = tag;
        }

        public override bool Initialize()
        {
            bool result = true;

            utils = Utils.Instance();

            return result;
        }

        public override bool DoJobs(bool is_Seleced_Default)
        {
            bool result = true;

            return result;
        }
    }
}
