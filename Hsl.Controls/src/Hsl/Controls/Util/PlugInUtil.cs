namespace Hsl.Controls.Util
{
    public sealed class PlugInUtil
    {
        /// <summary>
        /// Returns true only when the current-user add-in key opens and UseMelvaNorPlugIn reads as a
        /// non-zero int. An unopened key or a null value gives false.
        /// </summary>
        public static bool CheckRegistry()
        {
            object _object;
            const string _Location = "SOFTWARE\\TALRETEC\\MelvaNor\\10.0\\PlugIn";

            Talretec.Controls.Registry registry = new Talretec.Controls.Registry(
                _Location, true, Talretec.Controls.Registry.RootKeyType.CurrentUser);
            if (!registry.IsValid())
            {
                return false;
            }
            const string lValueName = "UseMelvaNorPlugIn";
            int lDefault = 0;
            _object = registry.GetValue(lValueName, lDefault);
            if (_object == null)
            {
                registry.Close();
                return false;
            }
            registry.Close();
            // The cast expects an int value. Any other stored type throws here.
            if ((int)_object == 0)
            {
                return false;
            }
            return true;
        }
    }
}
