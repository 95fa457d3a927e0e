namespace EvriLor.Update.UpdateControl
{
    // Names of the sections, keys and values in the catalog files and in the update registry
    // keys; the code uses their ToString() text.

    internal class _IniMain
    {
        public enum Key { Name }
    }

    internal class _IniPackage
    {
        public enum Section { Main, Patch }
        public enum Key { Delta }
        public enum Value { True, False, New, Always, Addition, Disable }
    }

    internal class _IniProduct
    {
        public enum Value { True, String, DWord, QWord }
    }

    internal class _RegistryUpdateMain
    {
        public enum Key { LastUpdate }
    }

    internal class _RegistryPackage
    {
        public enum Key { Project, Delta }
    }

    internal class _RegistryProduct
    {
        public enum Key { Project, Delta, Path, FilePath }
    }

    internal class _RegistryProtocol
    {
        public enum Key { Path }
    }
}
