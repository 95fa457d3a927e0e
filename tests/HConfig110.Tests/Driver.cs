using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace HConfig110.Tests
{
    /// <summary>
    /// The child-process side of the tests. It runs the program's own Main (HConfig110's, or
    /// HConfig's where HConfig.Tests links this file) in this process and works its window the way a
    /// person would, one step per timer tick, so that the program's exits (Environment.Exit) end
    /// only this child and never the test host.
    /// Usage: HConfig110.Tests.exe (or HConfig.Tests.exe) step... -- program arguments...
    /// Steps: click:NAME, check:NAME=true|false, text:NAME=VALUE, combo:NAME=ITEM, node:NAME=TEXT,
    /// show:NAME (prints its text), tabs (prints the tags of the tabs shown) and answer:RESULT
    /// (closes the open message box). A step waits until its control can be used.
    /// </summary>
    internal static class Driver
    {
        private static readonly List<string> steps = new List<string>();
        private static int next;

        [STAThread]
        private static int Main(string[] argv)
        {
            int split = Array.IndexOf(argv, "--");
            steps.AddRange(split < 0 ? argv : argv.Take(split));
            string[] programArgs = split < 0 ? new string[0] : argv.Skip(split + 1).ToArray();

            // The timer starts from the first idle pass of a message loop, which is the message
            // box's if one comes before the window.
            Application.Idle += StartTimer;
            typeof(MainForm).Assembly.EntryPoint.Invoke(null, new object[] { programArgs });
            return 0;
        }

        private static void StartTimer(object sender, EventArgs e)
        {
            Application.Idle -= StartTimer;
            StartTimer();
        }

        private static void StartTimer()
        {
            Timer timer = new Timer { Interval = 200 };
            timer.Tick += Tick;
            timer.Start();
        }

        private static void Tick(object sender, EventArgs e)
        {
            // A timer does not tick again while its own tick runs, and a click may open a message
            // box whose loop runs inside this tick: the next steps go to a new timer.
            Timer timer = (Timer)sender;
            timer.Stop();
            StartTimer();
            Step();
            timer.Dispose();
        }

        private static void Step()
        {
            if (next >= steps.Count)
                return;
            // The step is taken before it runs, since the next one may run inside it.
            string step = steps[next++];
            if (!Run(step))
                next--;
        }

        private static bool Run(string step)
        {
            string verb = step, name = "", value = "";
            int colon = step.IndexOf(':');
            if (colon >= 0)
            {
                verb = step.Substring(0, colon);
                name = step.Substring(colon + 1);
                int eq = name.IndexOf('=');
                if (eq >= 0)
                {
                    value = name.Substring(eq + 1);
                    name = name.Substring(0, eq);
                }
            }

            if (verb == "answer")
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => !(f is MainForm) && f.Visible);
                if (box == null)
                    return false;
                Print("MESSAGE:" + box.Text);
                box.DialogResult = (DialogResult)Enum.Parse(typeof(DialogResult), name);
                return true;
            }

            MainForm form = Application.OpenForms.OfType<MainForm>().FirstOrDefault();
            if (form == null || !form.Visible)
                return false;

            if (verb == "tabs")
            {
                TabControl tabs = (TabControl)form.Controls.Find("tabControl1", true).Single();
                Print("TABS:" + string.Join(",", tabs.TabPages.Cast<TabPage>().Select(p => p.Tag)));
                return true;
            }

            Control control = form.Controls.Find(name, true).FirstOrDefault();
            if (control == null)
                return false;
            // As a person would: the control's page is brought up first, and a hidden, disabled
            // or read-only control is waited for.
            for (Control parent = control.Parent; parent != null; parent = parent.Parent)
            {
                if (parent is TabPage)
                    ((TabControl)parent.Parent).SelectedTab = (TabPage)parent;
            }
            if (!control.Visible || !control.Enabled || (control is TextBoxBase && ((TextBoxBase)control).ReadOnly))
                return false;

            switch (verb)
            {
                case "show":
                    Print("SHOW:" + name + "=" + control.Text);
                    return true;
                case "click":
                    if (control is Button)
                        ((Button)control).PerformClick();
                    else
                        Raise(control, "OnClick", EventArgs.Empty);
                    return true;
                case "check":
                    if (control is RadioButton)
                        ((RadioButton)control).Checked = bool.Parse(value);
                    else
                        ((CheckBox)control).Checked = bool.Parse(value);
                    return true;
                case "text":
                    control.Text = value;
                    return true;
                case "combo":
                    ComboBox combo = (ComboBox)control;
                    combo.SelectedIndex = combo.Items.IndexOf(value);
                    Raise(combo, "OnSelectionChangeCommitted", EventArgs.Empty);
                    return true;
                case "node":
                    TreeView tree = (TreeView)control;
                    tree.SelectedNode = All(tree.Nodes).First(n => n.Text == value);
                    return true;
            }
            throw new ArgumentException("Unknown step: " + step);
        }

        private static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode node in nodes)
            {
                yield return node;
                foreach (TreeNode child in All(node.Nodes))
                    yield return child;
            }
        }

        private static void Raise(Control control, string method, EventArgs e)
        {
            control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(EventArgs) }, null)
                .Invoke(control, new object[] { e });
        }

        private static void Print(string line)
        {
            Console.WriteLine(line);
            Console.Out.Flush();
        }
    }
}
