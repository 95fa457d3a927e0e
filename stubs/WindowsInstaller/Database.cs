// Stand-in for Windows Installer (msi.dll) behind Microsoft.Deployment.WindowsInstaller.Database.
// A package is a plain UTF-8 text file holding its tables one after another:
//   [TableName]
//   *Key<TAB>Column<TAB>Column ...      column names; a leading * marks a primary key column
//   value<TAB>value<TAB>value ...       one line per row; an empty or missing cell is null
// Blank lines are skipped. The tables are read when the database is opened and the file is
// rewritten in the same format by Commit.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace Microsoft.Deployment.WindowsInstaller
{
    public class Database
    {
        private readonly string filePath;
        private readonly List<TableInfo> tables = new List<TableInfo>();

        public Database(string filePath, DatabaseOpenMode mode)
        {
            this.filePath = filePath;

            TableInfo table = null;
            bool header = false;
            foreach (string line in File.ReadAllLines(filePath, Encoding.UTF8))
            {
                if (line.Length == 0)
                    continue;

                if (line.StartsWith("[") && line.EndsWith("]"))
                {
                    table = new TableInfo(line.Substring(1, line.Length - 2));
                    tables.Add(table);
                    header = true;
                }
                else if (table == null)
                {
                    throw new InstallerException("Not a package file: " + filePath);
                }
                else if (header)
                {
                    table.SetColumns(line.Split('\t'));
                    header = false;
                }
                else
                {
                    string[] cells = line.Split('\t');
                    if (cells.Length > table.Columns.Length)
                        throw new InstallerException("Row has more cells than table " + table.Name + " has columns.");

                    string[] row = new string[table.Columns.Length];
                    for (int i = 0; i < cells.Length; i++)
                        row[i] = cells[i].Length == 0 ? null : cells[i];
                    table.Rows.Add(row);
                }
            }
        }

        public TableCollection Tables
        {
            get { return new TableCollection(this); }
        }

        public View OpenView(string sqlFormat, params object[] args)
        {
            string sql = args != null && args.Length > 0
                ? String.Format(CultureInfo.InvariantCulture, sqlFormat, args)
                : sqlFormat;
            return new View(this, sql);
        }

        public void Execute(string sql, Record record)
        {
            View view = OpenView(sql);
            try
            {
                view.Execute(record);
            }
            finally
            {
                view.Close();
            }
        }

        public void Commit()
        {
            StringBuilder text = new StringBuilder();
            foreach (TableInfo table in tables)
            {
                text.Append('[').Append(table.Name).Append(']').Append('\n');
                for (int i = 0; i < table.Columns.Length; i++)
                {
                    if (i > 0)
                        text.Append('\t');
                    if (table.IsKey[i])
                        text.Append('*');
                    text.Append(table.Columns[i]);
                }
                text.Append('\n');
                foreach (string[] row in table.Rows)
                    text.Append(String.Join("\t", row)).Append('\n');
                text.Append('\n');
            }
            File.WriteAllText(filePath, text.ToString(), new UTF8Encoding(false));
        }

        internal TableInfo FindTable(string name)
        {
            foreach (TableInfo table in tables)
            {
                if (table.Name == name)
                    return table;
            }
            return null;
        }
    }
}
