/*
 * Keeps named path filters, each made of folder and file patterns, a description and a flag for
 * how matches are treated. Filters are stored in the PathFilters setting as ConfigHelper array
 * chunks in WinMerge filter format. LoadFromSettings parses them with FromText and collects them
 * into ALLDef, and the static constructor runs it once. When no stored chunk yields a named
 * filter, two built-in filters are used instead. ToFileText writes the form that FromText reads,
 * and FromFile reads a single filter from a file.
 */
using AlnoRio.util;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace AlnoRio.data
{
    /// <summary>
    /// ディレクトリ／ファイルのパスフィルタ文字列を保持するデータストアです。WinMergeのフィルタ設定ファイルの読み込みに対応しています
    /// </summary>
    internal class PathFilterInfo : BaseCode
    {
        /// <summary>
        /// 標準で用意するフィルタを返します
        /// </summary>
        private static PathFilterInfo[] DefaultItems
        {
            get
            {
                // A new array is built on each read. The folder patterns are regular expressions
                // anchored at the end, matching a path whose last component after a backslash is
                // one of the listed directory names.
                return new PathFilterInfo[] {
                    new PathFilterInfo(
                        "除外ファイル無し",
                        "特にファイル除外は行いません",
                        false,
                        null, null
                    ),
                    new PathFilterInfo(
                        "ソース管理FL除外",
                        "svnなどのソース管理ディレクトリ／ファイルを除外して検索します",
                        true,
                        new[] {@"\\\.svn$", @"\\_svn$", @"\\cvs$", @"\\\.git$", @"\\\.bzr$", @"\\\.hg$"},
                        new[] {@"\.(vs[sp])?scc$"}
                    )
                };
            }
        }

        /// <summary>フィルタの説明</summary>
        internal string Desc { get; private set; }
        /// <summary>指定パスを除外するのか、指定パスのみを対象とするのか</summary>
        internal bool FilterOut { get; private set; }
        /// <summary>ファイル指定</summary>
        internal string[] FileFilter { get; private set; }
        /// <summary>フォルダー指定</summary>
        internal string[] FolderFilter { get; private set; }

        /// <summary>
        /// ConfigHelperのローカルファイルに保存する文字列表現を返します
        /// </summary>
        /// <returns>ConfigHelperに利用可能な文字列</returns>
        internal string ToFileText()
        {
            // FilterOut true is written as "include", and FromText sets the flag back to true only
            // for "include", so the flag survives a round trip.
            string result = ConfigHelper.ToConfigLine("name", Name)
                + ConfigHelper.ToConfigLine("desc", Desc)
                + ConfigHelper.ToConfigLine("def", FilterOut ? "include" : "exclude");
            // Each pattern gets its own "d" or "f" line, and a null list writes none.
            if (FolderFilter != null)
            {
                for (int i = 0; i < FolderFilter.Length; i++)
                {
                    result += ConfigHelper.ToConfigLine("d", FolderFilter[i]);
                }
            }
            if (FileFilter != null)
            {
                for (int i = 0; i < FileFilter.Length; i++)
                {
                    result += ConfigHelper.ToConfigLine("f", FileFilter[i]);
                }
            }
            return result;
        }

        internal PathFilterInfo(string name, string desc, bool filterout, string[] folder, string[] file) : base(name)
        {
            // A null description is stored as empty, while the pattern arrays may stay null.
            Desc = desc != null ? desc : "";
            FilterOut = filterout;
            FolderFilter = folder;
            FileFilter = file;
        }

        /// <summary>
        /// 全てのフィルタで、フィルタ名を指定としたインデックスを管理するマップを返します
        /// </summary>
        internal static Def<PathFilterInfo> ALLDef { get; private set; }
        /// <summary>
        /// ユーザー登録したフィルタ情報がある場合は設定ファイルから、無い場合は初期設定から、フィルタ情報を再取得します
        /// </summary>
        internal static void LoadFromSettings()
        {
            var filters = new List<PathFilterInfo>();
            // Chunks that yield no name are dropped.
            foreach (var filterText in ConfigHelper.SplitArray(Properties.Settings.Default.PathFilters))
            {
                var f = FromText(filterText);
                if (f != null)
                {
                    filters.Add(f);
                }
            }
            // The map is replaced, not merged. The built-in filters are used only when no stored
            // filter could be read.
            ALLDef = new Def<PathFilterInfo>(filters.Count > 0 ? filters.ToArray() : DefaultItems);
        }
        static PathFilterInfo()
        {
            // Runs on first use of the type, so ALLDef is filled before any access. Call
            // LoadFromSettings again after PathFilters changes.
            LoadFromSettings();
        }

        /// <summary>
        /// ローカルファイルの設定値データからフィルタ情報を復元して返します
        /// </summary>
        /// <param name="filetext">WinMergeパスフィルタ規格のファイル文字列</param>
        /// <returns>フィルタ情報</returns>
        internal static PathFilterInfo FromText(string filetext)
        {
            var d = new ConfigHelper(filetext, ConfigHelper.ParseOption.WINMERGE);
            // The d and f values are split on line breaks with empty entries dropped. An empty
            // list is stored as null, which ToFileText then skips.
            var dirs = d.GetStringValue("d").Split(ConfigHelper.SPLIT_NEWLINES, StringSplitOptions.RemoveEmptyEntries);
            var files = d.GetStringValue("f").Split(ConfigHelper.SPLIT_NEWLINES, StringSplitOptions.RemoveEmptyEntries);
            var c = new PathFilterInfo(
                d.GetStringValue("name"),
                d.GetStringValue("desc"),
                d.GetStringValue("def") == "include",
                dirs.Length == 0 ? null : dirs,
                files.Length == 0 ? null : files);
            // A filter without a name is rejected and returned as null.
            return string.IsNullOrEmpty(c.Name) ? null : c;
        }
        /// <summary>
        /// ローカルファイルの設定値データからフィルタ情報を復元して返します
        /// </summary>
        /// <param name="filename">WinMergeパスフィルタ規格のファイル</param>
        /// <returns>フィルタ情報</returns>
        internal static PathFilterInfo FromFile(string filename)
        {
            try
            {
                var file = new FileInfo(filename);
                // Any failure while opening or reading the file, or building the filter, returns
                // null instead of throwing.
                using (var reader = new AlnoRio.file.FileReader(file))
                {
                    reader.Read(file);
                    return FromText(reader.Text);
                }
            }
            catch (Exception)
            {
                // ファイルが読めない
                return null;
            }
        }
    }
}
