/*
 * Defines the search modes as fixed instances. Each bundles a display name, a label for matches,
 * optional regex options, and delegates that build the grep engine and the list and export column
 * headers. A GrepCond's GrepMode holds one of them, and CreateGrepObject hands that condition to
 * the mode's engine factory. Four modes carry regex options and require a keyword, while the two
 * inspection modes carry none. ALLDef lists all six so that a saved name can be looked up.
 */
using System;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using AlnoRio.grep;
using AlnoRio.util;

namespace AlnoRio.data {
	class SearchModeInfo : BaseCode {

		delegate GrepBase CreateGrepObjectDelegate(GrepCond cond);
		delegate ColumnHeader[] CreateColumnHeaderDelegate();
		delegate String[] createColumnTextHeaderDelegate();

		internal String MatchName { get; private set; }
		internal RegexOptions? RegexOption { get; private set; }
		/// <summary>
		/// The two inspection modes pass null options, so they run without a keyword;
		/// RegexOptions.None still counts as requiring one.
		/// </summary>
		internal bool RequiresKeyword {
			get{
				return RegexOption != null;
			}
		}
		internal bool IsMultilineGrep {
			get {
				// Tests the Multiline bit alone: "/msg" (Multiline | Singleline) and "/mg" give
				// true, while None or null give false.
				if (this.RegexOption != null && ((RegexOptions) this.RegexOption & RegexOptions.Multiline) == RegexOptions.Multiline){
					return true;
				}
				return false;
			}
		}
		CreateGrepObjectDelegate createGrepObjectMethod;
		/// <summary>
		/// The inspection factories ignore the condition they are given.
		/// </summary>
		internal GrepBase CreateGrepObject(GrepCond cond) {
			return createGrepObjectMethod(cond);
		}

		CreateColumnHeaderDelegate createFileColumnHeaderMethod;
		internal ColumnHeader[] createFileColumnHeader() {
			ColumnHeader[] headers = createFileColumnHeaderMethod();
			// Widths come from settings after the headers are built; the file and match lists keep
			// separate settings.
			UIUtil.setListViewWidth(headers, Properties.Settings.Default.MainForm_FileListWidthSettings);
			return headers;
		}
		createColumnTextHeaderDelegate createFileColumnTextHeaderMethod;
		internal String[] createFileColumnTextHeader() {
			return createFileColumnTextHeaderMethod();
		}
		CreateColumnHeaderDelegate createMatchColumnHeaderMethod;
		internal ColumnHeader[] createMatchColumnHeader() {
			ColumnHeader[] headers = createMatchColumnHeaderMethod();
			UIUtil.setListViewWidth(headers, Properties.Settings.Default.MainForm_MatchListWidthSettings);
			return headers;
		}
		createColumnTextHeaderDelegate createMatchColumnTextHeaderMethod;
		internal String[] createMatchColumnTextHeader() {
			return createMatchColumnTextHeaderMethod();
		}

		private SearchModeInfo(String name, String matchName, RegexOptions? regexOption, CreateGrepObjectDelegate createGrepObjectMethod, CreateColumnHeaderDelegate createFileColumnHeaderMethod, createColumnTextHeaderDelegate createFileColumnTextHeaderMethod, CreateColumnHeaderDelegate createMatchColumnHeaderMethod, createColumnTextHeaderDelegate createMatchColumnTextHeaderMethod)
			: base(name) {
			this.MatchName = matchName;
			this.RegexOption = regexOption;
			this.createGrepObjectMethod = createGrepObjectMethod;
			this.createFileColumnHeaderMethod = createFileColumnHeaderMethod;
			this.createFileColumnTextHeaderMethod = createFileColumnTextHeaderMethod;
			this.createMatchColumnHeaderMethod = createMatchColumnHeaderMethod;
			this.createMatchColumnTextHeaderMethod = createMatchColumnTextHeaderMethod;
		}


		/// <summary>
		/// Its engine is created with false and does not use the condition.
		/// </summary>
		internal static readonly SearchModeInfo INSPECT_GREP = new SearchModeInfo("改行インデント走査のみ", "検出箇所", null,
			(GrepCond cond) => { return new LineInspectGrep(false); },
			() => {return FoundFile.createListViewColumnHeader("インデント");},
			() => {return FoundFile.createExportHeader("インデント");},
			() => {return FoundMatch.createMatchColumnHeader("検出内容");},
			() => {return FoundMatch.createExportHeader("検出内容");}
		);

		/// <summary>
		/// The hash algorithm is read from settings each time a delegate runs, so a changed setting
		/// applies to the next engine and headers, and the header text names that algorithm.
		/// </summary>
		internal static readonly SearchModeInfo HASH_INSPECT = new SearchModeInfo("ハッシュ一括算出", "算出エラー", null,
			(GrepCond cond) => { return new HashInspect(Def.HashAlgorithm.FromName(Properties.Settings.Default.Inspect_HashAlgorithm).Name); },
			() => { return FoundFile.createListViewColumnHeader(Def.HashAlgorithm.FromName(Properties.Settings.Default.Inspect_HashAlgorithm).Name + "ハッシュ"); },
			() => { return FoundFile.createExportHeader(Def.HashAlgorithm.FromName(Properties.Settings.Default.Inspect_HashAlgorithm).Name + "ハッシュ"); },
			() => { return FoundMatch.createMatchColumnHeader("検出内容"); },
			() => { return FoundMatch.createExportHeader("検出内容"); }
		);

		/// <summary>
		/// Static fields initialize in declaration order, so INSPECT_GREP and HASH_INSPECT must
		/// stay above ALLDef, or they would be null when it is built.
		/// </summary>
		internal static readonly Def<SearchModeInfo> ALLDef = new Def<SearchModeInfo> (
			new SearchModeInfo("行内全検索(/g)", "合致箇所", RegexOptions.None,
				(GrepCond cond) => { return new LineAllGrep(cond); },
				() => {return FoundFile.createListViewColumnHeader("+マッチ");},
				() => {return FoundFile.createExportHeader("マッチ");},
				() => {return FoundMatch.createMatchColumnHeader("合致文字列");},
				() => {return FoundMatch.createExportHeader("合致文字列");}
			),
			new SearchModeInfo("行検索", "合致行", RegexOptions.None,
				(GrepCond cond) => { return new LineGrep(cond); },
				() => {return FoundFile.createListViewColumnHeader("+合致行");},
				() => {return FoundFile.createExportHeader("合致行");},
				() => {return FoundMatch.createMatchColumnHeader("合致文字列");},
				() => {return FoundMatch.createExportHeader("合致文字列");}
			),
			new SearchModeInfo("複数行検索(/msg)", "合致箇所", RegexOptions.Multiline | RegexOptions.Singleline,
				(GrepCond cond) => {return new MultiLineGrep(cond); },
				() => {return FoundFile.createListViewColumnHeader("+マッチ");},
				() => {return FoundFile.createExportHeader("マッチ");},
				() => {return FoundMatch.createMatchColumnHeader("合致文字列");},
				() => {return FoundMatch.createExportHeader("合致文字列");}
			),
			new SearchModeInfo("複数行厳密検索(/mg)", "合致箇所", RegexOptions.Multiline,
				(GrepCond cond) => { return new MultiLineGrep(cond); },
				() => {return FoundFile.createListViewColumnHeader("+マッチ");},
				() => {return FoundFile.createExportHeader("マッチ");},
				() => {return FoundMatch.createMatchColumnHeader("合致文字列");},
				() => {return FoundMatch.createExportHeader("合致文字列");}
			),
			INSPECT_GREP, HASH_INSPECT
		);


	}
}
