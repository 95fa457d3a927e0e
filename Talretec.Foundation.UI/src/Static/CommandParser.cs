/*
 * Parses process arguments into a shell command mode, a few flags and a list of typed values.
 * ExecuteParsing walks the arguments in order. A switch starting with '/' or '-' may change
 * ShellCommand or the flags, and an 'o_' switch carries a typed value after a short key. A bare
 * argument is a positional value whose kind depends on the ShellCommand in effect when it is read.
 * Values collect in CommandItems, which the string properties search by CommandType, so a mode
 * switch must come before the values it governs.
 */
using System;
using System.Collections.Generic;

namespace Talretec.Static
{
    public class CommandParser
    {
        /// <summary>
        /// None is -1, so the real kinds start at 0 and never collide with the marker that
        /// OldCommandMappings uses for a dropped argument.
        /// </summary>
        public enum CommandType : int
        {
            None = -1,
            FilePath,
            PrinterName,
            PrinterDriver,
            PrinterPort,
            PrintFootnote,
            OutputPath,
            Scenario,
            SaveTypes,
            MaximumPageCount
        }

        /// <summary>
        /// The integer value of each mode from FileNew to FileTempleteOpen doubles as a row index
        /// into OldCommandMappings, so reordering or inserting members shifts that table.
        /// </summary>
        public enum ShellCommandType
        {
            FileNew,
            FileOpen,
            FilePrint,
            FilePrintTo,
            FileDDE,
            AppRegister,
            AppUnregister,
            appEmbedded,
            appAutomated,
            FilePrintFootNote,
            FilePrintFootNoteTo,
            PrintPdfEx,
            FileVfs,
            FileTempleteOpen,
            AI,
            AIWorkspace,
            AutomatedTestMode,
            End,
            CommandParserCount
        }

        public ShellCommandType ShellCommand { get; private set; }
        /// <summary>
        /// Each single-value property returns the first stored value of its kind, or an empty
        /// string when none was given. SourcePaths instead returns every FilePath value in argument
        /// order.
        /// </summary>
        public string SourcePath { get { return GetParameter(CommandType.FilePath); } }
        public string SaveTypes { get { return GetParameter(CommandType.SaveTypes); } }
        public string MaximumPageCount { get { return GetParameter(CommandType.MaximumPageCount); } }

        // PDF 변환으로 인한 일괄 변환 기능 필요
        public string[] SourcePaths { get { return GetParameters(CommandType.FilePath); } }
        
        public string PrinterName { get { return GetParameter(CommandType.PrinterName); } }
        public string PrinterDriver { get { return GetParameter(CommandType.PrinterDriver); } }
        public string PrinterPort { get { return GetParameter(CommandType.PrinterPort); } }
        public string PrintFootnote { get { return GetParameter(CommandType.PrintFootnote); } }
        public string OutputPath { get { return GetParameter(CommandType.OutputPath); } }
        public string Scenario { get { return GetParameter(CommandType.Scenario); } }

        /// <summary>
        /// Most mode switches clear this. It stays true for plain file opening, '/r', '/pd',
        /// '/Vfs', '/to', '/aiws' and unrecognized switches.
        /// </summary>
        public bool ShowLogo { get; protected set; }
        public bool OleAction { get; private set; }
        public bool RegisterShellFileType { get; private set; }
        public bool PrintDefaultSetting { get; set; }
        //
        public class CommandItem
        {
            public CommandType Type { get; set; }
            public string Data { get; set; }

            public CommandItem(CommandType type, string data)
            {
                this.Type = type;
                this.Data = data;
            }
        }
        private IList<CommandItem> CommandItems;

        private class CommandMapping
        {
            public string itemStr;
            public CommandType item;

            public CommandMapping(string itemStr, CommandType item)
            {
                this.itemStr = itemStr;
                this.item = item;
            }
        }

        /// <summary>
        /// Keys for 'o_' options, matched right after that prefix. For example, '/o_pn:Printer1'
        /// hits 'pn:' and stores 'Printer1' as PrinterName, while 'p:' doesn't catch it because the
        /// second character differs.
        /// </summary>
        private CommandMapping[] CommandMappings =
        {
            new CommandMapping("p:",  CommandType.FilePath),
            new CommandMapping("o:",  CommandType.OutputPath),
            new CommandMapping("pn:", CommandType.PrinterName),
            new CommandMapping("pdr:",CommandType.PrinterDriver),
            new CommandMapping("pp:", CommandType.PrinterPort),
            new CommandMapping("pf:", CommandType.PrintFootnote),
            new CommandMapping("sc:", CommandType.Scenario),
            new CommandMapping("st:", CommandType.SaveTypes),
            new CommandMapping("mpc:",CommandType.MaximumPageCount),
        };

        private class OldCommandMapping
        {
            public CommandType[] args;

            public OldCommandMapping(CommandType arg1, CommandType arg2, CommandType arg3, CommandType arg4)
            {
                args = new CommandType[] { arg1, arg2, arg3, arg4 };
            }
        }

        /// <summary>
        /// There is one row for each mode from FileNew to FileTempleteOpen, giving the kind of the
        /// first four bare arguments; None drops that argument. Row 3 (FilePrintTo) reads file,
        /// printer name, driver and port in that order.
        /// </summary>
        private OldCommandMapping[] OldCommandMappings =
        {
            new OldCommandMapping(CommandType.FilePath,CommandType.None,CommandType.None,CommandType.None),
            new OldCommandMapping(CommandType.FilePath,CommandType.FilePath,CommandType.FilePath,CommandType.FilePath),
            new OldCommandMapping(CommandType.FilePath,CommandType.None,CommandType.None,CommandType.None),
            new OldCommandMapping(CommandType.FilePath,CommandType.PrinterName,CommandType.PrinterDriver,CommandType.PrinterPort),
            new OldCommandMapping(CommandType.FilePath,CommandType.None,CommandType.None,CommandType.None),
            new OldCommandMapping(CommandType.FilePath,CommandType.None,CommandType.None,CommandType.None),
            new OldCommandMapping(CommandType.FilePath,CommandType.None,CommandType.None,CommandType.None),
            new OldCommandMapping(CommandType.FilePath,CommandType.None,CommandType.None,CommandType.None),
            new OldCommandMapping(CommandType.FilePath,CommandType.None,CommandType.None,CommandType.None),
            new OldCommandMapping(CommandType.FilePath,CommandType.PrintFootnote,CommandType.None,CommandType.None),
            new OldCommandMapping(CommandType.FilePath,CommandType.PrinterName,CommandType.PrintFootnote,CommandType.None),
            new OldCommandMapping(CommandType.FilePath,CommandType.OutputPath,CommandType.None,CommandType.None),
            new OldCommandMapping(CommandType.FilePath,CommandType.None,CommandType.None,CommandType.None),
            new OldCommandMapping(CommandType.FilePath,CommandType.None,CommandType.None,CommandType.None)
        };

		private bool disposed;

		/// <summary>
		/// The defaults describe a plain start with a logo; ExecuteParsing moves to FileOpen as
		/// soon as any argument exists.
		/// </summary>
		public CommandParser()
		{
            this.ShellCommand = ShellCommandType.FileNew;
			this.ShowLogo = true;
            this.OleAction = false;
            this.RegisterShellFileType = false;
            this.PrintDefaultSetting = false;
            this.CommandItems = new List<CommandItem>();
		}

		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// The flag makes repeated calls harmless. With disposing false nothing is released, but
		/// the parser still counts as disposed.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (disposed)
				return;

			if (disposing)
			{
                if (this.CommandItems != null)
                {
                    this.CommandItems.Clear();
                    this.CommandItems = null;
                }
			}

			disposed = true;
		}

        /// <summary>
        /// args must not be null, and empty strings are skipped without advancing the positional
        /// counter. Example: '/pt doc.x Printer1 Drv Port1' sets FilePrintTo, and the four bare
        /// values become FilePath, PrinterName, PrinterDriver and PrinterPort.
        /// </summary>
        public virtual void ExecuteParsing(string[] args)
        {
            int count = 0;

            if (args.Length > 0)
            {
                // Any argument, even a lone switch, first moves the mode from FileNew to FileOpen;
                // a later switch may then override it.
                this.ShellCommand = ShellCommandType.FileOpen;
            }

            foreach (string arg in args)
            {
                // Only the first character decides between switch and value, so a value beginning
                // with '-' is parsed as a switch.
                if (arg.Length > 0)
                {
                    if ((arg[0] == '/') || (arg[0] == '-'))
                    {
                        string param = arg.Substring(1);
                        ParseCommandLineParam(param);
                    }
                    else
                    {
                        string param = arg.Substring(0);
                        // count rises for every bare argument, including ones the table drops, so
                        // positions stay tied to argument order.
                        ParseCommandLineParamOld(count++, param);
                    }
                }
            }
        }

		/// <summary>
		/// Returns false for the print modes, registration and OLE embedding or automation. Every
		/// other mode, including FileNew, FileOpen and PrintPdfEx, returns true.
		/// </summary>
		public bool IsSingleProcessType()
		{
            switch (this.ShellCommand)
            {
                case ShellCommandType.FilePrint:
                case ShellCommandType.FilePrintTo:
                case ShellCommandType.AppRegister:
                case ShellCommandType.AppUnregister:
                case ShellCommandType.appEmbedded:
                case ShellCommandType.appAutomated:
                case ShellCommandType.FilePrintFootNote:
                case ShellCommandType.FilePrintFootNoteTo:
                    {
                        return false;
                    }

                default:
                    {
                        return true;
                    }
            }
		}

        /// <summary>
        /// Whole switch names are matched case-insensitively, and a later switch overwrites the
        /// mode set by an earlier one. Anything unrecognized goes to ParseCommandLineParamOption,
        /// and the return value is 0 in every case.
        /// </summary>
        protected virtual int ParseCommandLineParam(string param)
        {
            if (param.Equals("pf", StringComparison.OrdinalIgnoreCase))
            {
                this.ShellCommand = ShellCommandType.FilePrintFootNote;
                this.ShowLogo = false;
            }
            else if (param.Equals("pft", StringComparison.OrdinalIgnoreCase))
            {
                this.ShellCommand = ShellCommandType.FilePrintFootNoteTo;
                this.ShowLogo = false;
            }
            else if (param.Equals("pt", StringComparison.OrdinalIgnoreCase))
            {
                this.ShellCommand = ShellCommandType.FilePrintTo;
                this.ShowLogo = false;
            }
            else if (param.Equals("p", StringComparison.OrdinalIgnoreCase))
            {
                this.ShellCommand = ShellCommandType.FilePrint;
                this.ShowLogo = false;
            }
            else if (param.Equals("n", StringComparison.OrdinalIgnoreCase))
            {
                // '/n' hides the logo without changing the mode.
                this.OleAction = false;
                this.ShowLogo = false;
            }
            else if (param.Equals("r", StringComparison.OrdinalIgnoreCase))
            {
                this.RegisterShellFileType = true;
            }
            else if (param.Equals("Register", StringComparison.OrdinalIgnoreCase) || param.Equals("Regserver", StringComparison.OrdinalIgnoreCase))
            {
                this.ShellCommand = ShellCommandType.AppRegister;
                this.OleAction = true;
                this.ShowLogo = false;
            }
            else if (param.Equals("Unregister", StringComparison.OrdinalIgnoreCase) || param.Equals("Unregserver", StringComparison.OrdinalIgnoreCase))
            {
                this.ShellCommand = ShellCommandType.AppUnregister;
                this.OleAction = true;
                this.ShowLogo = false;
            }
            else if (param.Equals("Embedding", StringComparison.OrdinalIgnoreCase) && this.ShellCommand != ShellCommandType.appAutomated)
            {
                // With the Automation branch, this leaves appAutomated in place whichever order
                // the two switches come in. An '/Embedding' skipped here falls through to the
                // option parser and matches nothing.
                this.ShellCommand = ShellCommandType.appEmbedded;
                this.OleAction = true;
                this.ShowLogo = false;
            }
            else if (param.Equals("Automation", StringComparison.OrdinalIgnoreCase))
            {
                this.ShellCommand = ShellCommandType.appAutomated;
                this.OleAction = true;
                this.ShowLogo = false;
            }
            else if (param.Equals("pdf", StringComparison.OrdinalIgnoreCase))
            {
                this.ShellCommand = ShellCommandType.PrintPdfEx;
                this.OleAction = true;
                this.ShowLogo = false;
            }
            else if (param.Equals("Vfs", StringComparison.OrdinalIgnoreCase))
            {
                this.ShellCommand = ShellCommandType.FileVfs;
            }
            else if (param.Equals("to", StringComparison.OrdinalIgnoreCase))
            {
                this.ShellCommand = ShellCommandType.FileTempleteOpen;
            }
            else if (param.Equals("pd", StringComparison.OrdinalIgnoreCase))
            {
                this.PrintDefaultSetting = true;
            }
            else if (param.Equals("ai", StringComparison.OrdinalIgnoreCase))
            {
                this.ShellCommand = ShellCommandType.AI;
                this.ShowLogo = false;
            }
            else if (param.Equals("aiws", StringComparison.OrdinalIgnoreCase))
            {
                this.ShellCommand = ShellCommandType.AIWorkspace;
            }
            else if (param.Equals("hofficeautomatedtest", StringComparison.OrdinalIgnoreCase))
            {
                this.ShellCommand = ShellCommandType.AutomatedTestMode;
                this.ShowLogo = false;
            }
            else
            {
                ParseCommandLineParamOption(param);
                return 0;
            }

            return 0;
        }

        /// <summary>
        /// Returns true only when the switch starts with 'o_' (case-sensitive) and one of the
        /// mapped keys follows. The first matching key wins and the rest of the switch, possibly
        /// empty, is stored; unmatched switches are dropped without notice.
        /// </summary>
        private bool ParseCommandLineParamOption(string param)
        {
            string szPrifix = "o_";

            // 오피스 옵션 확인
            if (string.Compare(param, 0, szPrifix, 0, szPrifix.Length) == 0)
            {
                foreach (CommandMapping mapping in CommandMappings)
                {
                    if (string.Compare(param, 2, mapping.itemStr, 0, mapping.itemStr.Length) == 0)
                    {
                        // For example, 'o_mpc:50' skips 2 plus 4 characters and leaves '50'.
                        string data = param.Substring(szPrifix.Length + mapping.itemStr.Length);
                        ParseCommandLineParamData(mapping.item, data);
                        return true;
                    }
                }
            }

            return false;
        }

        private void ParseCommandLineParamData(CommandType commandType, string param)
        {
            if (param.Contains("\""))
            {
                param.Replace('"', '\0');
            }

            // Values are appended and never replaced, so a repeated option keeps every occurrence,
            // but the single-value properties see only the first.
            CommandItems.Add(new CommandItem(commandType, param));
        }

        /// <summary>
        /// Linear search over all items. It must not run after Dispose, which sets CommandItems to
        /// null.
        /// </summary>
        private string GetParameter(CommandType type)
        {
            string param = string.Empty;
            foreach (CommandItem item in CommandItems)
            {
                if (item.Type == type)
                {
                    param = item.Data;
                    break;
                }
            }

            return param;
        }

        private string[] GetParameters(CommandType type)
        {
            // The array is sized for the case where every item matches, then trimmed. For example,
            // items [FilePath a, OutputPath o, FilePath b] fill two slots, and Resize shrinks the
            // array to ['a','b'].
            string[] params_str = new string[CommandItems.Count];

            int idx = 0;
            foreach (CommandItem item in CommandItems)
            {
                if (item.Type == type)
                {
                    params_str[idx++] = item.Data;
                }
            }

            Array.Resize(ref params_str, idx);
            return params_str;
        }

        /// <summary>
        /// Returns 1 when the value is stored and 0 when it is dropped; ExecuteParsing ignores this
        /// result.
        /// </summary>
        int ParseCommandLineParamOld(int dataCount, string param)
        {
            // Modes from AI onward have no row in the table, so their bare arguments are ignored.
            if (this.ShellCommand >= ShellCommandType.End || (int)this.ShellCommand >= OldCommandMappings.Length)
                return 0;

            // FileOpen takes every bare argument as a file path, with no limit of four, which is
            // how several sources are collected.
            if (this.ShellCommand == ShellCommandType.FileOpen)
            {
                ParseCommandLineParamData(CommandType.FilePath, param);
            }
            else
            {
                // Other modes accept at most four bare values, and the fifth and later are
                // dropped.
                if (dataCount >= 4)
                {
                    return 0;
                }

                if (OldCommandMappings[(int)this.ShellCommand].args[dataCount] == CommandType.None)
                {
                    return 0;
                }

                ParseCommandLineParamData(OldCommandMappings[(int)this.ShellCommand].args[dataCount], param);
            }

            return 1;
        }
    }
}
