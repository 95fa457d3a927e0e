// Stand-in for Windows Installer (msi.dll) behind Microsoft.Deployment.WindowsInstaller.View.
// Runs the two statement forms the callers issue:
//   SELECT `Col`, ... FROM `Table` [WHERE `Col` = ?]
//   INSERT INTO `Table` (`Col`, ...) VALUES(?, ...)
// An INSERT whose primary key already stands in the table fails, as in Windows Installer.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Microsoft.Deployment.WindowsInstaller
{
    /// <summary>
    /// Matches the SQL text once, in the constructor, to resolve the table and the column
    /// positions; Execute then either adds one row or copies the matching rows into a list that
    /// enumeration walks. Unlike Windows Installer, this stub rejects a literal in VALUES or in
    /// WHERE, and any other statement form.
    /// </summary>
    public class View : IEnumerable<Record>
    {
        private static readonly Regex SelectSql = new Regex(
            @"^\s*SELECT\s+(?<cols>.+?)\s+FROM\s+`?(?<table>\w+)`?(\s+WHERE\s+`?(?<where>\w+)`?\s*=\s*\?)?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private static readonly Regex InsertSql = new Regex(
            @"^\s*INSERT\s+INTO\s+`?(?<table>\w+)`?\s*\((?<cols>[^)]*)\)\s*VALUES\s*\((?<vals>[^)]*)\)\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly string sql;
        private readonly TableInfo table;
        private readonly bool insert;
        private readonly string[] columns;
        private readonly int[] columnIndexes;
        private readonly int whereIndex = -1;
        private List<Record> results = new List<Record>();

        internal View(Database database, string sql)
        {
            this.sql = sql;

            Match match = SelectSql.Match(sql);
            if (!match.Success)
            {
                match = InsertSql.Match(sql);
                if (!match.Success)
                    throw new InstallerException("Bad query syntax: " + sql);
                insert = true;
            }

            table = database.FindTable(match.Groups["table"].Value);
            if (table == null)
                throw new InstallerException("Table not found: " + sql);

            columns = SplitColumns(match.Groups["cols"].Value);
            columnIndexes = new int[columns.Length];
            for (int i = 0; i < columns.Length; i++)
                columnIndexes[i] = ColumnIndex(columns[i]);

            if (insert)
            {
                string[] vals = SplitColumns(match.Groups["vals"].Value);
                if (vals.Length != columns.Length || Array.Exists(vals, v => v != "?"))
                    throw new InstallerException("Bad query syntax: " + sql);
            }
            else if (match.Groups["where"].Success)
            {
                whereIndex = ColumnIndex(match.Groups["where"].Value);
            }
        }

        public void Execute()
        {
            Execute(null);
        }

        public void Execute(Record executeParams)
        {
            if (insert)
            {
                Insert(executeParams);
                return;
            }

            string key = null;
            if (whereIndex >= 0)
            {
                if (executeParams == null || executeParams.FieldCount < 1)
                    throw new InstallerException("Missing query parameter: " + sql);
                key = executeParams.GetValue(1);
            }

            results = new List<Record>();
            foreach (string[] row in table.Rows)
            {
                if (whereIndex >= 0 && row[whereIndex] != key)
                    continue;

                string[] values = new string[columns.Length];
                for (int i = 0; i < columns.Length; i++)
                    values[i] = row[columnIndexes[i]];
                results.Add(new Record(columns, values));
            }
        }

        public void Close()
        {
            results = new List<Record>();
        }

        public IEnumerator<Record> GetEnumerator()
        {
            return results.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private void Insert(Record executeParams)
        {
            if (executeParams == null || executeParams.FieldCount < columns.Length)
                throw new InstallerException("Missing query parameter: " + sql);

            // Columns left out of the INSERT stay null and are stored anyway, without the check
            // Windows Installer makes on columns that don't allow null.
            string[] row = new string[table.Columns.Length];
            for (int i = 0; i < columns.Length; i++)
                row[columnIndexes[i]] = executeParams.GetValue(i + 1);

            foreach (string[] existing in table.Rows)
            {
                bool same = true;
                for (int i = 0; i < row.Length && same; i++)
                    same = !table.IsKey[i] || existing[i] == row[i];
                if (same)
                    throw new InstallerException("Function failed during execution: a row with this primary key already exists in table " + table.Name + ".");
            }

            table.Rows.Add(row);
        }

        private int ColumnIndex(string column)
        {
            int index = table.IndexOf(column);
            if (index < 0)
                throw new InstallerException("Column " + column + " not found: " + sql);
            return index;
        }

        private static string[] SplitColumns(string list)
        {
            string[] parts = list.Split(',');
            for (int i = 0; i < parts.Length; i++)
                parts[i] = parts[i].Trim().Trim('`');
            return parts;
        }
    }
}
