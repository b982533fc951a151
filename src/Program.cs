/*
 * Starts the grep tool: it checks user settings, builds a search condition from the saved one, the
 * command line and the clipboard, and then either runs one batch search to a file or shows the
 * main window. In batch mode the exit code is 0 when the search succeeds and the export saves, 4
 * when the search fails but the export saves, and 8 when the export or the settings fail. The
 * static logging helpers are hooked to both unhandled-exception events, so errors from any thread
 * reach LogError and its dialog. Trace output is written only after the /trace argument is parsed.
 */
using System;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Configuration;
using AlnoRio.frm;
using AlnoRio.data;
using AlnoRio.util;
using System.Linq;
using AlnoRio.Properties;

namespace AlnoRio
{
    static class Program
    {
        /// <summary>
        /// Shared by Main and the form-closed handler, which moves the main-form role between open
        /// forms.
        /// </summary>
        internal static ApplicationContext mainApplicationContext;

        static DateTime start = DateTime.Now;

        /// <summary>
        /// Set by the /trace argument, so the Trace call at the start of Main never writes
        /// anything.
        /// </summary>
        static bool traceLog = false;

        [STAThread]
        static int Main(string[] args)
        {
            Trace("Main() start");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            Application.ThreadException += (object sender, ThreadExceptionEventArgs e) =>
            {
                LogError(e.Exception);
            };
            Thread.GetDomain().UnhandledException += (object sender, UnhandledExceptionEventArgs e) =>
            {
                LogError(e.ExceptionObject as Exception);
            };

            try
            {
                // An empty Version means the settings are new for this build: values are copied
                // from a previous version if one exists, then the current version is stored and
                // saved so the next start skips this step.
                if (String.IsNullOrEmpty(Settings.Default.Version))
                {
                    try
                    {
                        if (!String.IsNullOrEmpty(Settings.Default.GetPreviousVersion("Version") as string))
                            Settings.Default.Upgrade();
                    }
                    catch (ConfigurationException) { }

                    Settings.Default.Version = Application.ProductVersion;
                    Settings.Default.Save();
                }
            }
            catch (ConfigurationException ex)
            {
                // The outermost exception may not carry a file name, so the chain is walked until
                // a ConfigurationException with one is found, or null if none has one.
                while (ex != null && ex.Filename == null)
                    ex = ex.InnerException as ConfigurationException;

                MessageBox.Show(
                    "設定ファイルが破損しています。"
                    + Environment.NewLine + Environment.NewLine + (ex != null ? ex.Filename : "(ファイル不明)") + Environment.NewLine
                    + Environment.NewLine + "上記のファイルを修正ないし削除のうえ、再起動してください。" + Environment.NewLine,
                    Application.ProductName + " 起動エラー",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error
                );
                return 8;
            }
            // GREP条件
            GrepCond cond = GrepCond.FromText(Settings.Default.Cond_PrevCond);
            // A history count of zero or less turns that history off, so the matching part of the
            // restored condition is cleared.
            if (Settings.Default.CondHistoryCount_Path <= 0) cond.TargetPath = "";
            if (Settings.Default.CondHistoryCount_FileMask <= 0) cond.Filemask = "";
            if (Settings.Default.CondHistoryCount_Keyword <= 0) cond.Keyword.KeywordText = "";

            // 引数処理
            string targetPath = null;
            string keyword = null;
            bool isBatch = false;
            string saveFile = null;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i].StartsWith("/"))
                {
                    string key, value;
                    key = ConfigHelper.ParseKeyAndValue(args[i], ConfigHelper.ParseOption.TRIMQUOTE, out value);
                    key = key.ToLower();

                    if (key == "/s" || key == "/keyword")
                    {
                        // Repeated keyword arguments build one multi-line keyword; two arguments
                        // with values foo and bar give "foo\r\nbar".
                        keyword = (keyword == null ? "" : keyword + "\r\n") + value;
                        cond.Keyword.KeywordText = keyword;
                    }
                    else if (key == "/n" || key == "/filemask")
                    {
                        cond.Filemask = value;
                    }
                    else if (key == "/c" || key == "/cond")
                    {
                        // Replaces the whole condition, so keyword or filemask arguments given
                        // earlier are lost while later ones still apply; argument order matters
                        // here.
                        cond = GrepCond.FromFile(value);
                        if (cond == null)
                        {
                            MessageBox.Show(
                                "検索条件が正しく読み込めませんでした。\nファイル= " + value,
                                "エラー",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Error
                            );
                            return 8;
                        }
                    }
                    // These keys are tested with separate ifs, but each key matches only one
                    // branch.
                    if (key == "/b" || key == "/batch")
                    {
                        isBatch = true;
                        saveFile = value;
                    }
                    if (key == "/trace")
                    {
                        traceLog = true;
                    }
                    if (key == "/reset")
                    {
                        // Returns the settings to their defaults, or with the value "upgrade"
                        // first pulls them from a previous version, then stamps and saves them as
                        // at startup.
                        Settings.Default.Reset();
                        if (value == "upgrade")
                        {
                            try
                            {
                                if (!String.IsNullOrEmpty(Settings.Default.GetPreviousVersion("Version") as string))
                                    Settings.Default.Upgrade();
                            }
                            catch (ConfigurationException) { }
                        }
                        Settings.Default.Version = Application.ProductVersion;
                        Settings.Default.Save();
                    }
                }
                else if (args[i].IndexOf('\\') >= 0)
                {
                    // Any argument without a leading slash that holds a backslash is taken as a
                    // path; C:\a and D:\b give "C:\a;D:\b".
                    targetPath = (targetPath == null ? "" : targetPath + ";") + args[i];
                }
            }

            // バッチ
            if (isBatch)
            {
                GrepResult result = new GrepResult(cond);
                // Command-line paths override the condition's saved path only when at least one
                // was given.
                if (!String.IsNullOrEmpty(targetPath)) cond.TargetPath = targetPath;
                bool isGrepSucceeded = result.DoGrep(ThreadPriority.Highest, null, null, null);

                if (ExportFormatInfo.ExecSave(result, saveFile))
                {
                    return (isGrepSucceeded ? 0 : 4);
                }
                else
                {
                    Console.WriteLine("検索結果出力に失敗しました。");
                    return 8;
                }
            }

            //Clipboard
            var dropList = Clipboard.ContainsFileDropList() && targetPath == null ? Clipboard.GetFileDropList() : null;
            if (dropList != null)
            {
                foreach (string item in dropList)
                {
                    targetPath = (targetPath == null ? "" : targetPath + ";") + item;
                }
            }
            else if (Clipboard.ContainsText())
            {
                string text = Clipboard.GetText();
                // Clipboard text becomes the target when it parses into paths with no errors and
                // no path came from the arguments. Otherwise, single-line text becomes the keyword
                // if none was given, with tabs turned into alternation; "foo\tbar" becomes
                // "foo|bar".
                using (var clipboardPaths = new TargetPathHelper(text))
                {

                    if (targetPath == null && clipboardPaths.TargetPathList.Count > 0 && !clipboardPaths.HasTargetError)
                    {
                        targetPath = clipboardPaths.ToString();
                    }
                    else if (keyword == null && text.IndexOfAny(ConfigHelper.NEWLINE_CHAR) == -1)
                    {
                        cond.Keyword.KeywordText = text.Replace('\t', '|');
                    }
                }
            }

            if (!String.IsNullOrEmpty(targetPath)) cond.TargetPath = targetPath;

            // フォーム表示
            string projectfile = MainForm.isProjectOrCondFile(targetPath) ? targetPath : null;
            mainApplicationContext = new ApplicationContext();
            Form mainForm = new AlnoRio.frm.MainForm(cond, projectfile);

            setMainForm(mainForm);
            Application.Run(mainApplicationContext);
            return 0;
        }

        static void setMainForm(Form form)
        {
            mainApplicationContext.MainForm = form;
            // Every form made main gets this handler, so the role can be handed on again when that
            // form closes.
            form.FormClosed += new FormClosedEventHandler(form_FormClosed);
        }

        static void form_FormClosed(object sender, FormClosedEventArgs e)
        {
            bool closed = false;
            // The first other open form that is not disposed takes over as main form, so the
            // message loop started in Main keeps running.
            foreach (Form item in Application.OpenForms)
            {
                if ((!Object.ReferenceEquals(sender, item)) && (!item.IsDisposed))
                {
                    setMainForm(item);

                    closed = true;
                    break;
                }
            }
            // Settings are saved only when the last form closes.
            if (!closed)
            {
                Settings.Default.Save();
            }
        }

        internal static void Trace(string message)
        {
            if (traceLog) Log("trace", message);
        }

        internal static void TryFileTrace(string filename, string filetext)
        {
            // Overwrites the named file in the log directory, and only when tracing is on.
            if (traceLog)
                using (StreamWriter writer = new StreamWriter(getLogFileDir() + "\\" + filename, false))
                {
                    writer.WriteLine(filetext);
                    writer.Close();
                }
        }

        internal static void LogError(Exception ex)
        {
            // A null exception leaves a null trace; the slicing below then throws and the catch
            // keeps the defaults.
            string st = (ex != null ? ex.StackTrace : null);
            string errorPos = "不明";
            string errParent = "";
            try
            {
                // Finds the first stack frame inside the program's own namespace and takes that
                // line as the error position.
                int p = st.IndexOf(typeof(Program).Namespace + ".");
                int q = st.IndexOf(Environment.NewLine, p);
                if (q == -1) q = st.Length;
                errorPos = st.Substring(p, q - p);

                // Steps back over line breaks to pick up the trace line just before that frame as
                // context; any failure while slicing leaves errParent empty.
                q = st.LastIndexOf(Environment.NewLine, q);
                p = st.LastIndexOf(Environment.NewLine, q);
                if (p == -1) p = 0;
                errParent = " →" + st.Substring(p, q - p).Trim(new char[] { '\r', '\n', ' ' });
            }
            catch (Exception) { }
            if (ex != null)
                Log("error", ex.GetType().FullName + "\t" + ex.Message + "\t" + ex.Source + Environment.NewLine + ex.StackTrace + Environment.NewLine);

            // Yes lets the program go on after the error; No ends the process with exit code 1.
            if (MessageBox.Show(
                "内部エラーが発生しました。\n（ご迷惑をおかけします。よろしければバグ報告をお寄せください）\n\n"
                + "エラー内容：" + (ex == null ? "（不明）" : ex.Message) + "\n"
                + "エラー箇所：" + errorPos + errParent + "\n\n"
                + "「" + Application.ProductName + "」を続行しますか？"
                ,
                Application.ProductName + "エラー",
                MessageBoxButtons.YesNo,
                MessageBoxIcon.Error
            ) == DialogResult.No)
            {
                Environment.Exit(1);
            }
        }

        internal static void Log(string type, string message)
        {
            // Each entry is timestamp, product with version, type and message, all tab-separated.
            string line = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.fff")
                + "\t[" + Application.ProductName + "(" + Application.ProductVersion + ")]\t" + type + "\t" + message;

            try
            {
                // Appends to a file named after the type, so "error" goes to errorlog.txt and
                // "trace" to tracelog.txt; I/O errors are dropped so that logging cannot raise a
                // new error.
                using (StreamWriter writer = new StreamWriter(getLogFileDir() + "\\" + type + "log.txt", true))
                {
                    writer.WriteLine(line);
                    writer.Close();
                }
            }
            catch (IOException) { }
        }

        private static string getLogFileDir()
        {
            string dir = Path.GetDirectoryName(Application.ExecutablePath);

            try
            {
                // Prefers a per-user folder under local application data, named after the
                // executable and created when missing; if that fails, the executable's own
                // directory is used.
                string userDir = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)
                    + "\\" + Path.GetFileNameWithoutExtension(Application.ExecutablePath);
                if (!Directory.Exists(userDir)) Directory.CreateDirectory(userDir);
                dir = userDir;
            }
            catch (Exception) { }

            return dir;
        }
    }
}
