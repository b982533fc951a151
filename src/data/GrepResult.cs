/*
 * Holds the condition, counters, found files and matches of one folder scan or keyword search, and
 * runs that work either inline or on a new thread. DoGrep or DoScan claims the instance by
 * swapping its status away from INIT, then builds a nested Executor that walks the target files
 * and folders, reads each kept file and passes its text to a grep object, filling Files, Matches
 * and the counters of this object. The walk calls checkScreenUpdate often, which throws to stop it
 * when Abort or Dispose has set the shared aborted flag or when the screen callback returns false.
 * StatusText and createExportItem turn the counters and the condition into display and export
 * text, and each instance supports only one run.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;

using AlnoRio.file;
using AlnoRio.grep;
using AlnoRio.util;

namespace AlnoRio.data
{
    //==========================================================
    // メインクラス
    public class GrepResult : IDisposable
    {
        /// <summary>
        /// Called once when the Executor is built and then at most about once a second during the
        /// walk; returning false there ends the run as an abort.
        /// </summary>
        internal delegate bool UpdateScreenCallback(GrepResult result);
        /// <summary>
        /// Receives the result once a DoGrep run ends, after the status has already been set to
        /// complete or aborted.
        /// </summary>
        internal delegate void TerminateCallback(GrepResult result);

        #region  カプセル化されているプロパティ
        /// <summary>
        /// Claimed from INIT with Interlocked.CompareExchange and later written by the worker
        /// thread; volatile so a UI thread reading StatusText or InProgress sees the newest state.
        /// </summary>
        private volatile Status status;     //== 内部ステータスの保持
        /// <summary>
        /// Set only by DoScan, so the export shows the pre-scan mode instead of the search mode
        /// name.
        /// </summary>
        private bool    isScanOnly;         //== 走査のみかどうか
        /// <summary>
        /// Set by Abort, Dispose or a failed Executor run; the worker reads it in checkScreenUpdate
        /// and throws AbortException when it is true.
        /// </summary>
        private volatile bool aborted;      //== 中断状態

        internal GrepCond Cond { get; private set; }               //== 条件
        internal DateTime StartDateTime { get; private set; }      //== 検索開始日時
        internal DateTime EndDateTime { get; private set; }        //== 検索終了日時
        internal string   BasePath { get; private set; }           //== 共通起点パス
        /// <summary>
        /// Keyed by FoundFile.GetSortKey; scan(FileInfo) checks the key first, so a file reached
        /// twice is recorded and counted once.
        /// </summary>
        internal SortedList<string, FoundFile>  Files { get; set; }      //== 検索結果
        internal SortedList<string, FoundMatch> Matches { get; set; }    //== 一致行リスト
        internal int TotalFolderCount { get; private set; }        //== 対象フォルダ総数
        /// <summary>
        /// FoundFolderCount counts folders actually entered, while TotalFolderCount also counts
        /// folders rejected by the filters, so the two differ whenever a folder was excluded.
        /// </summary>
        internal int FoundFolderCount { get; private set; }        //== 走査済フォルダ総数
        internal bool HasSkippedFolder { get; private set; }        //== スキップフォルダ有り？
        /// <summary>
        /// Counts kept files plus files rejected by the name filters, so it can exceed Files.Count.
        /// </summary>
        internal int TotalFileCount { get; private set; }          //== 検索ファイル総数
        /// <summary>
        /// During DoScan's pre-read phase this counter holds the number of files read instead of
        /// files with matches.
        /// </summary>
        internal int MatchFileCount { get; private set; }          //== マッチングファイル総数
        internal long TotalBytes { get; private set; }              //== 総ファイルサイズ
        internal string Message { get; private set; }               //== 中断等のステータス情報

        /// <summary>
        /// ステータス行の出力用文字列
        /// </summary>
        internal string StatusText
        {
            get
            {
                // For example, with 1,234 matches in 56 files, 800 kept of 1,000 files seen and 30
                // of 35 folders with a skip, the text reads status, match label, 1,234件(56ファイル),
                // 800/1,000ファイル, 30/35(?)フォルダ and the byte total.
                StringBuilder buf = 
                    new StringBuilder(status.Name);

                // 一致行／ファイル総数情報
                if (Matches.Count > 0 || status == Status.GREP_COMPLETE)
                {
                    // The match part shows when any match exists or the grep completed, so a
                    // finished search with no hits still shows 0件.
                    buf.Append('　');
                    buf.Append(Cond.GrepMode.MatchName);
                    buf.Append(':');
                    buf.Append(Matches.Count.ToString("#,##0"));
                    buf.Append("件");
                }
                if (MatchFileCount > 0)
                {
                    buf.Append("(");
                    buf.Append(MatchFileCount.ToString("#,##0"));
                    buf.Append("ファイル)");
                }
                buf.Append('　');

                // ファイル数情報
                int foundFileCount = Files.Count;
                int totalFileCount = TotalFileCount;
                if (totalFileCount > 0)
                {
                    buf.Append(foundFileCount.ToString("#,##0"));
                    // Both numbers appear only when filters rejected files; when every seen file
                    // was kept a single count is shown.
                    if (totalFileCount != foundFileCount)
                    {
                        buf.Append("/");
                        buf.Append(totalFileCount.ToString("#,##0"));
                    }
                    buf.Append("ファイル　");
                }

                // フォルダ数情報
                if (TotalFolderCount > 0)
                {
                    buf.Append(FoundFolderCount.ToString("#,##0"));
                    if (TotalFolderCount != FoundFolderCount)
                    {
                        buf.Append("/");
                        buf.Append(TotalFolderCount.ToString("#,##0"));
                    }
                    // The (?) mark appears when a folder could not be listed or was excluded by a
                    // filter or the hidden setting.
                    if (HasSkippedFolder)
                    {
                        buf.Append("(?)");
                    }
                    buf.Append("フォルダ　");
                }

                // サイズ情報
                if (TotalBytes > 0)
                {
                    // The #,##0 format groups thousands, so 1234567 bytes prints as 1,234,567Byte.
                    buf.Append(TotalBytes.ToString("#,##0"));
                    buf.Append("Byte ");
                }

                return buf.ToString();
            }
        }
        #endregion

        #region  カプセル化されていないメソッド
        //------------------------------------------------------
        // エクスポート明細を作成します
        public virtual List<string[]> createExportItem()
        {
            // Each row is a string array of label and value; a call with no values adds an empty
            // array that serves as a blank row.
            var buf = new List<string[]>();

            // 対象パス情報
            if (Cond.TargetPath.IndexOf(';') > 0)
            {
                // 複数パス
                addList(buf, "対象パス", TotalFolderCount > 0 ? "(複数フォルダ／ファイル)": "(複数ファイル)");
                // Each semicolon-separated part gets its own row whose label comes from a custom
                // number format, so the second part is labelled " 対象パス0002".
                var targetPaths = Cond.TargetPath.Split(';');
                for (int i = 0;  i < targetPaths.Length;  i++)
                {
                    addList(buf, (i + 1).ToString(" 対象パス0000"), targetPaths[i]);
                }
            }
            else
            {
                // シングルパス
                addList(buf, "対象パス", Cond.TargetPath);
            }

            // Mask, filter, hidden and subfolder rows are written only when at least one folder
            // was walked, since they only affect folder walks.
            if (TotalFolderCount > 0)
            {
                addList(buf, "  ファイルマスク", String.IsNullOrEmpty(Cond.Filemask) ? "(なし)" : 
                    (Cond.FilemaskRegex ? "[正規]" : "") + Cond.Filemask);
                addList(buf, "  フィルタ", Cond.PathFilter.Name);
                addList(buf, "  隠しファイル", Cond.SkipHidden ? "(スキップ)" : "(対象)");
                addList(buf, "  サブフォルダ", Cond.SubFolderDepth.Name);
            }

            if (Cond.GrepMode.RequiresKeyword)
            {
                if (Cond.Keyword.IsMultilineKeyword())
                {
                    addList(buf, "キーワード",
                        Cond.GrepMode.IsMultilineGrep ? "(複数行)" : "(複数指定)");
                    // StringSplitOptions.None keeps empty lines, so the row numbers match the
                    // keyword's line positions.
                    var keywords = Cond.Keyword.KeywordText.Split(ConfigHelper.SPLIT_NEWLINES, StringSplitOptions.None);
                    for (int i = 0; i < keywords.Length; i++)
                    {
                        addList(buf, (i + 1).ToString(" キーワード0000"), keywords[i]);
                    }
                }
                else
                {
                    addList(buf, "キーワード", Cond.Keyword.KeywordText);
                }
                if (Cond.Keyword.KeywordRegexp)
                {
                    addList(buf, "  正規表現", Cond.Keyword.EnableRegexpWildcard ? "(正規表現／ワイルドカード併用)" : "(正規表現直接指定)");
                }
                // The wildcard row appears when regex is off or when regex is mixed with
                // wildcards, the two cases where these escape settings apply.
                if (!Cond.Keyword.KeywordRegexp || Cond.Keyword.EnableRegexpWildcard)
                {
                    var wildcards = new List<string>();
                    if (Cond.Keyword.EscapeQuestion) { wildcards.Add("?"); }
                    if (Cond.Keyword.EscapeAsterisk) { wildcards.Add("*"); }
                    if (Cond.Keyword.EscapeAmpersandAnd) { wildcards.Add("&"); }
                    if (Cond.Keyword.EscapePipeOr) { wildcards.Add("|"); }
                    if (Cond.Keyword.KeywordWordSearch) { wildcards.Add("単語指定"); }
                    addList(buf, "  ワイルドカード", wildcards.Count == 0 ? "(なし)" : "(" + String.Join(", ", wildcards.ToArray()) + ")");

                }
                if (Cond.Keyword.KeywordIgnoreCase)
                {
                    addList(buf, "  曖昧検索－英", "(英大文字/小文字を区別せず検索)");
                }
                if (Cond.Keyword.KeywordIgnoreZenHan)
                {
                    addList(buf, "  曖昧検索－全", "(全角/半角を区別せず検索)");
                }

                // 展開後の正規表現
                try
                {
                    // If the keyword cannot be expanded, the exception message is written as its
                    // own row so the export still completes.
                    addList(buf, "→展開正規表現", Cond.Keyword.GetRegexKeyword(Cond.GrepMode.IsMultilineGrep));
                }
                catch (Exception ex)
                {
                    addList(buf, "→エラー内容", ex.Message);
                }
            }

            addList(buf, "ファイル種類", Cond.GrepFileType.Name);
            // DoScan overwrote GrepMode with the inspect mode, so a scan-only result shows the
            // pre-scan label instead of that mode's name.
            addList(buf, "検索モード", isScanOnly ? "(事前走査)" : Cond.GrepMode.Name);
            addList(buf, "バージョン", "AlnoRio " + UpdateReleaseCheckUtil.ThisAppVersion);

            addList(buf);

            // Before a run starts or when DoGrep fails its checks, both times are still
            // DateTime.MaxValue from the constructor and print as that value.
            addList(buf, "検索日時", StartDateTime.ToString("yyyy/MM/dd HH:mm:ss") + " ～ " + EndDateTime.ToString("yyyy/MM/dd HH:mm:ss"));
            addList(buf, "検索結果", StatusText);
            if (!String.IsNullOrEmpty(Message))
            {
                addList(buf, "→詳細", Message);
            }
            addList(buf, "起点パス", BasePath);

            return buf;
        }
        /// <summary>
        /// With params a caller can pass a label and value, or nothing for a blank row.
        /// </summary>
        private static void addList(List<string[]> target, params string[] values)
        {
            target.Add(values);
        }
        #endregion

        #region  カプセル化された関数
        /// <summary>
        /// 走査／検索の実行中かどうか
        /// </summary>
        internal bool InProgress
        {
            get
            {
                // Only GREPPING, SCANNING and CACHING report true; INIT and every end state report
                // false.
                return status.InProgress; 
            }
        }

        /// <summary>
        /// 走査／検索を中断する
        /// </summary>
        internal void Abort()
        {
            // Takes effect at the worker's next checkScreenUpdate, which throws AbortException;
            // Execute or TryDoCache catch it and return false, giving an aborted status.
            aborted = true;
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="cond"></param>
        internal GrepResult(GrepCond cond)
        {
            // INIT is the only state from which DoGrep or DoScan may start a run.
            status = Status.INIT;
            // 検索条件
            Cond = cond;

            // 検索結果
            BasePath = "";
            // MaxValue stands for not yet started or ended until Execute records real times.
            StartDateTime = DateTime.MaxValue;
            EndDateTime = DateTime.MaxValue;

            // Both lists order their keys with the same comparer type, so files and matches list
            // in the same key order.
            Files = new SortedList<string, FoundFile>(new SortUtil.PathSort.Comparer(false));
            Matches = new SortedList<string, FoundMatch>(new SortUtil.PathSort.Comparer(false));
            TotalFolderCount = 0;
            FoundFolderCount = 0;
            HasSkippedFolder = false;
            TotalFileCount = 0;
            MatchFileCount = 0;
            TotalBytes = 0;
        }


        /// <summary>
        /// ※ 中断は GrepResult.Abort() を使用して下さい
        /// </summary>
        public void Dispose()
        {
            // あり得ないタイミングでの処分要求 →強制中断
            aborted = true;
        }

        #endregion

        #region 非公開
        //------------------------------
        // 通常グレップを実行（別スレッドから実行されます）
        internal bool DoGrep(ThreadPriority priority, UpdateScreenCallback updateScreenCallback,
            TerminateCallback completeCallback, TerminateCallback abortCallback)
        {
            // Returns true once the run has started, or at Highest priority once it has finished
            // inline; returns false with Message set when the instance was already used or a check
            // before the start failed.
            try
            {
                // The swap checks and claims the state in one step, so a second DoGrep or DoScan
                // on the same instance fails and leaves the state of the first run; each run
                // needs a new GrepResult.
                if (Interlocked.CompareExchange(ref status, Status.GREPPING, Status.INIT) != Status.INIT)
                {
                    // The status is left as the earlier run set it, so that run's state stays
                    // visible.
                    Message = "既に検索中です。";
                    return false;
                }
                    
                // 検索対象パスの分析

                // 検索開始
                if (String.IsNullOrEmpty(Cond.TargetPath))
                {
                    // These checks throw so the catch below turns each into GREP_ERROR with the
                    // text in Message.
                    throw new Exception("有効な検索対象パスが指定されていません。");
                }

                var pathHelper = new TargetPathHelper(Cond.TargetPath);
                if (pathHelper.HasTargetError)
                {
                    throw new Exception("検索対象パスが正しくありません。");
                }

                // An empty keyword is rejected only for modes that require one.
                if (Cond.GrepMode.RequiresKeyword && String.IsNullOrEmpty(Cond.Keyword.KeywordText))
                {
                    throw new Exception("検索キーワードを指定してください。");
                }

                BasePath = pathHelper.PathRoot;
                // The Executor constructor already sends the first screen update on this calling
                // thread.
                var executor = new Executor(this, updateScreenCallback, pathHelper.TargetPathList.Values);

                // 取得開始
                executor.reader = Xdoc2txtUtil.CreateReader(Cond.GrepMode.RegexOption == null ? SearchFileTypeInfo.TEXT : Cond.GrepFileType);
                // For binary targets searched with a regex and the 2-byte setting on, an extra
                // UTF-16 decoder is prepared so grep can search the bytes twice more as 2-byte
                // text.
                if (Cond.GrepFileType == SearchFileTypeInfo.BINARY)
                {
                    // バイナリファイル検索（テキスト抽出あり）
                    if (Cond.GrepMode.RegexOption != null && Properties.Settings.Default.BinaryGrep_2ByteCharCode)
                    {
                        // Cloning gives a writable copy whose DecoderFallback can be replaced
                        // without changing the shared encoding instance.
                        executor.binary2ByteGrep = (Encoding)AlnoRio.file.CharCode.UTF16.GetEncoding().Clone();
                        // Reuses that encoding's fallback for bytes that are not valid UTF-16.
                        executor.binary2ByteGrep.DecoderFallback = AlnoRio.file.FileType.JAVABIN.GetEncoding().DecoderFallback;
                    }
                }

                // グレップ準備
                executor.grepper = Cond.GrepMode.CreateGrepObject(Cond);

                // 実行開始（メインスレッド）
                ThreadStart threadMethod = () =>
                {
                    // 処理実行
                    if (executor.Execute())
                    {
                        //--< 完了 >--
                        status = Status.GREP_COMPLETE;
                        // Callbacks run on the worker thread, or on the calling thread at Highest
                        // priority.
                        if (completeCallback != null)
                        {
                            completeCallback(this);
                        }
                    }
                    else
                    {
                        //--< エラー終了／中断 >--
                        status = Status.GREP_ABORTED;
                        if (abortCallback != null)
                        {
                            abortCallback(this);
                        }
                    }
                    // Disposed only after the callback returns, so reader and grepper stay alive
                    // while the callback reads the result.
                    executor.Dispose();
                    executor = null;
                };
                // Highest priority means the run happens synchronously on the caller's thread; any
                // other priority starts a new thread and returns at once.
                if (priority == ThreadPriority.Highest)
                    threadMethod();
                else
                    new Thread(threadMethod) { Priority = priority }.Start();

                return true;

            }
            catch (Exception ex)
            {
                // A run that fails before starting ends in GREP_ERROR, which is not in progress,
                // so the instance cannot be started again.
                Message = ex.Message;
                status = Status.GREP_ERROR;
                return false;

            }
        }

        //------------------------------
        // 条件ビルダー用のパス走査専用エンジン
        //  -読み取り速度の早いキャッシュが利用できるドライブを見定めるために使用
        internal void DoScan(TargetPathHelper pathHelper, ThreadPriority priority, UpdateScreenCallback updateScreenCallback)
        {
            // Unlike DoGrep, a second start here throws instead of returning false.
            Program.Trace("DoScan() start");

            if (Interlocked.CompareExchange(ref status, Status.SCANNING, Status.INIT) != Status.INIT)
            {
                throw new Exception("内部エラー：既に走査中です。");
            }

            // 走査専用設定
            Cond.GrepMode = SearchModeInfo.INSPECT_GREP;
            // GrepMode is changed on the Cond object itself, so the exported mode and the grep
            // path of this result both follow the inspect mode.
            isScanOnly = true;
            BasePath = pathHelper.PathRoot;

            // No reader is set for the walk, so scan(FileInfo) only records files and sizes
            // without reading them.
            var executor = new Executor(this, updateScreenCallback, pathHelper.TargetPathList.Values);
            // 実行開始（メインスレッド）
            ThreadStart threadMethod = () =>
            {
                // 走査実行（各ドライブ情報）
                if (executor.Execute())
                {
                    // 事前読み込みするドライブ決定
                    string preReadDrives = executor.DetectCacheDrive(
                            Properties.Settings.Default.Grep_PreRead, Properties.Settings.Default.Grep_MaxPreReadSizeMB);
                    // An empty drive list means no pre-read: the setting is off, the data is too
                    // large for the limit or for free memory, no fixed drive exists, or the memory
                    // query failed.
                    if (String.IsNullOrEmpty(preReadDrives))
                    {
                        //--< 走査完了 >--
                        status = Status.SCAN_COMPLETE;
                    }
                    else
                    {
                        //--< 事前読み込み開始 >--
                        status = Status.CACHING;

                        // 事前取得開始
                        executor.reader = Xdoc2txtUtil.CreateReader(Cond.GrepFileType);
                        // グレップ準備
                        executor.grepper = new LineInspectGrep(true);

                        // 実行（取得して破棄）
                        if (executor.TryDoCache(preReadDrives))
                        {
                            //--< 完了 >--
                            status = MatchFileCount > 0 ? Status.CACHE_COMPLETE : Status.SCAN_COMPLETE;
                        }
                        else
                        {
                            // Aborting the pre-read keeps the walk results already in Files.
                            status = Status.CACHE_ABORTED;
                        }
                    }
                }
                else
                {
                    //--< エラー終了／中断 >--
                    status = Status.SCAN_ABORTED;
                }
                // 終了の合図に更新通知を呼ぶ
                if (updateScreenCallback != null)
                {
                    // The return value is ignored here; this last call only shows the final state.
                    updateScreenCallback(this);
                }

                executor.Dispose();
                executor = null;
            };
            if (priority == ThreadPriority.Highest)
                threadMethod();
            else
                new Thread(threadMethod) { Priority = priority }.Start();

            Program.Trace("DoScan() end");
        }


        //==========================================================
        // 実行ロジック
        private class Executor : IDisposable
        {
            /// <summary>
            /// Laid out to match the Win32 MEMORYSTATUSEX structure; dwLength must hold the
            /// structure size before GlobalMemoryStatusEx is called.
            /// </summary>
            [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
            private struct MemoryStatus
            {
                internal int dwLength;
                internal int dwMemoryLoad;
                internal long ullTotalPhys;
                internal long ullAvailPhys;
                internal long ullTotalPageFile;
                internal long ullAvailPageFile;
                internal long ullTotalVirtual;
                internal long ullAvailVirtual;
                internal long ullAvailExtendedVirtual;
            }
            
            [DllImport("kernel32.dll", EntryPoint = "GlobalMemoryStatusEx")]
            private static extern void GlobalMemoryStatusEx(ref MemoryStatus lpbuffer);

            #region  読み込み／検索処理
            /// <summary>
            /// A null grepper means files are only read; a null reader means files are only listed.
            /// </summary>
            internal GrepBase grepper;
            internal FileReader reader;
            /// <summary>
            /// Non-null only for binary targets with the 2-byte search setting; grep then makes two
            /// extra passes.
            /// </summary>
            internal Encoding binary2ByteGrep;
            #endregion

            #region  その他フィールド
            private GrepResult result;
            private UpdateScreenCallback updateScreenCallback;
            // 走査対象
            private FileSystemInfo[] targets;    // 複数あり得る
            // 検索対象
            private bool isHashMode;

            // ファイルマスク
            private Regex filemaskPattern;
            // パスフィルタ
            private Regex folderMatchPattern;
            private Regex folderEliminatePattern;
            private Regex filenameMatchPattern;
            private Regex filenameEliminatePattern;

            // 隠しファイルのスキップ設定
            private bool skipHidden;

            // 更新状態用
            private const int dispUpdateInterval = 1000;    //== 1000 millisec interval
            /// <summary>
            /// Tick of the last screen update; the int subtraction in checkScreenUpdate stays
            /// correct when Environment.TickCount wraps.
            /// </summary>
            private volatile int dispUpdateTick;
            #endregion

            //-----------------------
            // 初期化
            internal Executor(GrepResult result, UpdateScreenCallback updateScreenCallback, IList<FileSystemInfo> targetPaths)
            {
                this.result = result;
                this.updateScreenCallback = updateScreenCallback;

                // 初回更新
                if (updateScreenCallback != null)
                {
                    updateScreenCallback(result);
                }

                // The targets are copied into an array owned by this Executor.
                targets = new FileSystemInfo[targetPaths.Count];
                targetPaths.CopyTo(targets, 0);

                // 検索対象
                isHashMode = (result.Cond.GrepMode == SearchModeInfo.HASH_INSPECT);

            }
            public void Dispose()
            {
                // Either part may be null, as when DoScan walks without a reader.
                if (reader != null)
                {
                    reader.Dispose();
                }
                if (grepper != null)
                {
                    grepper.Dispose();
                }
            }

            //============================================
            // 実行
            private void grep(FoundFile file)
            {

                // grep checks for abort and updates before reading, after reading and before the
                // extra binary passes, so one large file cannot block an abort for long.
                checkScreenUpdate();

                // The read leaves the decoded text in reader.Text; the returned char code is
                // stored on the file.
                file.CharCode = reader.Read(file.FileInfo);

                // 検索処理が不要なケースを検討
                if (grepper == null)
                {
                    return;   // 現在値算出専用ケース
                }

                checkScreenUpdate();

                string text = reader.Text;

                // Hash mode runs the grepper even when no text was extracted.
                if (text != null || isHashMode)
                {
                    grepper.Execute(file, text);
                }

                // バイナリファイルのタグ実行単位文字コードDefaultで２周目
                if (binary2ByteGrep != null && file.CharCode is AlnoRio.file.FileType.Bin
                    && file.CharCode.GetEncoding() == null
                    && result.Cond.GrepFileType == SearchFileTypeInfo.BINARY)
                {
                    // Offset 0 and offset 1 passes: for example CharPos 10 found in the offset 1
                    // pass is labelled 0x00000015 (10 times 2 plus 1), and its CharPos is raised
                    // by twice the file length, while offset 0 matches are raised by one file
                    // length.
                    checkScreenUpdate();
                    // 1周目の結果
                    int matches1Count = file.Matches == null ? 0 : file.Matches.Count;

                    grepper.Execute(file, reader.GetString(binary2ByteGrep, 0));
                    int matches0Count = file.Matches.Count;
                    // Starting at the count taken before this pass touches only the matches this
                    // pass added.
                    for (int i = matches1Count; i < matches0Count; i++)
                    {
                        file.Matches[i].Location = "0x" + (file.Matches[i].CharPos * 2).ToString("X8");
                        file.Matches[i].CharPos += (int)file.Length;
                    }

                    grepper.Execute(file, reader.GetString(binary2ByteGrep, 1));
                    for (int i = matches0Count; i < file.Matches.Count; i++)
                    {
                        file.Matches[i].Location = "0x" + (file.Matches[i].CharPos * 2 + 1).ToString("X8");
                        file.Matches[i].CharPos += (int)file.Length * 2;
                    }
                }

                // 検索結果
                if (file.Matches != null && file.Matches.Count > 0)
                {
                    // Every match goes into the result-wide list under its own sort key, and the
                    // file adds one to MatchFileCount whatever its number of matches.
                    foreach (var match in file.Matches)
                    {
                        result.Matches.Add(match.GetSortKey(), match);
                    }
                    result.MatchFileCount++;
                }
            }


            //============================================
            // １スレッドで順番に実行する（検索する）
            internal bool Execute()
            {
                // Filters are built once per Execute; a null pattern means that filter is off.
                filemaskPattern = result.Cond.getFilemaskRegex();
                result.Cond.createPathFilterRegex(out folderMatchPattern, out folderEliminatePattern,
                    out filenameMatchPattern, out filenameEliminatePattern);

                skipHidden = result.Cond.SkipHidden;

                result.StartDateTime = DateTime.Now;
                // Starts the update interval so the first timed update comes about a second into
                // the walk.
                dispUpdateTick = Environment.TickCount;

                try
                {
                    // File targets are recorded directly, folder targets are walked to the
                    // condition's subfolder depth, and any other kind is skipped.
                    foreach (var target in targets)
                    {
                        if (target is FileInfo)
                        {
                            scan((FileInfo)target);
                                
                        }
                        else if (target is DirectoryInfo)
                        {
                            scan((DirectoryInfo)target, result.Cond.SubFolderDepth.Depth);
                                
                        }
                    }
                    result.EndDateTime = DateTime.Now;

                    return true;

                }
                catch (Exception ex)
                {
                    // AbortException is the normal stop path and is not logged; other exceptions
                    // are logged and also end the run as aborted.
                    if (!(ex is AbortException))
                    {
                        Program.LogError(ex);
                    }
                    // ステータスを中断 残りあるのは走査と事前読み込みのどちらか
                    result.aborted = true;
                    // Message holds the abort text or the error text, which the export writes as
                    // the detail row.
                    result.Message = ex.Message;
                    result.EndDateTime = DateTime.Now;

                    return false;

                }

            }

            internal string DetectCacheDrive(bool needPreRead, int maxPreReadSizeMB)
            {
                // The limit is multiplied as a long, so 500 MB becomes 500,000,000 bytes without
                // int overflow; a larger total returns no drives.
                if (!needPreRead || result.TotalBytes > (maxPreReadSizeMB * 1000000L))
                {
                    return "";  // 事前読み込み不要
                }
                try
                {
                    var driveLetters = "";
                    MemoryStatus memoryStatus = new MemoryStatus();
                    // The size must be stored first or the Win32 call fails to fill the structure.
                    memoryStatus.dwLength = Marshal.SizeOf(memoryStatus);
                    GlobalMemoryStatusEx(ref memoryStatus);
                    Program.Trace("DetectCacheDrive - AvailableMemory=" + memoryStatus.ullAvailPhys);

                    // Pre-read only when twice the total size is below half the free physical
                    // memory, e.g. 400 MB total needs 1.6 GB free.
                    if ((result.TotalBytes * 2) < (memoryStatus.ullAvailPhys / 2))
                    {
                        foreach (var drive in DriveInfo.GetDrives())
                        {
                            if (drive.DriveType == DriveType.Fixed)
                            {
                                // The first character of each fixed drive's name is collected, so
                                // drives C and D give "CD".
                                driveLetters += drive.Name.Substring(0, 1);
                            }
                        }
                    }
                    return driveLetters;
                }
                catch (Exception)
                {
                    // Any failure of the memory query or drive listing turns into no pre-read.
                    return "";  // 実行不可
                }
            }

            internal bool TryDoCache(string driveLetters)
            {
                Program.Trace("GrepResult.Executor.TryDoCache Start");
                try
                {
                    // Each recorded file is read only when the first character of its folder path
                    // is one of the chosen letters; other files only get the abort check.
                    foreach (var file in result.Files.Values)
                    {
                        // 指定ドライブのファイルを読み込み（キャッシュ化）
                        if (driveLetters.IndexOf(file.FileInfo.DirectoryName.Substring(0, 1)) >= 0)
                        {
                            grep(file);
                            // This count decides in DoScan whether the outcome is CACHE_COMPLETE
                            // or SCAN_COMPLETE.
                            result.MatchFileCount++;    // （中身を使わず）カウンタを流用
                        }
                        else
                        {
                            checkScreenUpdate();  // 中断検出のみ
                        }
                    }
                    result.EndDateTime = DateTime.Now;

                    return true;

                }
                catch (Exception ex)
                {
                    if (!(ex is AbortException))
                    {
                        Program.LogError(ex);
                    }
                    // ステータスを中断 残りあるのは走査と事前読み込みのどちらか
                    result.aborted = true;
                    result.Message = ex.Message;
                    result.EndDateTime = DateTime.Now;

                    return false;

                }

            }

            //------------------------
            // 割り込み
            private void checkScreenUpdate()
            {
                // Every walk and read step passes through here, so this is where Abort or Dispose
                // actually stops the work.
                if (result.aborted)
                {
                    throw new AbortException("中断しました。");
                }
                // 更新処理
                if (updateScreenCallback != null && (Environment.TickCount - dispUpdateTick > dispUpdateInterval))
                {
                    Program.Trace("checkScreenUpdate:" + result.StatusText);
                    // The tick is reset before the callback, so the next interval counts from this
                    // update.
                    dispUpdateTick = Environment.TickCount;
                    // A callback returning false stops the run the same way as Abort.
                    if (!updateScreenCallback(result))
                    {
                        // false が返されたら終了要求とみなす
                        throw new AbortException("中断しました。。");
                    }
                }
            }

            //------------------------
            // フォルダ走査
            private void scan(DirectoryInfo dir, int leftDepth)
            {
                checkScreenUpdate();

                // An entered folder adds to both totals; filtered-out folders later add to
                // TotalFolderCount alone.
                result.TotalFolderCount++;
                result.FoundFolderCount++;

                FileSystemInfo[] children = null;
                try
                {
                    // With depth left both files and folders are listed, at depth 0 only files, so
                    // a depth of 1 walks the start folder and its direct subfolders.
                    children = leftDepth > 0 ? dir.GetFileSystemInfos() : dir.GetFiles();
                }
                catch (Exception)
                {
                    // An unreadable folder stays counted as found, is marked as skipped and
                    // contributes no files.
                    result.HasSkippedFolder = true;
                    checkScreenUpdate();
                    return;
                }

                // file
                foreach (var child in children)
                {
                    // Files of a folder are handled in a first pass over the listing and
                    // subfolders in a second.
                    if (child is FileInfo)
                    {
                        // A file is kept only when it passes the name include, name exclude, file
                        // mask and hidden tests, in that order; a file failing any test is counted
                        // but not recorded.
                        if (filenameMatchPattern == null || filenameMatchPattern.IsMatch(child.Name))
                        {
                            // 検索対象
                            if (filenameEliminatePattern == null || !filenameEliminatePattern.IsMatch(child.Name))
                            {
                                if (filemaskPattern == null || filemaskPattern.IsMatch(child.Name))
                                {
                                    if (!skipHidden || ((child.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden))
                                    {
                                        // The continue skips the count below, because
                                        // scan(FileInfo) counts the kept file itself.
                                        scan(child as FileInfo);
                                        continue;
                                    }
                                }
                            }
                        }
                        // 検索対象外
                        result.TotalFileCount++;

                    }
                }
                // folder
                foreach (var child in children)
                {
                    // Folders are recursed with one less depth after passing the include, exclude
                    // and hidden tests.
                    if (child is DirectoryInfo)
                    {
                        // Folder filters match the full path written with '\' separators, while
                        // the file filters match the name only.
                        string folderPath = child.FullName.Replace(Path.DirectorySeparatorChar, '\\');
                        if (folderMatchPattern == null || folderMatchPattern.IsMatch(folderPath))
                        {
                            // 検索対象
                            if (folderEliminatePattern == null || !folderEliminatePattern.IsMatch(folderPath))
                            {
                                if (!skipHidden || ((child.Attributes & FileAttributes.Hidden) != FileAttributes.Hidden))
                                {
                                    scan((child as DirectoryInfo), leftDepth - 1);
                                    continue;
                                }
                            }
                        }
                        // 検索対象外
                        result.TotalFolderCount++;
                        // An excluded folder raises TotalFolderCount but not FoundFolderCount,
                        // which gives the found/total and (?) parts of StatusText.
                        result.HasSkippedFolder = true;
                    }
                }
            }

            //------------------------
            // ファイル走査
            private void scan(FileInfo file)
            {
                checkScreenUpdate();

                // The file path is stored relative to BasePath, which must be set before the walk
                // starts.
                FoundFile foundFile = new FoundFile(file, result.BasePath);

                // ファイル
                string key = foundFile.GetSortKey();
                // A second path leading to the same key returns before any counter changes.
                if (result.Files.ContainsKey(key))
                {
                    return; // シンボリックリンクの重複登録は拒絶
                }
                result.TotalFileCount++;
                result.Files.Add(key, foundFile);
                // Sizes add up for every recorded file and feed both StatusText and the pre-read
                // size limit.
                result.TotalBytes += foundFile.Length;

                // グレップ検索が実装されていなければここで終わり
                if (reader != null)
                {
                    // The reader is null during DoScan's walk, so files there are only listed.
                    grep(foundFile);
                }
            }

        }

        //==========================================================
        // 内部ステータス
        private class Status
        {
            /// <summary>
            /// Each state is one of the static instances below and is compared by reference in ==
            /// and CompareExchange; Name is the first text in StatusText.
            /// </summary>
            internal string Name { get; private set; }
            internal bool InProgress { get; private set; }

            public override string ToString()
            {
                return Name;
            }

            private Status(string name) : this(name, false)
            {
            }

            private Status(string name, bool inProgress)
            {
                Name = name;
                InProgress = inProgress;
            }

            /// <summary>
            /// Only GREPPING, SCANNING and CACHING are created with InProgress true.
            /// </summary>
            internal static readonly Status GREP_COMPLETE = new Status("検索終了");
            internal static readonly Status GREP_ERROR = new Status("検索エラー");
            internal static readonly Status GREP_ABORTED = new Status("検索中断");
            internal static readonly Status GREPPING = new Status("検索中", true);
            internal static readonly Status SCAN_COMPLETE = new Status("事前走査完了");
            internal static readonly Status SCAN_ABORTED = new Status("事前走査中断");
            internal static readonly Status SCANNING = new Status("事前走査中", true);
            internal static readonly Status CACHE_COMPLETE = new Status("ｷｬｯｼｭ完了");
            internal static readonly Status CACHE_ABORTED = new Status("ｷｬｯｼｭ中断");
            internal static readonly Status CACHING = new Status("ｷｬｯｼｭ中", true);
            /// <summary>
            /// INIT's name is the prompt shown as status text before any run.
            /// </summary>
            internal static readonly Status INIT = new Status("検索条件を指定し、「検索実行」をクリックして下さい");
        }
        #endregion

    }
}
