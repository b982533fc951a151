/*
 * Holds one search condition and turns it into regular expressions and saved text. ToFileString
 * writes each setting through ConfigHelper, and FromText reads the same keys back, resolving the
 * named settings through each type's ALLDef; FromFile adds file reading and returns null on any
 * failure. In the regex helpers an empty pattern yields a null Regex and an invalid one yields a
 * Regex for "^$".
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using AlnoRio.@file;
using System.IO;
using AlnoRio.util;

namespace AlnoRio.data {
	class GrepCond {

        /// <summary>
        /// Fallback for patterns that fail to compile; it matches only empty input, so a bad filter
        /// does not throw.
        /// </summary>
        internal const string EMPTY_REGEXTEXT = "^$";

        internal GrepCond(KeywordInfo info) {
            this.Keyword = info;
        }
        internal string TargetPath { get; set; }
        internal string Filemask { get; set; }
        internal bool FilemaskRegex { get; set; }
        internal PathFilterInfo PathFilter { get; set; }
        internal bool SkipHidden { get; set; }
        internal SubFolderDepthInfo SubFolderDepth { get; set; }
        internal KeywordInfo Keyword { get; set; }
        internal SearchModeInfo GrepMode { get; set; }
        internal SearchFileTypeInfo GrepFileType { get; set; }
        /// <summary>
        /// A wildcard mask is converted first, e.g. "*.cs" becomes "^.*\.cs$"; an empty mask gives
        /// a null Regex.
        /// </summary>
        internal Regex getFilemaskRegex(){
			return createRegex(this.FilemaskRegex? this.Filemask: Wildcard2Regex(this.Filemask));
		}
		/// <summary>
		/// FilterOut true fills only the two eliminate patterns and false only the two match
		/// patterns; the other pair stays null, as does any pattern whose filter is empty.
		/// </summary>
		internal void createPathFilterRegex(out Regex folderMatchPattern, out Regex folderEliminatePattern, out Regex filenameMatchPattern, out Regex filenameEliminatePattern){
			folderEliminatePattern = (this.PathFilter.FilterOut ? createRegex(this.PathFilter.FolderFilter) : null);
			filenameEliminatePattern = (this.PathFilter.FilterOut ? createRegex(this.PathFilter.FileFilter) : null);
			folderMatchPattern = (this.PathFilter.FilterOut ? null : createRegex(this.PathFilter.FolderFilter));
			filenameMatchPattern = (this.PathFilter.FilterOut ? null : createRegex(this.PathFilter.FileFilter));
		}
		/// <summary>
		/// Uses the same keys FromText reads; PathFilter, SubFolderDepth, GrepMode, GrepFileType
		/// and Keyword must be non-null.
		/// </summary>
		internal string ToFileString() {
			return ConfigHelper.ToConfigLine("対象パス", this.TargetPath)
				+ ConfigHelper.ToConfigLine("ファイル名", this.Filemask)
				+ ConfigHelper.ToConfigLine("ファイル名正規", this.FilemaskRegex)
				+ ConfigHelper.ToConfigLine("フィルタ名", this.PathFilter.Name)
				+ ConfigHelper.ToConfigLine("隠し除外", this.SkipHidden)
				+ ConfigHelper.ToConfigLine("サブフォルダ", this.SubFolderDepth.Name)
				+ ConfigHelper.ToConfigLine("検索モード", this.GrepMode.Name) 
				+ ConfigHelper.ToConfigLine("ファイル種類", this.GrepFileType.Name)
				+ this.Keyword.ToFileString()
			;
		}
		internal static GrepCond FromText(string text){ return FromText(text, false); }

		/// <summary>
		/// With requireEntry set, a text in which the helper reports no existing key gives null
		/// instead of a condition.
		/// </summary>
		internal static GrepCond FromText(string text, bool requireEntry){
			ConfigHelper ch = new ConfigHelper(text, ConfigHelper.ParseOption.DEFAULT);
			GrepCond cond = new GrepCond(KeywordInfo.FromConfig(ch));
			cond.TargetPath = ch.GetStringValue("対象パス");
			cond.Filemask = ch.GetStringValue("ファイル名");
			cond.FilemaskRegex = ch.GetBoolValue("ファイル名正規");
			cond.PathFilter = PathFilterInfo.ALLDef.FromName(ch.GetStringValue("フィルタ名"));
			cond.SkipHidden = ch.GetBoolValue("隠し除外");
			cond.SubFolderDepth = SubFolderDepthInfo.ALLDef.FromName(ch.GetStringValue("サブフォルダ"));
			cond.GrepMode = SearchModeInfo.ALLDef.FromName(ch.GetStringValue("検索モード"));
			cond.GrepFileType = SearchFileTypeInfo.ALLDef.FromName(ch.GetStringValue("ファイル種類"));

            if (!ch.ReadExistingKey && requireEntry) {
				return null;
			}

			return cond;
		}
		internal static GrepCond FromFile(string filename) {
			try {
				FileInfo fi = new FileInfo(filename);
                using (AlnoRio.file.FileReader fr = new AlnoRio.file.FileReader(fi)) {
					fr.Read(fi);
					return GrepCond.FromText(fr.Text, true);
				}
			} catch (System.Exception) {
				return null;
			}
		}


		/// <summary>
		/// Each pattern between ';' or '|' is anchored on its own: "*.cs;*.txt" becomes
		/// "^.*\.cs$|^.*\.txt$".
		/// </summary>
		internal static string Wildcard2Regex(String filemask) {
			// Regex.Escape turns '*', '?' and '|' into escaped forms, which the replacements
			// target; ';' is left as is. Example: "a?.txt;*.log" gives "^a.\.txt$|^.*\.log$".
			if (!String.IsNullOrEmpty(filemask)) {
				//FileMaskからREGEXへ変換するヘルパー
				String text = Regex.Escape(filemask)
					.Replace("\\*", ".*")
					.Replace("\\?", ".")
					.Replace("\\|", "$|^")
					.Replace(";", "$|^");
				return "^" + text + "$";
			} else {
				return "";
			}
		}

		internal static string Regex2Wildcard(String filemask) {
			if (!String.IsNullOrEmpty(filemask)) {
				//REGEXからFileMaskへ変換するヘルパー。パイプ文字は変換不能なので対応しない。
				return Regex.Unescape(filemask
						.Replace("$|^", "|")
						.Replace("\\.", "\u0001")
						.Replace(".*?", "\\*")
						.Replace(".*", "\\*")
						.Replace(".", "\\?")
						.Replace("\u0001", "\\.")
					).TrimStart(new char[] { '^' }).TrimEnd(new char[] { '$' });
			} else {
				return "";
			}
		}

		/// <summary>
		/// Only non-empty regex masks are checked, by matching against an empty string and treating
		/// any exception as invalid.
		/// </summary>
		internal static bool IsFileMaskValid(string filemask, bool isRegexp) {
			if (isRegexp && !string.IsNullOrEmpty(filemask)) {
				try {
					Regex.Match("", filemask);
					return true;
				} catch {
					return false;
				}
			} else {
				return true;
			}
		}

		internal static Regex createRegex(string[] filters) {
			if (filters==null || filters.Length==0) {
				return null;
			} else {
				// Each filter gets its own group, so {"a","b"} gives "(a)|(b)".
				return createRegex("(" + String.Join(")|(", filters) + ")");
			}
		}
		private static Regex createRegex(string pattern) {
			if (string.IsNullOrEmpty(pattern)) {
				return null;
			} else {
				try {
					// An invalid pattern throws ArgumentException; the fallback is built without
					// IgnoreCase.
					return new Regex(pattern, RegexOptions.IgnoreCase);
				} catch (ArgumentException) {
					return new Regex(EMPTY_REGEXTEXT);
				}
			}
		}
	}
}
