/*
 * Orders list data for display: builds a column sort menu from list view headers and supplies sort
 * keys and comparers for sorted collections. PathSort keys put a doubled backslash before a file's
 * name, and its Comparer walks keys segment by segment so a folder's files and subfolders group
 * apart. ColumnReorderSort prefixes each key with a fixed-width old index, so keys tied on their
 * new part keep their old order.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using AlnoRio.ctl;

namespace AlnoRio.util
{
    /// <summary>
    /// 画面表示のリスト順に実際のファイル配列を適合させる
    ///   TreeViewN   : <see cref="File.TargetFileManager"/>#AppendValidate, <see cref="File.TargetFileManager"/>#OnTargetTreeViewUpDownCursor
    ///   ListViewGrep: <see cref="GrepFilterManager"/>#RefreshResultList
    /// </summary>
    static class SortUtil
    {
        /// <summary>
        /// Receives the column index to sort by, or -1 to restore the default order.
        /// </summary>
        internal delegate void ClickSortByColumnCallback(int columnIndex);

        /// <summary>
        /// Each item is stored at its header's DisplayIndex, so those values must be distinct and
        /// below headers.Count.
        /// </summary>
        internal static void createSortMenu(ContextMenuStripEx cmsSendTo, System.Windows.Forms.ListView.ColumnHeaderCollection headers, ClickSortByColumnCallback callback)
        {
            var sortMenuItems = new ToolStripItem[headers.Count + 2];
            for (int i = 0; i < headers.Count; i++)
            {
                // Copied so each click handler captures its own index rather than the shared loop
                // variable.
                int idx = i;
                int dispIdx = headers[i].DisplayIndex;
                string text = headers[i].Text.Trim(UIUtil.LISTVIEW_SORTDISPCHAR);
                // Display positions below 16 get a hex access key; for example, DisplayIndex 10
                // gives "(&A)".
                var tsi = UIUtil.createMenuItem(text + (dispIdx < 0x10 ? "(&" + dispIdx.ToString("X") + ")" : ""), null, "", delegate { callback(idx); });
                // A header still showing a sort arrow is the current sort column, so its entry is
                // checked.
                if (headers[i].Text.IndexOfAny(UIUtil.LISTVIEW_SORTDISPCHAR) >= 0)
                {
                    tsi.Checked = true;
                }
                sortMenuItems[dispIdx] = tsi;
            }

            sortMenuItems[headers.Count] = new ToolStripSeparator();
            sortMenuItems[headers.Count + 1] = UIUtil.createMenuItem("デフォルトに戻す(&U)", null, "ファイル名フルパス順に戻します。", delegate { callback(-1); });

            cmsSendTo.Items.Clear();
            cmsSendTo.Items.AddRange(sortMenuItems);
        }

        internal static class PathSort
        {
            /// <summary>
            /// Gets string key removed filename from file for sorting with Directory.
            /// </summary>
            /// <param name="fullpath">Full path like C:\dir\dir\file.txt</param>
            /// <param name="isDirectory">If check target is directory, true.</param>
            /// <returns>Sorting key</returns>
            internal static string GetKey(string fullpath, bool isDirectory)
            {
                if (isDirectory)
                {
                    return fullpath.ToLower();
                }
                return GetKey(Path.GetDirectoryName(fullpath), Path.GetFileName(fullpath));
            }

            /// <summary>
            /// Gets string key removed filename from file for sorting with Directory.
            /// </summary>
            /// <param name="dirname"></param>
            /// <param name="filename"></param>
            /// <returns>Sorting key</returns>
            internal static string GetKey(string dirname, string filename)
            {
                //Windowsだと"\"、linuxだと"\\"になる?が、以後 Path.DirectorySeparatorChar は環境固有であるコードを避ける
                return (dirname + "\\\\" + filename).ToLower();
            }

            /// <summary>
            /// Path compare class
            /// </summary>
            /// <see cref="AbstractConfigForm"/>#FolderHistoryComparer
            internal class Comparer : IComparer<string>
            {
                /// <summary>
                /// Only decides the case where one key has an empty segment (a file key's doubled
                /// separator) where the other has text; false puts the empty one first.
                /// </summary>
                private bool isDirectoryFirst;

                internal Comparer(bool isDirectoryFirst)
                {
                    this.isDirectoryFirst = isDirectoryFirst;
                }

                /// <summary>
                /// Example with false: c:\dir\\file.txt against c:\dir\sub matches "c:" and "dir".
                /// At index 7 the first key hits a backslash (split 7), while the second runs to
                /// its end at 10. The result is 7 - 10 = -3, so the file sorts first.
                /// </summary>
                public int Compare(string str1, string str2)
                {
                    int idx = 0;
                    while (idx < str1.Length && idx < str2.Length)
                    {
                        int split1 = str1.IndexOf('\\', idx);
                        int split2 = str2.IndexOf('\\', idx);

                        if (split1 == -1)
                        {
                            split1 = str1.Length;
                        }
                        if (split2 == -1)
                        {
                            split2 = str2.Length;
                        }
                        int minLength = Math.Min(split1, split2) - idx;
                        if (minLength == 0)
                        {
                            if (split1 != split2)
                            {
                                return isDirectoryFirst ? (split2 - split1) : (split1 - split2);
                            }

                            idx = idx + 1;
                            continue; // Directory vs File
                        }

                        int ret = string.Compare(str1, idx, str2, idx, minLength);
                        if (ret != 0)
                        {
                            return ret;
                        }
                        // Same prefix but one segment is longer, as in "ab" against "abc": the
                        // shorter sorts first whatever isDirectoryFirst says.
                        if (split1 != split2) // Directory vs File
                        {
                            return split1 - split2;
                        }

                        idx = split1 + 1;
                    }
                    return str1.Length - str2.Length;
                }
            }
        }

        internal class ColumnReorderSort
        {
            internal static string GetKey(int oldIndex, string newKey)
            {
                // Ten-digit padding gives a fixed-width prefix; for example, (3, "Size") gives
                // "0000000003Size".
                return oldIndex.ToString("0000000000") + newKey;
            }

            internal class Comparer : IComparer<string>
            {
                /// <summary>
                /// Orders by the text after the prefix, then by length, then by the prefix, so
                /// equal new keys keep their old-index order. Both keys need at least ten
                /// characters, as GetKey output has.
                /// </summary>
                public int Compare(string x, string y)
                {
                    int idx = 10; // length of "0000000000"
                    int minLength = Math.Min(x.Length, y.Length) - idx;

                    int ret = string.Compare(x, idx, y, idx, minLength);
                    if (ret == 0)
                    {
                        ret = x.Length - y.Length;
                    }
                    if (ret == 0)
                    {
                        ret = string.Compare(x, 0, y, 0, idx);
                    }
                    return ret;
                }
            }
        }
    }
}
