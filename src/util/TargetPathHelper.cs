/*
 * Holds the search targets, files and folders, parsed from a path string and kept in a SortedList
 * ordered by SortUtil.PathSort keys. SetTargetPath, the two dialog methods and
 * ValidateTargetPathTiny all pass text to appendTargetPath. That method splits the text into
 * paths, resolves each one's drive, UNC or current-drive root, and hands the remaining segments to
 * inspect, which walks them level by level with wildcard matching. ToString writes the list back
 * in the same ';' and '|' format that appendTargetPath reads. HasTargetError is shared state:
 * parsing sets it on any unresolved part, and inspect may clear it again after a wildcard match.
 * Directory lookups are cached between calls for up to a minute, but SetTargetPath always starts
 * with an empty cache.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Windows.Forms;

using AlnoRio.file;

namespace AlnoRio.util
{
    internal class TargetPathHelper : IDisposable
    {
        /// <summary>
        /// Milliseconds that a filled pathCacheMap stays usable after the previous parse.
        /// </summary>
        private const int pathMapExpireTimeout = 60000;  //60s

        internal static readonly char[] PATH_SEPARATOR = { ';', '\r', '\n', '\t' };  //ini: Valueは基本的にダブルコーテーションで囲う事としているので、"\""で分割しない
        internal static readonly char[] DIRECTORY_SEPARATOR = { '\\', '/' };
        
        /// <summary>
        /// Separates several entry names inside one path segment, as in a.cs|b.cs.
        /// </summary>
        private static readonly char[] FILEENTRY_SEPARATOR = { '|', };
        

        /// <summary>
        /// Replaced wholesale by InitTargetPaths, so a caller holding the list from TargetPathList
        /// keeps the old instance after a reset.
        /// </summary>
        private SortedList<string, FileSystemInfo> targetPaths;

        internal SortedList<string, FileSystemInfo> TargetPathList
        {
            get
            {
                return targetPaths;
            }
        }

        /// <summary>
        /// Set when any path, segment or entry could not be resolved during the last parse;
        /// SetTargetPath and ValidateTargetPathTiny clear it before parsing.
        /// </summary>
        internal bool HasTargetError
        {
            get;
            set;
        }

        /// <summary>
        /// Both counts are recomputed on every read by walking all values.
        /// </summary>
        internal int TargetFolderCount
        {
            get
            {
                int cnt = 0;
                foreach (var fsi in targetPaths.Values)
                {
                    if (fsi is DirectoryInfo)
                    {
                        cnt++;
                    }
                }
                return cnt;
            }
        }

        internal int TargetFileCount
        {
            get
            {
                int cnt = 0;
                foreach (var fsi in targetPaths.Values)
                {
                    if (fsi is FileInfo)
                    {
                        cnt++;
                    }
                }
                return cnt;
            }
        }

        internal string PathRoot
        {
            get
            {
                if (targetPaths.Count == 0)
                {
                    return "";
                }
                // Because the list is sorted, the first and last entries are enough: walking both
                // up until they meet gives the deepest folder they share. Example: if the first
                // target D:\a\x.txt exists as a file, start becomes D:\a. With a last target of
                // D:\b\c, both sides climb until they are D:\, which is returned as D:\.
                string start = targetPaths.Values[0].FullName;
                string finish = targetPaths.Values[targetPaths.Count - 1].FullName;
                if (File.Exists(start))
                {
                    start = Path.GetDirectoryName(start);
                }

                try
                {
                    //C# > "d:\start\xxx" > "d:\finish\abc" > "d:\finish\abc\zzz" > "d:\start\xxx\aaa"...
                    while (start != finish)
                    {
                        if (start.CompareTo(finish) > 0)
                        {
                            start = Path.GetDirectoryName(start);
                        }
                        else
                        {
                            finish = Path.GetDirectoryName(finish);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // An exception while walking up is only logged, and whatever start then holds
                    // is used; a null start gives "".
                    System.Diagnostics.Debug.WriteLine(ex);
                }
                if (start != null)
                {
                    return start.TrimEnd(new char[] { '\\' }) + "\\";
                }
                return "";
            }
        }

        /// <summary>
        /// Starts with an empty list; a null or empty string leaves it empty.
        /// </summary>
        internal TargetPathHelper(string targetPathString)
        {
            InitTargetPaths();

            if (!string.IsNullOrEmpty(targetPathString))
            {
                SetTargetPath(targetPathString, false);
            }
        }

        /// <summary>
        /// Roots, whose FullName ends in a backslash, are written alone. Other targets are grouped
        /// by parent folder as folder\name|name, with groups separated by ';' and folder names
        /// ending in '\'. Only consecutive entries with the same parent share a group. Example:
        /// C:\a\x.txt, C:\a\y.txt and folder C:\a\sub become C:\a\x.txt|y.txt|sub\.
        /// </summary>
        public override string ToString()
        {
            var buf = new StringBuilder();
            string upPath = null;
            foreach (FileSystemInfo fsi in targetPaths.Values)
            {
                if (fsi.FullName.EndsWith("\\"))
                {
                    if (buf.Length > 0)
                    {
                        buf.Append(';');
                    }
                    buf.Append(fsi.FullName);
                }
                else
                {
                    string curPath = Path.GetDirectoryName(fsi.FullName.TrimEnd(new char[] { '\\' }));
                    if (upPath != curPath)
                    {
                        upPath = curPath;
                        if (buf.Length > 0)
                        {
                            buf.Append(';');
                        }
                        buf.Append(curPath.TrimEnd(new char[] { '\\' }) + "\\");
                    }
                    else
                    {
                        buf.Append('|');
                    }
                    buf.Append(fsi.Name);

                    if (fsi is DirectoryInfo)
                    {
                        buf.Append('\\');
                    }
                }
            }
            return buf.ToString();
        }

        #region IDisposable メンバ

        public void Dispose()
        {
        }

        #endregion

        
        #region For TargetDir

        /// <summary>
        /// ディレクトリ選択ダイアログを開き、フォルダパスを取得する。
        /// 取得したパスを<see cref="SetTargetPath"/>で取得する。
        /// </summary>
        /// <param name="append">true:パス追加 / false:パス置換</param>
        /// <returns>true:正常終了</returns>
        internal bool OpenTargetFolderSelectDialog(bool append)
        {
            // The dialog opens at PathRoot, and the chosen folder goes through SetTargetPath like
            // typed text.
            using (var fbd = new FolderBrowserDialog())
            {
                fbd.Description = append ? "[追加]検索対象フォルダ選択" : "検索対象フォルダ選択";
                fbd.SelectedPath = PathRoot;
                fbd.ShowNewFolderButton = false;

                if (fbd.ShowDialog() == DialogResult.OK)
                {
                    return SetTargetPath(fbd.SelectedPath, append);
                }
            }
            return false;
        }

        /// <summary>
        /// ファイル選択ダイアログを開き、ファイルパスを取得する。
        /// 取得したパスを<see cref="SetTargetPath"/>で取得する。
        /// </summary>
        /// <param name="append">true:パス追加 / false:パス置換</param>
        /// <returns>true:正常終了</returns>
        internal bool OpenTargetFileSelectDialog(bool append)
        {
            using (var ofd = new OpenFileDialog())
            {
                ofd.Title = append ? "[追加]検索対象ファイル選択" : "検索対象ファイル選択";
                ofd.InitialDirectory = PathRoot;
                // The name is prefilled only when exactly one target exists.
                if (targetPaths.Count == 1)
                {
                    ofd.FileName = targetPaths.Values[0].Name;
                }
                ofd.RestoreDirectory = true;
                ofd.Multiselect = true;
                // Existence checks are off, so names the dialog cannot confirm still reach
                // SetTargetPath, which resolves them itself.
                ofd.CheckFileExists = false;
                ofd.CheckPathExists = false;

                if (ofd.ShowDialog() == DialogResult.OK)
                {
                    // '\n' is one of PATH_SEPARATOR, so each selected file becomes its own path.
                    return SetTargetPath(string.Join("\n", ofd.FileNames), append);
                }
            }
            return false;
        }

        /// <summary>
        /// 入力されたパスを検索対象に適用する。
        /// 正規表現を使った複数パスのインスペクションもここで行う。
        /// </summary>
        /// <param name="pathStr">検索対象パス</param>
        /// <param name="append">true:パス追加 / false:パス置換</param>
        /// <returns>true:正常終了</returns>
        internal bool SetTargetPath(string pathStr, bool append)
        {
            // Setting the tick to now makes appendTargetPath treat the cache as expired, so every
            // SetTargetPath call resolves paths afresh.
            pathMapExpireTick = Environment.TickCount;

            if (!append)
            {
                InitTargetPaths();
            }
            HasTargetError = false;
            return appendTargetPath(pathStr);
        }

        /// <summary>
        /// 入力されたパスを取得した結果、パスが有効でかつパスに修正が入ったかを返す
        /// </summary>
        /// <param name="pathStr"></param>
        /// <returns></returns>
        internal bool ValidateTargetPathTiny(string pathStr)
        {
            // Reparses pathStr in place of the current targets. Returns true only when something
            // was added and the serialized list differs from before. The cache tick is left alone,
            // so lookups from the last minute are reused.
            string orgTargetPaths = ToString();

            InitTargetPaths();
            HasTargetError = false;
            bool isAppended = appendTargetPath(pathStr);

            return isAppended && orgTargetPaths != ToString();
        }

        /// <summary>
        /// 入力されたパスを検索対象に追加する。
        /// 正規表現を使った複数パスのインスペクションもここで行う。
        /// </summary>
        /// <param name="pathStr"></param>
        /// <returns></returns>
        private bool appendTargetPath(string pathStr)
        {
            bool isAppended = false;
            // Subtraction wraps along with TickCount, so the test holds once the stored expiry has
            // passed; each parse then pushes the expiry another minute ahead.
            if (Environment.TickCount - pathMapExpireTick >= 0)
            {
                pathCacheMap.Clear();
            }
            pathMapExpireTick = Environment.TickCount + pathMapExpireTimeout; //Expire time from now

            // Per-call cache of resolved roots, including null for roots that do not exist, so a
            // repeated root is checked only once.
            var rootDirCache = new Dictionary<string, DirectoryInfo>();

            foreach (var path in pathStr.Split(PATH_SEPARATOR, StringSplitOptions.RemoveEmptyEntries))
            {
                // An escaped \| becomes a plain |, and the path is then cut at both slash kinds.
                // Example: C:\src\a.cs|b.cs gives "C:", "src", "a.cs|b.cs", with root C:\ and
                // inspection starting at index 1.
                string[] splittedPath = path.Replace("\\|", "|").Split(DIRECTORY_SEPARATOR, StringSplitOptions.RemoveEmptyEntries);
                string dirPath = null;
                int entry = 0;
                if (splittedPath.Length >= 1 && splittedPath[0].EndsWith(":")) // "C:"
                {
                    dirPath = splittedPath[0].ToUpper() + "\\";
                    entry = 1;
                }
                else if (splittedPath.Length >= 2 && (path.StartsWith("\\\\") || path.StartsWith("//"))) // "\\\\" or "//"
                {
                    // UNC form \\server\share: the first two parts form the lowercased root, and
                    // inspection starts after them.
                    dirPath = "\\\\" + splittedPath[0].ToLower() + "\\" + splittedPath[1].ToLower() + "\\";
                    entry = 2;
                }
                else if (splittedPath.Length > 0 && (path.StartsWith("\\") || path.StartsWith("/"))) // "\" or "/"
                {
                    // A path starting with a single '\' or '/' is resolved against the root of the
                    // current directory.
                    dirPath = Path.GetPathRoot(Directory.GetCurrentDirectory()).ToUpper();
                    // Nothing was consumed as the root, so every part is inspected below the
                    // current drive's root.
                    entry = 0;
                }

                // A path matching none of the three forms, such as a relative one, leaves dirPath
                // null and is counted as an error below.
                DirectoryInfo rootDir = null;
                if (dirPath != null && !rootDirCache.TryGetValue(dirPath, out rootDir))
                {
                    try
                    {
                        rootDir = new DirectoryInfo(dirPath);
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Debug.WriteLine(ex);
                    }
                    if (rootDir != null && !rootDir.Exists)
                    {
                        rootDir = null;
                    }
                    rootDirCache.Add(dirPath, rootDir);
                }

                if (rootDir != null)
                {
                    if (splittedPath.Length > entry)
                    {
                        if (inspect(rootDir, splittedPath, entry))
                        {
                            isAppended = true;
                        }
                        else
                        {
                            HasTargetError = true;
                        }
                    }
                    else
                    {
                        // A bare root such as C:\ is stored directly under its lowercased root
                        // path.
                        targetPaths[dirPath.ToLower()] = rootDir;
                        isAppended = true;
                    }
                }
                else
                {
                    HasTargetError = true;
                }
            }
            return isAppended;
        }

        /// <summary>
        /// Maps a lowercased parent\entry to the infos that lookup returned; only non-wildcard hits
        /// are stored.
        /// </summary>
        private Dictionary<string, FileSystemInfo[]> pathCacheMap = new Dictionary<string, FileSystemInfo[]>();
        private int pathMapExpireTick = Environment.TickCount;

        /// <summary>
        /// Resolves segment nestDepth below parent one '|'-separated entry at a time. It recurses
        /// into matched folders until the last segment, where matches become targets, and returns
        /// true if any target was added.
        /// </summary>
        private bool inspect(DirectoryInfo parent, string[] splitedPath, int nestDepth)
        {
            bool isAppended = false;

            string[] pathEntry = splitedPath[nestDepth].Split(FILEENTRY_SEPARATOR, StringSplitOptions.RemoveEmptyEntries);

            foreach (string entryName in pathEntry)
            {
                string keyPath = parent.FullName.ToLower() + "\\" + entryName.ToLower();
                // '?' or '*' makes the entry a wildcard pattern for GetFileSystemInfos; such
                // results are not cached.
                bool isRegex = (entryName.IndexOf('?') > -1 || entryName.IndexOf('*') > -1);

                FileSystemInfo[] infos = null;
                if (!pathCacheMap.TryGetValue(keyPath, out infos))
                {
                    try
                    {
                        infos = parent.GetFileSystemInfos(entryName);
                    }
                    catch (UnauthorizedAccessException)
                    {
                        //ワイルドカードなし＆管理者フォルダ
                        if (Directory.Exists(keyPath))
                        {
                            // When listing is denied, a plain name is still accepted if it exists
                            // as a folder or a file.
                            infos = new FileSystemInfo[] { new DirectoryInfo(parent.FullName + "\\" + entryName) };
                        }
                        else if (File.Exists(keyPath))
                        {
                            infos = new FileSystemInfo[] { new FileInfo(parent.FullName + "\\" + entryName) };
                        }
                    }
                    catch (DirectoryNotFoundException)
                    {
                        //GetFileSystemInfos前にdirExists判定すると、無駄が多くなるのでcatchで制御する
                        pathCacheMap.Remove(parent.FullName.ToLower());
                        System.Diagnostics.Debug.WriteLine(">> not found dir:" + parent.FullName.ToLower());
                    }
                    catch (Exception ex)
                    {
                        // Other failures leave infos null, which counts as no match below.
                        System.Diagnostics.Debug.WriteLine(ex);
                    }
                    //キャッシュは正規表現未使用なら保存する
                    if (infos != null && infos.Length > 0 && !isRegex)
                    {
                        pathCacheMap.Add(keyPath, infos);
                    }
                }

                if (infos != null && infos.Length > 0)
                {
                    //正規表現＆等値パスが含まれる場合＆等値は解決済　は文法エラー（ヒットなし）
                    bool isRegexError = isRegex && !HasTargetError;

                    //再帰 or 登録のどちらか一方のチェックがヒットすればfalseを返却する
                    bool isEntriedPath = false;
                    // More segments remain, so only folders can be descended; a file at this level
                    // sets the error flag.
                    if (nestDepth + 1 < splitedPath.Length)
                    {
                        foreach (var sub in infos)
                        {
                            if (sub is DirectoryInfo)
                            {
                                isEntriedPath |= inspect((DirectoryInfo)sub, splitedPath, nestDepth + 1);
                            }
                            else //│Rule: file|dir|file
                            {
                                HasTargetError = true;
                            }
                        }
                    }
                    else
                    {
                        foreach (var item in infos)
                        {
                            var target = item;
                            // An entry accepted by ShortcutFile.IsShortcutFile is replaced by the
                            // folder or file at the path from ShortcutFile.ToRealPath. It is
                            // dropped when that path exists as neither.
                            if (item is FileInfo && ShortcutFile.IsShortcutFile(item.Name))
                            {
                                string toRealPath = ShortcutFile.ToRealPath(item.FullName);
                                if (Directory.Exists(toRealPath))
                                {
                                    target = new DirectoryInfo(toRealPath);
                                }
                                else if (File.Exists(toRealPath))
                                {
                                    target = new FileInfo(toRealPath);
                                }
                                else
                                {
                                    target = null;
                                }
                            }

                            if (target != null && target.Exists)
                            {
                                // Keyed with PathSort.GetKey, so adding the same target twice
                                // replaces the entry instead of duplicating it.
                                targetPaths[SortUtil.PathSort.GetKey(target.FullName, target is DirectoryInfo)] = target;
                                isEntriedPath = true;
                            }
                            else
                            {
                                //短いパスが重複登録されていた場合はここを通る
                                //（ただし短いパスで存在するのは情報の重複解消のため）
                                HasTargetError = true;
                            }
                        }
                    }
                    isAppended |= isEntriedPath;

                    // For a wildcard entry reached while the flag was clear, errors raised inside
                    // it are dropped once it has added at least one target. A pattern that also
                    // matches some unusable items is therefore not reported.
                    if (isRegexError)
                    {
                        if (isEntriedPath && HasTargetError)
                        {
                            HasTargetError = false;
                        }
                    }
                }
                else
                {
                    // An entry with no match sets the error flag but does not stop the remaining
                    // entries.
                    HasTargetError = true;
                }
            }
            return isAppended;
        }

        private void InitTargetPaths()
        {
            // Passing false sorts a folder's files before its subfolders.
            targetPaths = new SortedList<string, FileSystemInfo>(new SortUtil.PathSort.Comparer(false));
        }
        #endregion
    }
}
