/*
 * Parses key/value configuration text into a string dictionary and builds lines for writing it
 * back. The constructor splits the text on any newline form, sends each line that has ':' or '='
 * after its first character to ParseKeyAndValue, and joins values of repeated keys with CRLF.
 * Static helpers format "key:value" lines, split comma lists and "#@#"-separated arrays, and build
 * bounded history lists. The readers look up values and set ReadExistingKey when a stored key is
 * found. Boolean and flagged values use the "on" prefix both when written and when read.
 */
using System;
using System.Collections.Generic;

namespace AlnoRio.util {
    /// <summary>
    /// 設定ファイルの管理クラス
    /// </summary>
    class ConfigHelper : Dictionary<string, string> {

        /// <summary>
        /// DEFAULT leaves the value text as it follows the separator, WINMERGE cuts it at "##" and
        /// trims it, and TRIMQUOTE removes surrounding double quotes.
        /// </summary>
        internal enum ParseOption { DEFAULT, TRIMQUOTE, WINMERGE }
        internal static readonly char[] KEY_SEPARATOR = new char[] { ':', '=' };
        internal static readonly char[] NEWLINE_CHAR = new char[] { '\r', '\n' };
        internal static readonly string[] SPLIT_NEWLINES = new string[] { "\r\n", "\r", "\n" };
        internal const string NEWLINE = "\r\n";
        internal const string ARRAY_SPLITTER = "#@#";
        /// <summary>
        /// 設定ファイルのコンストラクタ。
        /// </summary>
        /// <param name="filetext">設定ファイルの内容</param>
        /// <param name="option">オプション</param>
        internal ConfigHelper(string filetext, ParseOption option) {
            if (filetext == null) {
                return;
            }
            string value, key;
            foreach (string confStr in filetext.Split(SPLIT_NEWLINES, StringSplitOptions.RemoveEmptyEntries)) {
                // A result greater than zero skips lines without a separator and lines that start
                // with one, which would give an empty key.
                if (confStr.IndexOfAny(KEY_SEPARATOR) > 0) {
                    key = ParseKeyAndValue(confStr, option, out value);
                    // Repeated keys accumulate rather than overwrite, so "a:1" then "a:2" gives
                    // "1\r\n2".
                    if (ContainsKey(key)) {
                        this[key] = this[key] + NEWLINE + value;
                    } else {
                        this[key] = value;
                    }
                }
            }
        }
        /// <summary>
        /// 設定ファイルから読み込んだキーを参照しているか。
        /// </summary>
        internal bool ReadExistingKey { get; private set; }
        const string BOOL_YES = "on";
        internal const string TIMESTAMP_FORMAT = "yyyy/MM/dd HH:mm:ss";

        /// <summary>
        /// 行を解析して「キー」と「値」を返す。
        /// </summary>
        /// <param name="line">設定行</param>
        /// <param name="option">解析オプション</param>
        /// <param name="value">値</param>
        /// <returns>キー</returns>
        static internal string ParseKeyAndValue(string line, ParseOption option, out string value) {
            // ':' または '='で区切る。
            int sep = line.IndexOfAny(KEY_SEPARATOR);
            if (sep > 0) {
                string ret = line.Substring(0, sep).Trim();
                // Only the key is trimmed, so under DEFAULT and TRIMQUOTE "k: v " yields the value
                // " v ".
                value = line.Substring(sep + 1);
                if (option == ParseOption.WINMERGE) {
                    // WinMerge式の行文字列
                    if (value.IndexOf("##") >= 0) {
                        // ##以降はコメント
                        value = value.Substring(0, value.IndexOf("##"));
                    }
                    value = value.Trim();
                } else if (option == ParseOption.TRIMQUOTE) {
                    // 前後の”を取り除いて、”“を”へ置換する。
                    if (value.Length >= 2 && value.StartsWith("\"") && value.EndsWith("\"")) {
                        // For example "\"a\"\"b\"" becomes a"b; a value with a quote at only one
                        // end stays unchanged.
                        value = value.Substring(1, value.Length - 2).Replace("\"\"", "\"");
                    }
                }
                return ret;
            } else {
                // With no separator, or one at position zero, the whole trimmed line is the key
                // and the value is empty.
                value = "";
                return line.Trim();
            }
        }

        /// <summary>
        /// 設定ファイルを新規に書き出す場合の設定値を取得する。
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="value">値</param>
        /// <returns></returns>
        static internal string ToConfigLine(string key, string value) {
            if (key == null || value == null) {
                return string.Empty;
            }
            return key + ":" + value + NEWLINE;
        }
        /// <summary>
        /// 設定ファイルを新規に書き出す場合の設定値を取得する。
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="value">値（trueのみ出力）</param>
        /// <returns></returns>
        static internal string ToConfigLine(string key, bool value) {
            // A false value writes nothing, so the missing key later reads back as false through
            // GetBoolValue.
            if (key == null || !value) {
                return string.Empty;
            }
            return key + ":" + BOOL_YES + NEWLINE;
        }
        /// <summary>
        /// 設定ファイルを新規に書き出す場合の設定値を取得する。
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="value">値</param>
        /// <param name="flg">true時のみon/off状態を出力</param>
        /// <returns></returns>
        static internal string ToConfigLine(string key, string value, bool flg) {
            if (key == null || value == null) {
                return string.Empty;
            }
            // The prefix is joined straight to the value, so ("k","x",true) gives "k:onx\r\n", and
            // the ref-flag GetStringValue removes those two characters again.
            return key + ":" + (flg ? BOOL_YES : string.Empty) + value + NEWLINE;
        }

        /// <summary>
        /// 文字列をカンマで区切り配列として取得する。
        /// </summary>
        /// <param name="texts">文字列</param>
        static internal string[] SplitComma(string texts) {
            if (string.IsNullOrEmpty(texts)) {
                return new string[0];
            }
            return texts.Split(new string[] { "," }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// 文字列を改行で区切り配列として取得する。
        /// </summary>
        /// <param name="texts">文字列</param>
        static internal string[] SplitArray(string texts) {
            if (string.IsNullOrEmpty(texts)) {
                return new string[0];
            }
            // Entries are separated by CRLF, "#@#", CRLF, the same sequence CreateHistoryString
            // builds from NEWLINE plus ToArraySplitLine.
            return texts.Split(new string[] { "\r\n" + ARRAY_SPLITTER + "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        }

        /// <summary>
        /// 配列を改行で区切るための文字列
        /// </summary>
        /// <returns></returns>
        static internal string ToArraySplitLine() {
            return ARRAY_SPLITTER + "\r\n";
        }

        /// <summary>
        /// 変更履歴用の配列文字列フォーマットを作る
        /// </summary>
        /// <param name="newText"></param>
        /// <param name="maxCount"></param>
        /// <param name="historiesText"></param>
        /// <returns></returns>
        static internal string CreateHistoryString(string newText, int maxCount, string historiesText) {
            // A positive maxCount puts newText first, a negative one leaves it out, and zero
            // returns an empty string. For example, with maxCount 3, newText "b" and stored
            // entries a, b, c, d, the result holds b, a, c: b is skipped as a case-insensitive
            // duplicate, and the loop stops when the count reaches 3.
            string histories = maxCount > 0 ? newText : "";
            if (maxCount != 0) {
                int cnt = 1;
                foreach (string text in SplitArray(historiesText)) {
                    // The count starts at 1 for the new entry, so at most Math.Abs(maxCount) - 1
                    // old entries are kept.
                    if (cnt >= Math.Abs(maxCount)) {
                        break;
                    }
                    if (!string.Equals(newText, text, StringComparison.InvariantCultureIgnoreCase)) {
                        histories += NEWLINE + ToArraySplitLine() + text;
                        cnt++;
                    }
                }
            }
            return histories;
        }

        /// <summary>
        /// 設定値を取得する。
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns></returns>
        internal string GetStringValue(string key) {
            if (this.ContainsKey(key)) {
                // The flag is only ever set to true here, so it shows whether any lookup since
                // construction hit an existing key.
                ReadExistingKey = true;
                return this[key];
            }
            return "";
        }
        /// <summary>
        /// 設定値を取得する。
        /// </summary>
        /// <param name="key">キー</param>
        /// <param name="flg">on/off状態を取得</param>
        /// <returns></returns>
        internal string GetStringValue(string key, ref bool flg) {
            string val = GetStringValue(key);
            // A missing key returns "", which leaves the flag false and the value empty.
            flg = val.StartsWith(BOOL_YES);
            if (!flg) {
                return val;
            } else {
                return val.Substring(2);
            }
        }

        /// <summary>
        /// 設定値を取得する。
        /// </summary>
        /// <param name="key">キー</param>
        /// <returns></returns>
        internal bool GetBoolValue(string key) {
            string val = GetStringValue(key);
            // Only the exact, case-sensitive text "on" counts as true. Missing keys and any other
            // value give false.
            return val == BOOL_YES;
        }

    }
}
