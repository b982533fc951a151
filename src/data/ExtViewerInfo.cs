/*
 * Describes each external program that files or matches can be opened with. The executable path
 * and the command-line options are read from application settings through delegates on every use,
 * so edited settings take effect without rebuilding the objects. Menu items built here call back
 * with either the viewer itself or its path and option string. Open builds a command line from the
 * base option, optional row and column arguments and the quoted file name, then launches it
 * through FileOpenUtil. The icon is cached against the path it was read from and is reread when
 * that setting changes. ALLDef registers six viewers by position and leaves out WindowsDefault, so
 * those six instances are constructed before the array is built.
 */
using AlnoRio.util;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace AlnoRio.data
{
    /// <summary>
    /// 外部ビューアを定義したデータストアです。
    /// </summary>
    internal class ExtViewerInfo : BaseCode
    {
        /// <summary>
        /// Returns one setting value. Storing delegates instead of values means each call sees the
        /// current value in Properties.Settings.
        /// </summary>
        private delegate string GetSetting();

        /// <summary>
        /// Getters for the path, base option, row option and column option. All four are null for
        /// WindowsDefault, and Open tests getViewerPath for null before it uses any of them.
        /// </summary>
        private readonly GetSetting getViewerPath;
        private readonly GetSetting getViewerOption;
        private readonly GetSetting getViewerRowOption;
        private readonly GetSetting getViewerColOption;

        /// <summary>
        /// The cached icon and the path it was read from. GetIcon compares the current setting with
        /// viewerPath to decide whether iconImage is still valid.
        /// </summary>
        private volatile Image iconImage = null;
        private volatile string viewerPath = null;

        private ExtViewerInfo(string name, GetSetting viewerPath, GetSetting viewerOption, GetSetting viewerRowOption, GetSetting viewerColOption)
            : base(name)
        {
            this.getViewerPath = viewerPath;
            this.getViewerOption = viewerOption;
            this.getViewerRowOption = viewerRowOption;
            this.getViewerColOption = viewerColOption;
        }

        /// <summary>
        /// コンストラクタで指定した外部ビューアが利用可能かどうかを返します
        /// </summary>
        /// <returns>外部ビューアが設定されている場合はtrue</returns>
        internal bool IsEnable()
        {
            // The path is read fresh from settings on each call, so the result can change between
            // calls.
            return FileOpenUtil.IsViewerExeOK(getViewerPath());
        }

        /// <summary>
        /// 外部ビューアからファイルを開くためのメニューを作成し、そのイベントを登録して返します
        /// </summary>
        /// <param name="callback">外部ビューアで開くためのデリゲート</param>
        /// <returns>メニュー</returns>
        internal ToolStripMenuItem CreateMenuItem(FileOpenUtil.ClickViewerCallback callback)
        {
            // The label is the name plus an access key, and the shortcut is Ctrl+N, where N is the
            // viewer's position in ALLDef plus one. For Text1 at index 0 this gives "(&1)" and
            // "Ctrl+1".
            return UIUtil.createMenuItem(Name + "(&" + (ALLDef.GetIndex(Name) + 1) + ")", GetIcon(),
                System.IO.Path.GetFileNameWithoutExtension(getViewerPath()) + "で開きます。",
                delegate(object sender, EventArgs e)
                {
                    // Passes the viewer object itself, unlike the send-to overload, which passes
                    // only its settings.
                    callback(this);
                },
                "Ctrl+" + (ALLDef.GetIndex(Name) + 1)
            );
        }

        /// <summary>
        /// 外部ビューアにファイルを送るメニューを作成し、そのイベントを登録して返します
        /// </summary>
        /// <param name="callback">「送る」指定のデリゲート</param>
        /// <returns>メニュー</returns>
        internal ToolStripMenuItem CreateMenuItem(FileOpenUtil.ClickSendToCallback callback)
        {
            // Uses the same label and icon as the other overload but registers no shortcut key.
            return UIUtil.createMenuItem(Name + "(&" + (ALLDef.GetIndex(Name) + 1) + ")", GetIcon(),
                System.IO.Path.GetFileNameWithoutExtension(getViewerPath()) + "で開きます。",
                delegate(object sender, EventArgs e)
                {
                    // The path and option are read when the item is clicked, not when the menu is
                    // built.
                    callback(getViewerPath(), getViewerOption());
                }
            );
        }

        /// <summary>
        /// 外部ビューア名を返します
        /// </summary>
        /// <returns>外部ビューアが省略されている場合は「未設定」、外部ビューアが設定されている場合は外部ビューアの拡張子を除いたファイル名</returns>
        internal string GetExeName()
        {
            // A viewer that fails the executable check reports the placeholder text instead of a
            // file name.
            if (!IsEnable())
            {
                return "未設定";
            }
            return System.IO.Path.GetFileNameWithoutExtension(getViewerPath());
        }

        /// <summary>
        /// 外部ビューアのExeファイルを読み込んでキャッシュさせます
        /// </summary>
        internal bool CacheExeFile()
        {
            if (IsEnable())
            {
                try
                {
                    Program.Trace("ExtViewerInfo.CacheExeFile() reading " + Name);
                    // The bytes are discarded. The read only decides the return value: true when
                    // the whole file could be read, and false for any exception or an unusable
                    // viewer.
                    System.IO.File.ReadAllBytes(getViewerPath());

                    return true;
                }
                catch (System.Exception) { }

            }

            return false;
        }

        /// <summary>
        /// 外部ビューアのアイコンをビットマップで返し、外部ビューアの変更があった場合は自動的にアイコンの取得しなおしを行います
        /// </summary>
        /// <returns>アイコンのビットマップ</returns>
        internal Image GetIcon()
        {
            if (IsEnable())
            {
                var currPath = getViewerPath();
                // The cached icon is reused only while the setting still names the same path. A
                // changed path or a missing icon triggers a reread.
                if (currPath == viewerPath && iconImage != null)
                {
                    return iconImage;
                }
                Program.Trace("ExtViewerInfo.GetIcon() reading " + Name);
                // The new icon and its path replace the cache together for the next call.
                iconImage = FileOpenUtil.getFileIcon(currPath);
                viewerPath = currPath;
                return iconImage;
            }
            // An unusable viewer gets no icon, and the cache is left untouched.
            return null;
        }

        // 〜ファイルを開け〜

        /// <summary>
        /// 外部ビューアでファイルを開きます
        /// </summary>
        /// <param name="file">ファイル情報</param>
        internal bool Open(FoundFile file)
        {
            // Passing row and column 0 suppresses the position options in the three-argument
            // overload.
            return Open(file.FileInfo.FullName, 0, 0);
        }
        /// <summary>
        /// 外部ビューアでファイルを開きます
        /// </summary>
        /// <param name="match">ファイルと行情報</param>
        internal bool Open(FoundMatch match)
        {
            // ColumnPos is shifted by one, so a ColumnPos of 0 becomes column 1 and still passes
            // the col > 0 test. LineNo is passed unchanged.
            return Open(match.File.FileInfo.FullName, match.LineNo, match.ColumnPos + 1);
        }
        /// <summary>
        /// 外部ビューアでファイルを開きます
        /// </summary>
        /// <param name="filename">ファイルパス</param>
        /// <param name="row">開く行番号</param>
        /// <param name="col">開く列番号</param>
        /// <returns>成功時はtrue</returns>
        internal bool Open(string filename, int row, int col)
        {
            // Only WindowsDefault has no path getter. In that case the file itself is handed to
            // execApp with empty arguments.
            if (getViewerPath == null)
            {
                return FileOpenUtil.execApp(filename, "");
            }
            if (IsEnable())
            {

                // A null or empty option setting starts from an empty string, so the appends below
                // always operate on a string.
                var viewerOption = String.IsNullOrEmpty(getViewerOption()) ? "" : getViewerOption();

                // The column option is added only inside the row branch, so a column without a row
                // never reaches the command line.
                if (row > 0 && !String.IsNullOrEmpty(getViewerRowOption()))
                {
                    viewerOption += " " + getViewerRowOption() + row;
                    var colOption = getViewerColOption();
                    if (col > 0 && !String.IsNullOrEmpty(colOption))
                    {
                        // A column option that starts with a comma is attached without a space.
                        // For example, base option "", row option "+" and column option "," with
                        // row 12 and col 5 give " +12,5".
                        viewerOption += (colOption.StartsWith(",") ? "" : " ") + colOption + col;
                    }
                }

                // Every "%1" in the assembled options is replaced by the quoted file name.
                if (viewerOption.Contains("%1"))
                {
                    viewerOption = viewerOption.Replace("%1", "\"" + filename + "\"");
                }
                else
                {
                    // The quoted file name is appended only when no "%1" took it.
                    viewerOption += " \"" + filename + "\"";
                }

                return FileOpenUtil.execApp(getViewerPath(), viewerOption
                );
            }

            // A viewer that fails the executable check falls back to notepad.exe in the system
            // folder, passing the quoted file name.
            return FileOpenUtil.execApp(
                Environment.GetFolderPath(Environment.SpecialFolder.System) + @"\notepad.exe",
                " \"" + filename + "\""
            );
        }

        /// <summary>テキストビューア１</summary>
        internal static readonly ExtViewerInfo Text1 = new ExtViewerInfo("テキストビューア",
            () => Properties.Settings.Default.Viewer_Text_Path,
            () => Properties.Settings.Default.Viewer_Text_Option,
            () => Properties.Settings.Default.Viewer_Text_RowOption,
            () => Properties.Settings.Default.Viewer_Text_ColumnOption);

        /// <summary>テキストビューア２</summary>
        internal static readonly ExtViewerInfo Text2 = new ExtViewerInfo("テキストビューアその2",
            () => Properties.Settings.Default.Viewer_Text2_Path,
            () => Properties.Settings.Default.Viewer_Text2_Option,
            () => Properties.Settings.Default.Viewer_Text2_RowOption,
            () => Properties.Settings.Default.Viewer_Text2_ColumnOption);

        /// <summary>テキストビューア３</summary>
        internal static readonly ExtViewerInfo Text3 = new ExtViewerInfo("テキストビューアその3",
            () => Properties.Settings.Default.Viewer_Text3_Path,
            () => Properties.Settings.Default.Viewer_Text3_Option,
            () => Properties.Settings.Default.Viewer_Text3_RowOption,
            () => Properties.Settings.Default.Viewer_Text3_ColumnOption);

        /// <summary>バイナリビューア</summary>
        internal static readonly ExtViewerInfo Binary = new ExtViewerInfo("バイナリビューア",
            () => Properties.Settings.Default.Viewer_Binary_Path,
            () => Properties.Settings.Default.Viewer_Binary_Option,
            () => "",
            () => "");

        /// <summary>画像ビューア</summary>
        internal static readonly ExtViewerInfo Image = new ExtViewerInfo("画像ビューア",
            () => Properties.Settings.Default.Viewer_Image_Path,
            () => Properties.Settings.Default.Viewer_Image_Option,
            () => "",
            () => "");

        /// <summary>Zipアーカイバビューア</summary>
        internal static readonly ExtViewerInfo Zip = new ExtViewerInfo("Zipアーカイバ",
            () => Properties.Settings.Default.Viewer_Zip_Path,
            () => Properties.Settings.Default.Viewer_Zip_Option,
            () => "",
            () => "");

        /// <summary>Windows標準の関連付けで開くビューア</summary>
        internal static readonly ExtViewerInfo WindowsDefault = new ExtViewerInfo(null, null, null, null, null);

        /// <summary>
        /// 外部ビューア情報のオブジェクトマップです
        /// </summary>
        internal static readonly Def<ExtViewerInfo> ALLDef = new Def<ExtViewerInfo>(new ExtViewerInfo[] {
            Text1, Text2, Text3, Binary, Image, Zip
        });
    }
}
