/*
 * Declares event data and class-level metadata attributes for describing plug-ins. PlugInEventArgs
 * carries a read-only change kind. Each of the four attributes stores one string given at
 * construction and can be read back only through ToString; each applies to classes only.
 * PlugInNotValidException builds its message from the type's name plus the supplied text.
 */
using System;

namespace MelvaNor.Controls.PlugIn
{
    public class PlugInEventArgs : EventArgs
    {
        private PlugInChangedEventType _ChangedType;

        public PlugInEventArgs(PlugInChangedEventType type)
        {
            _ChangedType = type;
        }

        public PlugInChangedEventType ChangedType
        {
            get
            {
                return _ChangedType;
            }
        }
    }
 
    [AttributeUsage(AttributeTargets.Class)]
    public class PlugInNameAttribute : Attribute
    {
        private string _Name;

        public PlugInNameAttribute(string name)
        {
            _Name = name;
        }

        public override string ToString()
        {
            return _Name;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PlugInDescAttribute : Attribute
    {
        private string _Desc;

        public PlugInDescAttribute(string desc)
        {
            _Desc = desc;
        }

        public override string ToString()
        {
            return _Desc;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PlugInVersionAttribute : Attribute
    {
        private string _Version;

        public PlugInVersionAttribute(string version)
        {
            _Version = version;
        }

        public override string ToString()
        {
            return _Version;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class PlugInCertificationKeyAttribute : Attribute
    {
        private string _CertificationKey;

        public PlugInCertificationKeyAttribute(string certificationKey)
        {
            _CertificationKey = certificationKey;
        }

        public override string ToString()
        {
            return _CertificationKey;
        }
    }

    [Serializable]
    public class PlugInNotValidException : Exception
    {
        /// <summary>
        /// Example: a type named Foo with Message "missing key" gives "plug-in Foo is not valid",
        /// then "missing key" on the next line. A null type throws while the message is being
        /// built.
        /// </summary>
        public PlugInNotValidException(Type type, string Message)
            : base(string.Concat("plug-in ", type.Name, " is not valid\n", Message)) { }
    }
}
