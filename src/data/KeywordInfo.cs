/*
 * Holds one search keyword with its option flags and turns it into a .NET regular expression.
 * Plain text is first escaped by GetEscapedKeywordInner, which leaves the enabled wildcard
 * characters bare. parseRegexKeyword then rewrites bare '*' and '?' into regex wildcards and
 * collects '&'-separated parts, which extractAmpersand expands into every ordering joined by
 * ".*?". GetRegexKeyword adds multi-line and width handling, and GetRegexObject compiles the
 * result with the search mode's options. The same flags and text are written to and read back from
 * settings text through ConfigHelper, including a keyword history that drops duplicates of the
 * current text.
 */
using AlnoRio.ctl;
using AlnoRio.util;
using System.Xml.Serialization;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System;
using System.Collections.Generic;

namespace AlnoRio.data
{
    /// <summary>
    /// 検索キーワードを保持するデータストアです
    /// </summary>
    internal class KeywordInfo : WatermarkComboBox.ColorComboboxItem, WatermarkComboBox.FontComboboxItem
    {
        #region プロパティ
        /// <summary>キーワード文字列</summary>
        internal string KeywordText { get; set; }
        /// <summary>「？」のエスケープ為の「\」付与有無</summary>
        internal bool EscapeQuestion { get; set; }
        /// <summary>「*」のエスケープ為の「\」付与有無</summary>
        internal bool EscapeAsterisk { get; set; }
        /// <summary>「|」のエスケープ為の「\」付与有無</summary>
        internal bool EscapePipeOr { get; set; }
        /// <summary>「&amp;」のエスケープ為の「\」付与有無</summary>
        internal bool EscapeAmpersandAnd { get; set; }
        /// <summary>単語単位マッチング指定の有無</summary>
        internal bool KeywordWordSearch { get; set; }
        /// <summary>英大文字小文字マッチング無視の有無</summary>
        internal bool KeywordIgnoreCase { get; set; }
        /// <summary>全角半角マッチング無視の有無</summary>
        internal bool KeywordIgnoreZenHan { get; set; }
        /// <summary>正規表現キーワードの指定</summary>
        internal bool KeywordRegexp { get; set; }
        /// <summary>正規表現キーワードの「？」とか良く使うアレの有効化</summary>
        internal bool EnableRegexpWildcard { get; set; }
        #endregion プロパティ

        #region ColorComboboxItem FontComboboxItem 実装
        /// <summary>
        /// コンボボックスで選択時に表示する文字色です
        /// </summary>
        public Color ForeColor
        {
            get
            {
                // The colour is chosen from four settings by the two ignore flags: case only, case
                // and width, neither, or width only.
                if (KeywordIgnoreCase)
                {
                    if (!KeywordIgnoreZenHan)
                    {
                        return Properties.Settings.Default.CondColor_IgnoreCase;
                    }
                    return Properties.Settings.Default.CondColor_IgnoreCaseZenHan;
                }
                else
                {
                    if (!KeywordIgnoreZenHan)
                    {
                        return Properties.Settings.Default.CondColor_OptionBase;
                    }
                    return Properties.Settings.Default.CondColor_IgnoreZenHan;
                }
            }
        }
        /// <summary>
        /// コンボボックスで選択時に表示する文字フォントです
        /// </summary>
        public Font Font
        {
            get
            {
                if (KeywordRegexp)
                {
                    return Properties.Settings.Default.CondFont_Regex;
                }
                return Properties.Settings.Default.CondFont_Base;
            }
        }
        #endregion ColorComboboxItem FontComboboxItem 実装

        #region オーバーライド
        /// <summary>
        /// テキスト化した時はキーワードを返します
        /// </summary>
        public override string ToString()
        {
            // The combo box also displays this text as the item text.
            return KeywordText;
        }
        #endregion オーバーライド

        #region キーワードローカルファイル保存、取得
        /// <summary>
        /// 設定値ローカルファイルに保存する文字列を返します
        /// </summary>
        /// <returns>設定値の文字列</returns>
        internal string ToFileString()
        {
            // The flags are written first, in a fixed order, under the keys FromConfig reads back,
            // so the key strings must stay identical on both sides.
            string keyword = ConfigHelper.ToConfigLine("?", EscapeQuestion)
                    + ConfigHelper.ToConfigLine("*", EscapeAsterisk)
                    + ConfigHelper.ToConfigLine("|", EscapePipeOr)
                    + ConfigHelper.ToConfigLine("&", EscapeAmpersandAnd)
                    + ConfigHelper.ToConfigLine("単語", KeywordWordSearch)
                    + ConfigHelper.ToConfigLine("英大小", KeywordIgnoreCase)
                    + ConfigHelper.ToConfigLine("全角", KeywordIgnoreZenHan)
                    + ConfigHelper.ToConfigLine("正規", KeywordRegexp)
                    + ConfigHelper.ToConfigLine("併用", EnableRegexpWildcard);
            // Each line of a multi-line keyword becomes its own "keyword" entry.
            // StringSplitOptions.None keeps empty lines as empty entries.
            foreach (string kw in KeywordText.Split(ConfigHelper.SPLIT_NEWLINES, StringSplitOptions.None))
            {
                keyword += ConfigHelper.ToConfigLine("keyword", kw);
            }
            return keyword;
        }
        /// <summary>
        /// 履歴本体をローカルファイルに保存するための文字列を返します。同じキーワードは消えます
        /// </summary>
        /// <param name="maxCount">履歴を残さない場合は0を、指定した数までに絞りたい場合は1以上の数を、削除したい場合はマイナス数を指定</param>
        /// <param name="historiesText">既存の履歴</param>
        /// <returns>履歴の文字列</returns>
        internal string CreateHistoryString(int maxCount, string historiesText)
        {
            // Only a positive count puts the current keyword at the head. A negative count writes
            // only older entries, which drops the current text from the history.
            var result = (maxCount > 0) ? ToFileString() : "";
            if (maxCount != 0)
            {
                // cnt starts at 1, so at most |maxCount| - 1 older entries follow. For example,
                // maxCount 3 with current "foo" and history foo, bar, baz, qux yields foo, bar,
                // baz.
                int cnt = 1;
                foreach (var n in getAllHistories(historiesText))
                {
                    if (cnt >= Math.Abs(maxCount))
                    {
                        break;
                    }
                    // Entries whose text equals the current text are skipped and do not count
                    // toward the limit. The comparison is ordinal and case-sensitive.
                    if (KeywordText != n.KeywordText)
                    {
                        result += ConfigHelper.ToArraySplitLine() + n.ToFileString();
                        cnt++;
                    }
                }
            }
            return result;
        }
        /// <summary>
        /// Rebuilds a keyword from one parsed settings block, using the same keys that ToFileString
        /// writes.
        /// </summary>
        internal static KeywordInfo FromConfig(ConfigHelper load)
        {
            return new KeywordInfo
            {
                EscapeQuestion = load.GetBoolValue("?"),
                EscapeAsterisk = load.GetBoolValue("*"),
                EscapePipeOr = load.GetBoolValue("|"),
                EscapeAmpersandAnd = load.GetBoolValue("&"),
                KeywordWordSearch = load.GetBoolValue("単語"),
                KeywordIgnoreCase = load.GetBoolValue("英大小"),
                KeywordIgnoreZenHan = load.GetBoolValue("全角"),
                KeywordRegexp = load.GetBoolValue("正規"),
                EnableRegexpWildcard = load.GetBoolValue("併用"),
                KeywordText = load.GetStringValue("keyword")
            };
        }

        /// <summary>
        /// 履歴一覧を取得します
        /// </summary>
        internal static KeywordInfo[] getAllHistories(string texts)
        {
            var results = new List<KeywordInfo>();

            // Each array chunk is parsed on its own with the default ConfigHelper format. The list
            // keeps the order in which CreateHistoryString wrote the entries.
            foreach (var ftext in ConfigHelper.SplitArray(texts))
            {
                var f = FromConfig(new ConfigHelper(ftext, ConfigHelper.ParseOption.DEFAULT));
                results.Add(f);
            }
            return results.ToArray();
        }
        #endregion キーワードローカルファイル保存、取得

        #region キーワードチェック
        /// <summary>
        /// キーワードが複数行のテキストになっているかを判定します
        /// </summary>
        /// <returns>複数行テキストの場合はtrue</returns>
        internal bool IsMultilineKeyword()
        {
            // Only CRLF counts as a line break here, so a keyword containing a bare LF is treated
            // as single-line.
            return KeywordText.Contains("\r\n");
        }
        /// <summary>
        /// キーワードが正しい条件式になっているかを判定するため、キーワードにマッチするかをコンパイルするだけです
        /// </summary>
        internal bool IsKeywordValid()
        {
            // Plain-text keywords are accepted without compiling.
            if (!KeywordRegexp)
            {
                return true;
            }
            try
            {
                // The pattern is built with isMultilineGrep false. Matching against an empty
                // string forces the pattern to be parsed, and any exception, including parenthesis
                // errors raised by GetRegexKeyword, gives false.
                string rex = GetRegexKeyword(false);
                Regex.Match("", rex);
                return true;
            }
            catch (Exception)
            {
                // 条件式実行コンパイルエラー
                return false;
            }
        }
        #endregion キーワードチェック

        #region 検索キーワードとして展開
        /// <summary>
        /// キーワードをエスケープしない場合の情報を取得します
        /// </summary>
        /// <returns>キーワードのみ</returns>
        internal string GetUnescapedKeyword()
        {
            string keyword = KeywordText;
            if (EscapeAsterisk)
            {
                // ".*?" is replaced before ".*", so the lazy form becomes a single "*" rather than
                // "*?". For example, "a.*?b" becomes "a*b".
                keyword = keyword.Replace(".*?", "*").Replace(".*", "*");
            }
            if (EscapeQuestion)
            {
                // This runs after the star step, so the dots of ".*" are already gone and any
                // remaining '.' becomes '?'.
                keyword = keyword.Replace(".", "?");
            }
            if (EscapeAsterisk)
            {
                // The escaped literals go back to the doubled characters the user types, which
                // reverses GetEscapedKeywordInner.
                keyword = keyword.Replace(@"\*", "**");
            }
            if (EscapePipeOr)
            {
                keyword = keyword.Replace(@"\|", "||");
            }
            if (EscapeAmpersandAnd)
            {
                // "\x26" is the hex escape that GetEscapedKeywordInner writes for a doubled '&'.
                keyword = keyword.Replace(@"\x26", "&&");
            }
            if (KeywordWordSearch)
            {
                // Removes the word boundaries that word search adds.
                keyword = keyword.Replace("\\b", "");
            }
            // 正規表現のエスケープを解除する
            keyword = Regex.Unescape(keyword);
            return keyword;
        }

        /// <summary>
        /// 検索実施対象のキーワードを取得します
        /// </summary>
        /// <returns>キーワード</returns>
        internal string GetEscapedKeyword()
        {
            string work = GetEscapedKeywordInner();
            // With EnableRegexpWildcard set, the escaped text is returned as is. Otherwise it is
            // parsed from position 0, so bare '*', '?', '|' and '&' are expanded and word-search
            // boundaries wrap the whole result.
            if (EnableRegexpWildcard)
            {
                return work;
            }
            // 使いにくいだろうから対策
            int pos = 0;
            return parseRegexKeyword(work, ref pos);
        }

        /// <summary>
        /// キーワードを生のフル文字列で取得します
        /// </summary>
        /// <returns>キーワード</returns>
        private string GetEscapedKeywordInner()
        {
            StringBuilder sb = new StringBuilder();
            // Walks the text once and escapes regex metacharacters. For each enabled wildcard, a
            // single character stays bare for parseRegexKeyword, while a doubled one becomes an
            // escaped literal.
            for (int i = 0; i < KeywordText.Length; i++)
            {
                char wk = KeywordText[i];
                switch (wk)
                {
                    // These characters are always prefixed with a backslash so they match
                    // literally; a backslash itself becomes two backslashes.
                    case '$':
                    case '(':
                    case ')':
                    case '+':
                    case '.':
                    case '^':
                    case '{':
                    case '[':
                    case '\\':
                        sb.Append('\\');
                        sb.Append(wk);
                        break;

                    // When disabled, '*' is always literal. When enabled, "**" becomes "\*" and
                    // i++ consumes the second '*', while a single '*' stays bare for
                    // parseRegexKeyword to turn into ".*?". For example, "a**b*c" gives "a\*b*c".
                    case '*':
                        if (!EscapeAsterisk)
                        {
                            sb.Append("\\*");
                        }
                        else if (((i + 1) < KeywordText.Length) && KeywordText[i + 1] == '*')
                        {
                            sb.Append("\\*");
                            i++;
                        }
                        else
                        {
                            sb.Append('*');
                        }
                        break;
                    // Follows the same scheme as '*': a doubled '|' becomes a literal, and a
                    // single one stays bare as an OR.
                    case '|':
                        if (!EscapePipeOr)
                        {
                            sb.Append("\\|");
                        }
                        else if (((i + 1) < KeywordText.Length) && KeywordText[i + 1] == '|')
                        {
                            sb.Append("\\|");
                            i++;
                        }
                        else
                        {
                            sb.Append('|');
                        }
                        break;
                    // '?' has no doubled form. When enabled, every '?' stays bare and later
                    // matches one character.
                    case '?':
                        if (!EscapeQuestion)
                        {
                            sb.Append("\\?");
                        }
                        else
                        {
                            sb.Append('?');
                        }
                        break;
                    // '&' is not a regex metacharacter, so it is copied as is when disabled. A
                    // doubled '&' becomes "\x26", which parseRegexKeyword copies as an escape pair
                    // and never treats as a separator.
                    case '&':
                        if (!EscapeAmpersandAnd)
                        {
                            sb.Append(wk);
                        }
                        else if (((i + 1) < KeywordText.Length) && KeywordText[i + 1] == '&')
                        {
                            sb.Append(@"\x26");
                            i++;
                        }
                        else
                        {
                            sb.Append(wk);
                        }
                        break;
                    default:
                        sb.Append(wk);
                        break;
                }
            }
            return sb.ToString();
        }
        #endregion 検索キーワードとして展開

        #region 正規表現キーワード取得
        /// <summary>
        /// 正規表現オブジェクトを作成して返します
        /// </summary>
        /// <returns>入力キーワードの正規表現オブジェクト</returns>
        internal Regex GetRegexObject(SearchModeInfo grepMode)
        {
            // 複数行にわたるキーワードで最初に行った時は折り返しを許可するが、再度の絞り込みの場合は改行文字をキーワードとして扱う
            string rexkw = GetRegexKeyword(grepMode.IsMultilineGrep);

            RegexOptions rexopt = grepMode.RegexOption.Value;
            if (KeywordIgnoreCase)
            {
                // IgnoreCase is added on top of the search mode's options and never removed from
                // them.
                rexopt |= RegexOptions.IgnoreCase;
            }
            Regex rex;
            try
            {
                rex = new Regex(rexkw, rexopt);
            }
            catch (System.ArgumentException ex)
            {
                // Only the ArgumentException that .NET throws for an invalid pattern is wrapped
                // with the message. Exceptions from GetRegexKeyword pass through unchanged.
                throw new Exception("キーワードの正規表現に誤りがあります：" + ex.Message, ex);
            }

            return rex;
        }

        /// <summary>
        /// 使用中の正規表現キーワードを取得します
        /// </summary>
        /// <returns>正規表現式</returns>
        internal string GetRegexKeyword(bool isMultilineGrep)
        {
            string rexkw;
            // 生テキストの場合は事前にエスケープしておく
            if (!KeywordRegexp)
            {
                // Plain text is escaped first, so only the wildcard characters enabled by the
                // flags remain special.
                rexkw = GetEscapedKeywordInner();
            }
            else
            {
                rexkw = KeywordText;
            }

            // エスケープされた正規表現文字列
            if (!KeywordRegexp || EnableRegexpWildcard)
            {
                // A top-level ')' makes parseRegexKeyword stop early with pos on that character,
                // so a pos short of the end means a closing parenthesis with no opening one. Since
                // ')' stops parsing only when KeywordRegexp is set, this can only occur for regex
                // keywords with wildcards enabled.
                int posMax = rexkw.Length;
                int pos = 0;
                rexkw = parseRegexKeyword(rexkw, ref pos); // 生テキストも正規表現も取り扱いは同じ
                if (pos != posMax)
                {
                    throw new Exception("キーワードの正規表現に誤りがあります：開きカッコがありません。");
                }
            }

            // 複数行にわたるキーワードの場合
            if (IsMultilineKeyword())
            {
                if (isMultilineGrep)
                {
                    // 複数行grepの場合は改行文字を正規表現として扱い折り返しを許可する
                    rexkw = rexkw.Replace("\r\n", @"(\r\n?|\n)");
                }
                else if (KeywordWordSearch && rexkw.StartsWith(@"\b") && rexkw.EndsWith(@"\b"))
                {
                    // 「単語単位で検索」を指定し、キーワードの最初が「\b」で始まって最後が「\b」で終わっている場合
                    rexkw = rexkw.Substring(2, rexkw.Length - 4);
                    // For example, "\bfoo\r\nbar\b" is trimmed to "foo\r\nbar" and rejoined as
                    // "\bfoo\b|\bbar\b", so each line is matched as a whole word on its own.
                    rexkw = String.Join(@"\b|\b", rexkw.Split(ConfigHelper.SPLIT_NEWLINES, StringSplitOptions.RemoveEmptyEntries));
                    rexkw = @"\b" + rexkw + @"\b";
                }
                else
                {
                    // Otherwise the lines become alternatives, so any one of them matches. Empty
                    // lines are dropped, so no empty alternative appears.
                    rexkw = String.Join(@"|", rexkw.Split(ConfigHelper.SPLIT_NEWLINES, StringSplitOptions.RemoveEmptyEntries));
                }
            }

            // 全角半角を無視する場合
            if (KeywordIgnoreZenHan)
            {
                // This is applied last, to the finished pattern, so both the literal text and the
                // pattern syntax pass through ToHankaku.
                rexkw = ConvZenHanUtil.ToHankaku(rexkw, true);
            }

            return rexkw;
        }
        #endregion 正規表現キーワード取得

        #region 正規表現キーワード解析
        /// <summary>
        /// <para>入力文字列の正規表現キーワード取得解析処理をします</para>
        /// <para>「?」はピリオド「.」に変換</para>
        /// <para>「*」は「.*?」に変換</para>
        /// <para>「\」エスケープを解釈し、エスケープされていないカッコを介するまで親子関係を認識しない</para>
        /// </summary>
        /// <param name="keyword">残りのキーワード文字列</param>
        /// <param name="pos">逐次的に使うキーワード位置</param>
        /// <returns>正規表現文字列</returns>
        private string parseRegexKeyword(string keyword, ref int pos)
        {
            // Recursive: each '(' starts a nested call that returns at the matching ')', leaving
            // pos on that ')' for the caller to check and skip.
            StringBuilder sb = new StringBuilder();
            // &, | はブラケットを開いたところで子供関係をバラされるため、開き直した際のポジションに合わせて記録しておき、閉じた時に処理する
            List<int> ampPos = new List<int>() { sb.Length }; // 「&」の数だけ要素を追加する。初期値は文字列長初期値の「0」
            // Word boundaries are added only at the outermost call, because nested calls start
            // with pos past 0.
            bool wordSearch = KeywordWordSearch && pos == 0;
            while (pos < keyword.Length)
            {
                char cur = keyword[pos++];
                // 正規表現の無視系のエスケープ文字です
                if (cur == '\\')
                {
                    // A backslash and the character after it are copied as a pair, so escaped
                    // characters are never read as wildcards. A trailing backslash throws.
                    if (pos >= keyword.Length)
                    {
                        throw new Exception("キーワードの正規表現に誤りがあります：末尾「\\」エスケープシーケンス未指定です。");
                    }
                    sb.Append(cur);
                    sb.Append(keyword[pos]);
                    pos++;
                }
                else if ((cur == '*') && EscapeAsterisk)
                {
                    // 「*」の時、次字も「*」だった場合は、「*」そのものを検索したいと考える
                    sb.Append(IsEscape(keyword, ref pos) ? @"\*" : ".*?");
                }
                else if ((cur == '?') && EscapeQuestion)
                {
                    // '?' becomes '.', which matches exactly one character.
                    sb.Append('.');
                }
                else if (((cur == '|') && (EscapeAmpersandAnd || EscapePipeOr)))
                {
                    // A single '|' first expands the pending '&' parts, so '&' binds tighter than
                    // '|'. For example, "a&b|c" becomes "a.*?b|b.*?a|c".
                    if ((EscapeAmpersandAnd && (EscapePipeOr || KeywordRegexp)) && !IsEscape(keyword, ref pos))
                    {
                        extractAmpersand(sb, ampPos);
                    }
                    // With word search, boundaries placed around each '|' make every alternative a
                    // whole word.
                    if (wordSearch && EscapePipeOr)
                    {
                        sb.Append(@"\b");
                    }
                    sb.Append('|');
                    if (wordSearch && EscapePipeOr)
                    {
                        sb.Append(@"\b");
                    }
                }
                // 次字が「&」の場合は、「&」そのものを検索したいと考える
                else if ((cur == '&') && EscapeAmpersandAnd)
                {
                    // 二連「&」を挿し込みたい時
                    if (IsEscape(keyword, ref pos))
                    {
                        sb.Append('&');
                    }
                    else
                    {
                        // ここが&開始位置。処理を終えて次のブラケットが閉じるときに処理する
                        ampPos.Add(sb.Length);
                    }
                }
                else if ((cur == '(') && KeywordRegexp)
                {
                    // The nested call's output goes inside the parentheses. The nested level
                    // expands its own '&' parts, so a part never spans a parenthesis.
                    sb.Append('(');
                    sb.Append(parseRegexKeyword(keyword, ref pos));
                    if (!((pos < keyword.Length) && (keyword[pos] == ')')))
                    {
                        throw new Exception("キーワードの正規表現に誤りがあります：閉じカッコがありません。");
                    }
                    sb.Append(')');
                    pos++;
                }
                else if ((cur == ')') && KeywordRegexp)
                {
                    // Steps back so the caller sees the ')' and closes its group.
                    pos--;
                    break;
                }
                else
                {
                    sb.Append(cur);
                }
            }

            // 「&」が含まれている場合の組合せを展開する
            extractAmpersand(sb, ampPos);

            // 最初から「単語単位」とした場合
            if (wordSearch)
            {
                // For example, "foo" becomes "\bfoo\b".
                sb.Insert(0, @"\b");
                sb.Append(@"\b");
            }

            return sb.ToString();
        }

        /// <summary>
        /// 「&amp;」キーワードを分割し、「|」キーワードに再度結合して返します
        /// </summary>
        /// <param name="sb">結果値として書き出すテキスト</param>
        /// <param name="ampPos">「&amp;」で区切られた位置</param>
        private static void extractAmpersand(StringBuilder sb, List<int> ampPos)
        {
            // 「&」で分割して配列を作成し、再帰処理して結果が得られる編成を組む
            var splited = new List<string>();
            // Adding the end offset turns the list into slice boundaries. For example, offsets
            // [0,1] on "ab" become [0,1,2], giving "a" and "b". Empty slices, such as one from an
            // '&' at the very start, are skipped.
            ampPos.Add(sb.Length);
            for (int i = 0; i < ampPos.Count - 1; i++)
            {
                if (ampPos[i] < ampPos[i + 1])
                {
                    splited.Add(sb.ToString(ampPos[i], ampPos[i + 1] - ampPos[i]));
                }
            }
            if (ampPos.Count >= 1)
            {
                // いったん文字列を取り除いて再帰処理する
                sb.Length = ampPos[0];
                // sb is cut back to where the parts began, and the orderings are written in their
                // place. Int32.MinValue means no part has been chosen yet.
                extractAmpersand(sb, splited, Int32.MinValue);
            }
            // 「&」を操作完了したら「&」情報は不要
            ampPos.Clear();
            // The next part is set to start one past the current end, which skips a bare '|' the
            // caller appends next. When there was no '&', the single slice has been written back
            // unchanged.
            ampPos.Add(sb.Length + 1);
        }
        /// <summary>
        /// 「&amp;」再帰処理。
        /// </summary>
        /// <param name="sb">結果値として書き出すテキスト</param>
        /// <param name="splited">「&amp;」キーワードで分割済み</param>
        /// <param name="selectedIndex">システム的に元々選択されている文字</param>
        private static void extractAmpersand(StringBuilder sb, List<string> splited, int selectedIndex)
        {
            // システム的に元々選択されている文字が有効だったら退避(あとで一旦付ける)
            string selectedText = null;
            // The chosen part is written and marked null while the orderings of the rest are
            // built. It is restored at the end so sibling branches see the full list.
            if (selectedIndex >= 0 && selectedIndex < splited.Count)
            {
                selectedText = splited[selectedIndex];
                splited[selectedIndex] = null;
                sb.Append(selectedText);
            }

            // 未処理の「&」キーワードがひとつだった場合が有るなら保持(負数で初期化)
            int lastElementIndex = Int32.MinValue;
            // 次処理すべき位置を探す
            for (int i = 0; i < splited.Count; i++)
            {
                if (splited[i] != null)
                {
                    // lastElementIndex ends as MinValue when no part remains, as that part's index
                    // when exactly one remains, and as MaxValue when two or more remain.
                    lastElementIndex = (lastElementIndex == Int32.MinValue) ? i : Int32.MaxValue;
                }
            }
            // 処理すべき「&」キーワードが複数存在する場合
            if (lastElementIndex == Int32.MaxValue)
            {
                // システムが元選択していた文字がある場合は、いったん分離して再配置したい。
                if (selectedText != null)
                {
                    // The remaining parts follow the chosen one after ".*?", grouped so their
                    // alternatives stay behind it. For example, "a&b&c" gives
                    // a.*?(b.*?c|c.*?b)|b.*?(a.*?c|c.*?a)|c.*?(a.*?b|b.*?a), so the output grows
                    // with the factorial of the part count.
                    sb.Append(@".*?(");
                }
                bool first = true;
                for (int i = 0; i < splited.Count; i++)
                {
                    if (splited[i] != null)
                    {
                        if (first) // 次処理が必要なキーワードが複数発見される場合は区切り文字を追加する
                        {
                            first = false;
                        }
                        else
                        {
                            sb.Append('|');
                        }
                        extractAmpersand(sb, splited, i);
                    }
                }
                if (selectedText != null)
                {
                    sb.Append(')');
                }
            }
            // スタックの最後の文字だった場合は記録
            else if (lastElementIndex >= 0)
            {
                if (selectedText != null)
                {
                    // The last remaining part is joined to the chosen one by ".*?". At the top
                    // level with a single part, nothing precedes it and the part is copied as is.
                    sb.Append(@".*?");
                }
                sb.Append(splited[lastElementIndex]);
            }
            // システム選択テキストを元に戻しておく
            if (selectedText != null)
            {
                splited[selectedIndex] = selectedText;
            }
        }

        /// <summary>
        /// キーワード文字列の次字が現字と等しい文字列かのチェックです
        /// </summary>
        private bool IsEscape(string keyword, ref int pos)
        {
            // pos already points past the current character, so keyword[pos - 1] is the current
            // character and keyword[pos] the next. A match consumes the second character.
            if (((pos < keyword.Length) && (keyword[pos] == keyword[pos - 1])))
            {
                pos++;
                return true;
            }
            return false;
        }
        #endregion 正規表現キーワード解析

    }
}
