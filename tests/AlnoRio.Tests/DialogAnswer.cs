using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace AlnoRio.Tests
{
    /// <summary>
    /// While it lives, answers each message box that opens on this thread and keeps its title.
    /// </summary>
    sealed class DialogAnswer : IDisposable
    {
        /// <summary>
        /// The test classes that open windows run one at a time: libgdiplus is not safe to use
        /// from two threads at once.
        /// </summary>
        internal const string Windows = "Windows";
        internal readonly List<string> Titles = new List<string>();
        readonly Timer timer = new Timer { Interval = 50 };

        internal DialogAnswer(DialogResult answer)
        {
            timer.Tick += (sender, e) =>
            {
                foreach (Form box in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.GetType().Namespace == "System.Windows.Forms").ToList())
                {
                    Titles.Add(box.Text);
                    box.DialogResult = answer;
                }
            };
            timer.Start();
        }

        public void Dispose()
        {
            timer.Dispose();
        }
    }
}
