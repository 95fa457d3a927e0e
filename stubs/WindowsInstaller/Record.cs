// Stand-in for Windows Installer (msi.dll) behind Microsoft.Deployment.WindowsInstaller.Record:
// a row of fields numbered from 1, named after the view's columns when it comes from a query.
using System;
using System.Globalization;

namespace Microsoft.Deployment.WindowsInstaller
{
    public class Record
    {
        private readonly string[] names;
        private readonly string[] values;

        public Record(params object[] fields)
        {
            values = new string[fields.Length];
            for (int i = 0; i < fields.Length; i++)
            {
                string value = Convert.ToString(fields[i], CultureInfo.InvariantCulture);
                values[i] = String.IsNullOrEmpty(value) ? null : value;
            }
        }

        internal Record(string[] names, string[] values)
        {
            this.names = names;
            this.values = values;
        }

        // Windows Installer gives an empty string for a null field.
        public string GetString(string fieldName)
        {
            return GetValue(FieldIndex(fieldName)) ?? String.Empty;
        }

        // Windows Installer gives MSI_NULL_INTEGER (0x80000000) for a null or non-integer field.
        public int GetInteger(string fieldName)
        {
            int value;
            return Int32.TryParse(GetValue(FieldIndex(fieldName)), NumberStyles.Integer, CultureInfo.InvariantCulture, out value)
                ? value
                : Int32.MinValue;
        }

        internal int FieldCount
        {
            get { return values.Length; }
        }

        internal string GetValue(int field)
        {
            if (field < 1 || field > values.Length)
                throw new ArgumentOutOfRangeException("field");
            return values[field - 1];
        }

        private int FieldIndex(string fieldName)
        {
            int index = names == null ? -1 : Array.IndexOf(names, fieldName);
            if (index < 0)
                throw new ArgumentOutOfRangeException("fieldName");
            return index + 1;
        }
    }
}
