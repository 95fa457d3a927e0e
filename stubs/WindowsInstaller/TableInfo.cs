// Stand-in for Windows Installer (msi.dll) behind Microsoft.Deployment.WindowsInstaller.TableInfo:
// one table of a package, its columns, which of them form the primary key, and its rows.
using System;
using System.Collections.Generic;

namespace Microsoft.Deployment.WindowsInstaller
{
    public class TableInfo
    {
        internal TableInfo(string name)
        {
            Name = name;
            Columns = new string[0];
            IsKey = new bool[0];
            Rows = new List<string[]>();
        }

        internal string Name { get; private set; }

        internal string[] Columns { get; private set; }

        internal bool[] IsKey { get; private set; }

        internal List<string[]> Rows { get; private set; }

        public string SqlSelectString
        {
            get { return "SELECT `" + String.Join("`, `", Columns) + "` FROM `" + Name + "`"; }
        }

        internal void SetColumns(string[] header)
        {
            Columns = new string[header.Length];
            IsKey = new bool[header.Length];
            for (int i = 0; i < header.Length; i++)
            {
                IsKey[i] = header[i].StartsWith("*");
                Columns[i] = IsKey[i] ? header[i].Substring(1) : header[i];
            }
        }

        internal int IndexOf(string column)
        {
            return Array.IndexOf(Columns, column);
        }
    }
}
