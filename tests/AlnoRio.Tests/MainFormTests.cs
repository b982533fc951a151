/*
 * Drives a real MainForm through a search and a close with a row of a results list focused. The
 * test fails if any exception reaches Application.ThreadException meanwhile. The form's controls
 * are private fields reached by reflection through field, so renaming btnExecute, tabsResult,
 * lvFiles or lvMatches breaks the test. The xUnit collection keeps it from running in parallel
 * with other tests in the DialogAnswer.Windows collection.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using AlnoRio.data;
using AlnoRio.frm;
using Xunit;

namespace AlnoRio.Tests
{
    [Collection(DialogAnswer.Windows)]
    public class MainFormTests
    {
        static T field<T>(MainForm form, string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        [Fact]
        public void Closing_WithARowOfEitherListFocused_AsksTheListForNoItemOfTheDroppedResult()
        {
            // Exceptions in form event handlers go to Application.ThreadException instead of the
            // test, so they are collected here and checked only after the handler is removed.
            var errors = new List<Exception>();
            ThreadExceptionEventHandler logError = (sender, e) => errors.Add(e.Exception);
            Application.ThreadException += logError;
            try
            {
                using (var folder = new TempFolder())
                {
                    folder.Write("a.txt", Encoding.ASCII.GetBytes("key\r\n"));
                    GrepCond cond = GrepCond.FromText("");
                    cond.TargetPath = folder.Path;
                    cond.Keyword.KeywordText = "key";
                    string[] lists = { "lvFiles", "lvMatches" };
                    // A fresh form is made for each list: tab 0 shows lvFiles and tab 1 lvMatches,
                    // each with its row focused while the form closes.
                    for (int tab = 0; tab < lists.Length; tab++)
                    {
                        using (var form = new MainForm(cond, null))
                        {
                            form.Show();
                            var execute = field<Button>(form, "btnExecute");
                            execute.PerformClick();
                            // Pumps messages for up to 100 rounds of 50 ms (about five seconds).
                            // It stops once Execute is enabled again and the title starts with the
                            // keyword, which the test takes as the end of the search.
                            for (int i = 0; i < 100 && !(execute.Enabled && form.Text.StartsWith("key")); i++) { Application.DoEvents(); Thread.Sleep(50); }
                            field<TabControl>(form, "tabsResult").SelectedIndex = tab;
                            var list = field<ListView>(form, lists[tab]);
                            // The lists are virtual, so one file and one matching line each give a
                            // VirtualListSize of 1.
                            Assert.Equal(1, list.VirtualListSize);
                            list.Focus();
                            // With item 0 focused the list holds a current row, and closing must
                            // not make it ask for an item of the dropped result.
                            list.Items[0].Focused = true;
                            Application.DoEvents();

                            form.Close();
                            Application.DoEvents();
                        }
                    }
                }
            }
            finally
            {
                Application.ThreadException -= logError;
            }
            Assert.Empty(errors);
        }
    }
}
