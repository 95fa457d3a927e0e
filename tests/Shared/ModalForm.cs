// Test set-up shared by the tests of the engine stand-ins' plain Windows Forms dialogs (linked into their projects).
using System;
using System.Linq;
using System.Windows.Forms;

namespace Shared.Tests
{
    internal static class ModalForm
    {
        /// <summary>Runs run while a timer waits for the modal form it opens, then lets answer fill it in and confirm it.</summary>
        public static bool Answer(Func<bool> run, Action<Form> answer)
        {
            using (Timer timer = new Timer { Interval = 50 })
            {
                timer.Tick += (sender, e) =>
                {
                    Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                    if (form == null)
                        return;
                    timer.Stop();
                    answer(form);
                };
                timer.Start();
                return run();
            }
        }
    }
}
