using System;
using System.Collections.Generic;
using System.Drawing.Printing;
using System.Text;
using System.Windows;
using BrineVo;
using Talretec.Controls;
using Talretec.Controls.Widgets;

namespace Talretec.Office.Dlg
{
    /// <summary>
    /// Fills a list widget with the printers installed on the machine (the default printer
    /// selected) and keeps the state of the chosen one in SelectedPrinter. Entries added with
    /// InsertPrinterToTail follow the installed printers.
    /// </summary>
    public sealed class PrinterListHelper : IDisposable
    {
        private sealed class Entry
        {
            public string Name;
            public string NativeName;
            public PrinterType Type;
            public PrinterImage Image;
            public int VirtualLink = -1;
            public short DefaultSource;
            public short OriginalDefaultSource;
            public PrinterStatusFlag Status;
        }

        private List list;
        private readonly List<Entry> entries = new List<Entry>();
        private bool disposed;

        /// <summary>
        /// The list is taken by reference because the helper fills and reads that same control.
        /// </summary>
        public PrinterListHelper(ref List list)
        {
            this.list = list;
            SelectedPrinter = new PrinterItem();
            SelectedPrinter.StatusChanged += new EventHandler(SelectedPrinter_StatusChanged);
            LoadInstalledPrinters();
            list.Commanding += new EventHandler(List_Commanding);
            UpdateSelectedPrinter();
        }

        /// <summary>
        /// A printer was chosen to print on (double click).
        /// </summary>
        public event EventHandler PrintCommand;

        /// <summary>
        /// The settings of the chosen printer were asked for (the list's context action).
        /// </summary>
        public event RoutedEventHandler PrintSetting;

        /// <summary>
        /// The same object for the helper's life; its name and state follow the selection.
        /// </summary>
        public PrinterItem SelectedPrinter { get; private set; }

        /// <summary>
        /// The name of the chosen printer; with isNativeName, a virtual printer gives the name of
        /// the printer it stands on. Null when nothing is chosen.
        /// </summary>
        public string GetPrinterNameFromSelectedIndex(bool isNativeName)
        {
            Entry entry = GetEntry(list != null ? list.SelectedIndex : -1);
            if (entry == null)
            {
                return null;
            }
            return isNativeName ? entry.NativeName : entry.Name;
        }

        public PrinterType GetPrinterType(int index)
        {
            Entry entry = GetEntry(index);
            return entry != null ? entry.Type : default(PrinterType);
        }

        /// <summary>
        /// The state of the entry in words, e.g. "Ready" or "Offline, Paper out".
        /// </summary>
        public string GetPrinterStatusMessage(int index)
        {
            Entry entry = GetEntry(index);
            if (entry == null)
            {
                return string.Empty;
            }
            return GetStatusMessage(entry.Status);
        }

        private static string GetStatusMessage(PrinterStatusFlag status)
        {
            if (status == PrinterStatusFlag.Ready)
            {
                return "Ready";
            }
            StringBuilder message = new StringBuilder();
            foreach (PrinterStatusFlag flag in Enum.GetValues(typeof(PrinterStatusFlag)))
            {
                if (flag == PrinterStatusFlag.Ready || (status & flag) != flag)
                {
                    continue;
                }
                if (message.Length > 0)
                {
                    message.Append(", ");
                }
                message.Append(ToWords(flag.ToString()));
            }
            return message.ToString();
        }

        public void InsertPrinterToTail(string name, PrinterImage image)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            AddEntry(new Entry { Name = name, NativeName = name, Image = image, Type = image == PrinterImage.VirtualPrinter ? PrinterType.PRT_Virtual_Printer : default(PrinterType) });
        }

        /// <summary>
        /// Keeps the paper source chosen for the entry at target and the one it replaced.
        /// </summary>
        public void SetDMDefaultSource(int target, int defaultSource, int old)
        {
            Entry entry = GetEntry(target);
            if (entry == null)
            {
                return;
            }
            entry.DefaultSource = (short)defaultSource;
            entry.OriginalDefaultSource = (short)old;
        }

        /// <summary>
        /// The index of the entry among the virtual printers (-1 for a real printer) and its
        /// paper source.
        /// </summary>
        public void GetDefaultSourceParameter(ref int virtualIndex, ref int defaultSource, bool isVirtual, int index)
        {
            Entry entry = GetEntry(index);
            if (entry == null)
            {
                virtualIndex = -1;
                return;
            }
            virtualIndex = -1;
            if (isVirtual && entry.Type == PrinterType.PRT_Virtual_Printer)
            {
                int count = 0;
                for (int i = 0; i < index; i++)
                {
                    if (entries[i].Type == PrinterType.PRT_Virtual_Printer)
                    {
                        count++;
                    }
                }
                virtualIndex = count;
            }
            defaultSource = entry.DefaultSource;
        }

        /// <summary>
        /// True when a virtual printer of the list stands on the printer at index.
        /// </summary>
        public bool IsHaveVirtualPrinter(int index)
        {
            foreach (Entry entry in entries)
            {
                if (entry.Type == PrinterType.PRT_Virtual_Printer && entry.VirtualLink == index)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// A double click prints on the chosen printer. Returns false when nothing is chosen.
        /// </summary>
        public bool OnItemDoubleClick()
        {
            if (GetEntry(list != null ? list.SelectedIndex : -1) == null)
            {
                return false;
            }
            if (PrintCommand != null)
            {
                PrintCommand(this, EventArgs.Empty);
            }
            return true;
        }

        /// <summary>
        /// The context action of an entry opens its settings.
        /// </summary>
        public void OnContextMenu()
        {
            if (list == null || list.ExecuteIndex < 0 || list.ExecuteIndex >= entries.Count)
            {
                return;
            }
            if (list.SelectedIndex != list.ExecuteIndex)
            {
                list.SelectedIndex = list.ExecuteIndex;
            }
            if (PrintSetting != null)
            {
                PrintSetting(this, new RoutedEventArgs());
            }
        }

        /// <summary>
        /// Chooses the entry of that name; false when there is none.
        /// </summary>
        public bool SelectPrinter(string name)
        {
            for (int i = 0; i < entries.Count; i++)
            {
                if (string.Equals(entries[i].Name, name, StringComparison.OrdinalIgnoreCase))
                {
                    list.SelectedIndex = i;
                    UpdateSelectedPrinter();
                    return true;
                }
            }
            return false;
        }

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            SelectedPrinter.StatusChanged -= new EventHandler(SelectedPrinter_StatusChanged);
            if (list != null)
            {
                list.Commanding -= new EventHandler(List_Commanding);
                list = null;
            }
            entries.Clear();
            PrintCommand = null;
            PrintSetting = null;
            disposed = true;
        }

        /// <summary>
        /// The installed printers, default first selected. A machine without a print system
        /// gives an empty list.
        /// </summary>
        private void LoadInstalledPrinters()
        {
            string defaultName = null;
            List<string> names = new List<string>();
            try
            {
                defaultName = new PrinterSettings().PrinterName;
                foreach (string name in PrinterSettings.InstalledPrinters)
                {
                    names.Add(name);
                }
            }
            catch (Exception)
            {
                // No print system (no spooler or no printing library): the list stays empty.
            }
            int defaultIndex = -1;
            foreach (string name in names)
            {
                bool isDefault = string.Equals(name, defaultName, StringComparison.OrdinalIgnoreCase);
                if (isDefault)
                {
                    defaultIndex = entries.Count;
                }
                AddEntry(new Entry
                {
                    Name = name,
                    NativeName = name,
                    Image = isDefault ? PrinterImage.DefaultPrinter : (name.StartsWith(@"\\") ? PrinterImage.NetworkPrinter : PrinterImage.Printer)
                });
            }
            if (entries.Count > 0)
            {
                list.SelectedIndex = defaultIndex >= 0 ? defaultIndex : 0;
            }
        }

        private void AddEntry(Entry entry)
        {
            entries.Add(entry);
            list.Add(new Data(entry.Name, null, entry));
        }

        private Entry GetEntry(int index)
        {
            if (index < 0 || index >= entries.Count)
            {
                return null;
            }
            return entries[index];
        }

        private void UpdateSelectedPrinter()
        {
            Entry entry = GetEntry(list != null ? list.SelectedIndex : -1);
            SelectedPrinter.Name = entry != null ? entry.Name : null;
            SelectedPrinter.Status = entry != null ? entry.Status : PrinterStatusFlag.Ready;
        }

        /// <summary>
        /// A state the app sets on SelectedPrinter stays with its entry.
        /// </summary>
        private void SelectedPrinter_StatusChanged(object sender, EventArgs e)
        {
            Entry entry = GetEntry(list != null ? list.SelectedIndex : -1);
            if (entry != null)
            {
                entry.Status = SelectedPrinter.Status;
            }
        }

        private void List_Commanding(object sender, EventArgs e)
        {
            UpdateSelectedPrinter();
        }

        /// <summary>
        /// "PaperOut" gives "Paper out".
        /// </summary>
        private static string ToWords(string name)
        {
            StringBuilder words = new StringBuilder();
            for (int i = 0; i < name.Length; i++)
            {
                char c = name[i];
                if (i > 0 && char.IsUpper(c) && !char.IsUpper(name[i - 1]))
                {
                    words.Append(' ');
                    words.Append(char.ToLowerInvariant(c));
                }
                else
                {
                    words.Append(c);
                }
            }
            return words.ToString();
        }
    }
}
