/*
 * Classifies characters as full-width through a 65536-bit table that the static constructor fills
 * once, and rewrites full-width text into half-width forms. ToHankaku walks the input one char at
 * a time and passes CJK punctuation to jSymbol2Hankaku and kana to kana2hankaku. In regex mode it
 * keeps backslash escapes intact, escapes converted metacharacters, and turns voiced kana into
 * alternation groups that match the half-width, katakana and hiragana spellings. tryDakuon2Hankaku
 * and tryHandakuon2Hankaku let a half-width voice mark that follows a half-width kana replace that
 * kana with the same group.
 */
using System.Text;
using System.Text.RegularExpressions;
using System.Collections;

namespace AlnoRio.util
{
  /// <summary>
  /// 形文字の全角⇔半角変換機能を提供するクラス
  /// </summary>
  static class ConvZenHanUtil
  {
    /// <summary>
    /// Holds one bit per UTF-16 code unit; 0x10000 entries cover every char value, so Get(ch)
    /// cannot go out of range.
    /// </summary>
    private static readonly BitArray IsZenkakuArray;

    /// <summary>
    /// 単一文字を全角とする
    /// </summary>
    /// <param name="codes">full characters that cannot be defined by range</param>
    private static void SetZenkaku1(params int[] codes)
    {
      foreach (int code in codes)
      {
        IsZenkakuArray.Set(code, true);
      }
    }
    /// <summary>
    /// 全角の範囲を指定する
    /// </summary>
    private static void SetZenkakuRange(int from, int to)
    {
      // Both bounds are inclusive.
      for (int code = from; code <= to; ++code)
      {
        IsZenkakuArray.Set(code, true);
      }
    }

    /// <summary>
    /// 全角文字の Bitmap データを作成し、各フィールドを初期化する
    /// </summary>
    static ConvZenHanUtil()
    {
      // 文字コードの日本語部分が不規則に割り当てられているので、
      // 全角文字であるかどうかをあらかじめビットマップ化しておく
      IsZenkakuArray = new BitArray(0x10000);

      // These calls only set bits and never clear them, so their order does not matter. The
      // surrogate block 0xD800–0xDFFF lies between the Hangul and private-use ranges and stays
      // false.
      SetZenkakuRange(0xFF00, 0xFF60);	// FFnn 全角形
      SetZenkakuRange(0xFFE0, 0xFFE6);	// FFnn 全角形
      SetZenkaku1(0x00A7, 0x00A8, 0x00B0, 0x00B1, 0x00B4, 0x00B6, 0x00D7, 0x00F7);
      SetZenkakuRange(0x01CD, 0x01DC);
      SetZenkaku1(0x01F5, 0x02CA, 0x02CB, 0x02CD);
      SetZenkakuRange(0x0391, 0x03A9);    // ギリシャ文字大文字
      SetZenkakuRange(0x03B1, 0x03C9);    // ギリシャ文字小文字
      SetZenkaku1(0x0401);
      SetZenkakuRange(0x0410, 0x044F);    // キリル文字
      SetZenkaku1(0x0451);
      SetZenkakuRange(0x1100, 0x11FF);    // Hangul Jamo
      SetZenkaku1(
        0x2010, 0x2015, 0x2016, 0x2018, 0x2019, 0x201C, 0x201D, 0x2020, 0x2021, 0x2025,
        0x2026, 0x2030, 0x2032, 0x2033, 0x203B, 0x2051, 0x2103, 0x2116, 0x2121, 0x212B);
      SetZenkakuRange(0x2160, 0x2182);    // ローマ数字
      SetZenkaku1(
        0x2190, 0x2191, 0x2192, 0x2193, 0x21D2, 0x21D4, 0x2200, 0x2202, 0x2203, 0x2207,
        0x2208, 0x220B, 0x2211, 0x221A, 0x221D, 0x221E, 0x221F, 0x2220, 0x2225, 0x2227,
        0x2228, 0x2229, 0x222A, 0x222B, 0x222C, 0x222E, 0x2234, 0x2235, 0x223D, 0x2252,
        0x2260, 0x2261, 0x2266, 0x2267, 0x226A, 0x226B, 0x2282, 0x2283, 0x2286, 0x2287,
        0x22A5, 0x22BF, 0x2307, 0x2312, 0x2313, 0x2318, 0x2324, 0x2325, 0x2326, 0x2327,
        0x2328, 0x232B);
      SetZenkakuRange(0x23BE, 0x23CC);
      SetZenkaku1(0x23CE, 0x23DA, 0x23DB, 0x2423);
      SetZenkakuRange(0x2460, 0x24FE);    // 囲み英数字
      SetZenkaku1(
        0x2500, 0x2501, 0x2502, 0x2503, 0x250C, 0x250F, 0x2510, 0x2513, 0x2514, 0x2517,
        0x2518, 0x251B, 0x251C, 0x251D, 0x2520, 0x2523, 0x2524, 0x2525, 0x2528, 0x252B,
        0x252C, 0x252F, 0x2530, 0x2533, 0x2534, 0x2537, 0x2538, 0x253B, 0x253C, 0x253F,
        0x2542, 0x254B, 0x25A0, 0x25A1, 0x25B2, 0x25B3, 0x25BC, 0x25BD, 0x25C6, 0x25C7,
        0x25CB, 0x25CE, 0x25CF, 0x25EF);
      SetZenkakuRange(0x2600, 0x2638);
      SetZenkakuRange(0x263D, 0x265F);
      SetZenkaku1(0x2668, 0x266A, 0x266D, 0x266F);
      SetZenkakuRange(0x2701, 0x27BE);    // Dingbats
      SetZenkaku1(0x29BF);
      SetZenkakuRange(0x2E80, 0x9FFF);    // CJK
      SetZenkakuRange(0xAC00, 0xD7FF);    // Hangul Syllables
      SetZenkakuRange(0xE000, 0xFAFF);    // 私用領域、CJK互換漢字
      SetZenkakuRange(0xFE10, 0xFE19);    // Vertical Forms
      SetZenkakuRange(0xFE30, 0xFE6B);    // CJK Compatibility Forms, Small Form Variants
    }

    /// <summary>
    /// 文字が全角かどうかを判定する
    /// </summary>
    /// <param name="ch">判定する文字</param>
    /// <returns>全角文字ならtrue、半角文字ならfalse</returns>
    internal static bool IsZenkaku(char ch)
    {
      return IsZenkakuArray.Get(ch);
    }

    /// <summary>
    /// 文字を半角へ変換する。
    /// </summary>
    /// <param name="text">変換元文字列。</param>
    /// <param name="isRegex">正規表現検索時はtrue。</param>
    /// <returns>半角文字、変換不可能な文字はそのまま返す</returns>
    /// <remarks>全角→半角のみ。</remarks>
    internal static string ToHankaku(string text, bool isRegex)
    {
      // Null and empty input both give an empty string.
      if (string.IsNullOrEmpty(text))
        return string.Empty;

      var res = new StringBuilder();
      for (int i = 0; i < text.Length; ++i)
      {
        char ch = text[i];
        // In regex mode a backslash and the char after it are copied as a pair, so escapes such as
        // \d or \( are not converted. A lone backslash at the end falls through to the default
        // branch.
        if (isRegex && ch == '\\' && i + 1 < text.Length)
        {
          res.Append(ch);
          ++i;
          res.Append(text[i]);
        }
        else if (ch >= '\xFF01' && ch <= '\xFF5E')
        {
          // Full-width ASCII maps by a fixed offset: U+FF21 becomes 0x41 'A'. Regex.Escape keeps a
          // converted char such as '(' literal in the pattern.
          char h = (char)(ch - '\xFF01' + '\x21');
          if (isRegex)
            res.Append(Regex.Escape(h.ToString()));
          else
            res.Append(h);
        }
        else if (ch == '\x3000')
        {
          // The ideographic space is handled before the symbol range that also contains it.
          res.Append(' ');
        }
        else if (ch >= '\x3000' && ch <= '\x301F')
        {
          //記号
          char h = jSymbol2Hankaku(ch);
          // jSymbol2Hankaku returns unmapped symbols unchanged, and in regex mode those are
          // escaped as well.
          if (isRegex)
            res.Append(Regex.Escape(h.ToString()));
          else
            res.Append(h);
        }
        else if (ch >= '\x3041' && ch <= '\x309C')
        {
          //平仮名
          string h = kana2hankaku(ch);
          // A voiced kana yields a group of several chars that only a regex can use, so outside
          // regex mode the original char is kept. Example: が gives (ｶﾞ|ガ|が) in regex mode and
          // stays が otherwise.
          if (h.Length == 1 || isRegex)
            res.Append(h);
          else
            res.Append(ch);
        }
        else if (ch >= '\x30A1' && ch <= '\x30FC')
        {
          //片仮名
          string h = kana2hankaku(ch);
          // Katakana follow the same rule as hiragana.
          if (h.Length == 1 || isRegex)
            res.Append(h);
          else
            res.Append(ch);
        }
        else if (isRegex && ch == '\xFF9E' & i > 0)
        {
          // ﾞ
          string h = tryDakuon2Hankaku(text[i - 1]);
          // In regex mode, a half-width voice mark after a half-width kana replaces the kana
          // already appended with its group: ｶﾞ becomes (ｶﾞ|ガ|が). Removing one char relies on the
          // default branch having appended that kana unchanged.
          if (h != null)
          {
            res.Remove(res.Length - 1, 1);
            res.Append(h);
          }
        }
        else if (isRegex && ch == '\xFF9F' & i > 0)
        {
          // ﾟ
          string h = tryHandakuon2Hankaku(text[i - 1]);
          // The semi-voiced mark only combines with the ha row.
          if (h != null)
          {
            res.Remove(res.Length - 1, 1);
            res.Append(h);
          }
        }
        else
        {
          // A no-break space and the BOM become spaces. Yen, broken bar and macron forms map to
          // ASCII, and in regex mode the backslash is doubled and the bar escaped so both stay
          // literal.
          switch (ch)
          {
            case '\x00A0':
            case '\xFEFF':
              res.Append(' ');
              break;
            case '\x00A5':
            case '\xFFE5':
              if (isRegex)
                res.Append(@"\\");
              else
                res.Append('\\');
              break;
            case '\xFFE3':
            case '\x00AF':
              res.Append('~');
              break;
            case '\xFFE6':
            case '\x00A6':
              if (isRegex)
                res.Append(@"\|");
              else
                res.Append('|');
              break;
            default:
              res.Append(ch);
              break;
          }
        }
      }

      return res.ToString();
    }

    internal static char jSymbol2Hankaku(char ch)
    {
      // Several bracket styles collapse to the same ASCII or half-width char, so the mapping
      // cannot be reversed; unmapped chars come back unchanged.
      switch (ch)
      {
        case '\x3000':
          return ' ';
        case '、':
          return '､';
        case '。':
          return '｡';
        case '〈':
          return '<';
        case '〉':
          return '>';
        case '《':
          return '<';
        case '》':
          return '>';
        case '「':
          return '｢';
        case '」':
          return '｣';
        case '『':
          return '｢';
        case '』':
          return '｣';
        case '【':
          return '[';
        case '】':
          return ']';
        case '〔':
          return '[';
        case '〕':
          return ']';
        case '〖':
          return '[';
        case '〗':
          return ']';
        case '〘':
          return '[';
        case '〙':
          return ']';
        case '〚':
          return '[';
        case '〛':
          return ']';
        case '〜':
          return '~';
        case '〝':
          return '"';
        case '〞':
          return '"';
        case '〟':
          return '"';
        default:
          return ch;
      }
    }

    internal static string kana2hankaku(char ch)
    {
      // Voice marks are caught before the shift below, because adding 0x60 would turn U+309B and
      // U+309C into U+30FB '・' and U+30FC 'ー'.
      switch (ch)
      {
        case '゙':
          return "ﾞ";
        case '゚':
          return "ﾟ";
        case '゛':
          return "ﾞ";
        case '゜':
          return "ﾟ";
      }
      // Hiragana sit 0x60 below their katakana: か (U+304B) becomes カ (U+30AB), so one switch
      // serves both scripts.
      if (ch < '\x30A0')
        ch = (char)(ch + (0x30A1 - 0x3041));

      switch (ch)
      {
        case 'ァ':
          return "ｧ";
        case 'ア':
          return "ｱ";
        case 'ィ':
          return "ｨ";
        case 'イ':
          return "ｲ";
        case 'ゥ':
          return "ｩ";
        case 'ウ':
          return "ｳ";
        case 'ェ':
          return "ｪ";
        case 'エ':
          return "ｴ";
        case 'ォ':
          return "ｫ";
        case 'オ':
          return "ｵ";
        case 'カ':
          return "ｶ";
        case 'ガ':
          // Voiced forms return a parenthesised alternation; ToHankaku checks Length == 1 to tell
          // these apart from plain single-char results.
          return "(ｶﾞ|ガ|が)";
        case 'キ':
          return "ｷ";
        case 'ギ':
          return "(ｷﾞ|ギ|ぎ)";
        case 'ク':
          return "ｸ";
        case 'グ':
          return "(ｸﾞ|グ|ぐ)";
        case 'ケ':
          return "ｹ";
        case 'ゲ':
          return "(ｹﾞ|ゲ|げ)";
        case 'コ':
          return "ｺ";
        case 'ゴ':
          return "(ｺﾞ|ゴ|ご)";
        case 'サ':
          return "ｻ";
        case 'ザ':
          return "(ｻﾞ|ザ|ざ)";
        case 'シ':
          return "ｼ";
        case 'ジ':
          return "(ｼﾞ|ジ|じ)";
        case 'ス':
          return "ｽ";
        case 'ズ':
          return "(ｽﾞ|ズ|ず)";
        case 'セ':
          return "ｾ";
        case 'ゼ':
          return "(ｾﾞ|ゼ|ぜ)";
        case 'ソ':
          return "ｿ";
        case 'ゾ':
          return "(ｿﾞ|ゾ|ぞ)";
        case 'タ':
          return "ﾀ";
        case 'ダ':
          return "(ﾀﾞ|ダ|だ)";
        case 'チ':
          return "ﾁ";
        case 'ヂ':
          return "(ﾁﾞ|ヂ|ぢ)";
        case 'ッ':
          return "ｯ";
        case 'ツ':
          return "ﾂ";
        case 'ヅ':
          return "(ﾂﾞ|ヅ|づ)";
        case 'テ':
          return "ﾃ";
        case 'デ':
          return "(ﾃﾞ|デ|で)";
        case 'ト':
          return "ﾄ";
        case 'ド':
          return "(ﾄﾞ|ド|ど)";
        case 'ナ':
          return "ﾅ";
        case 'ニ':
          return "ﾆ";
        case 'ヌ':
          return "ﾇ";
        case 'ネ':
          return "ﾈ";
        case 'ノ':
          return "ﾉ";
        case 'ハ':
          return "ﾊ";
        case 'バ':
          return "(ﾊﾞ|バ|ば)";
        case 'パ':
          return "(ﾊﾟ|パ|ぱ)";
        case 'ヒ':
          return "ﾋ";
        case 'ビ':
          return "(ﾋﾞ|ビ|び)";
        case 'ピ':
          return "(ﾋﾟ|ピ|ぴ)";
        case 'フ':
          return "ﾌ";
        case 'ブ':
          return "(ﾌﾞ|ブ|ぶ)";
        case 'プ':
          return "(ﾌﾟ|プ|ぷ)";
        case 'ヘ':
          return "ﾍ";
        case 'ベ':
          return "(ﾍﾞ|ベ|べ)";
        case 'ペ':
          return "(ﾍﾟ|ペ|ぺ)";
        case 'ホ':
          return "ﾎ";
        case 'ボ':
          return "(ﾎﾞ|ボ|ぼ)";
        case 'ポ':
          return "(ﾎﾟ|ポ|ぽ)";
        case 'マ':
          return "ﾏ";
        case 'ミ':
          return "ﾐ";
        case 'ム':
          return "ﾑ";
        case 'メ':
          return "ﾒ";
        case 'モ':
          return "ﾓ";
        case 'ャ':
          return "ｬ";
        case 'ヤ':
          return "ﾔ";
        case 'ュ':
          return "ｭ";
        case 'ユ':
          return "ﾕ";
        case 'ョ':
          return "ｮ";
        case 'ヨ':
          return "ﾖ";
        case 'ラ':
          return "ﾗ";
        case 'リ':
          return "ﾘ";
        case 'ル':
          return "ﾙ";
        case 'レ':
          return "ﾚ";
        case 'ロ':
          return "ﾛ";
        // Small ヮ, ヵ, ヶ and the old ヰ and ヱ have no half-width form of their own, so each falls
        // back to a full-size one.
        case 'ヮ':
          return "ﾜ";
        case 'ワ':
          return "ﾜ";
        case 'ヰ':
          return "ｲ";
        case 'ヱ':
          return "ｴ";
        case 'ヲ':
          return "ｦ";
        case 'ン':
          return "ﾝ";
        case 'ヴ':
          return "(ｳﾞ|ヴ|ゔ)";
        case 'ヵ':
          return "ｶ";
        case 'ヶ':
          return "ｹ";
        case 'ヷ':
          // These groups list only the half-width and katakana spellings.
          return "(ﾜﾞ|ヷ)";
        case 'ヸ':
          return "(ｲﾞ|ヸ)";
        case 'ヹ':
          return "(ｴﾞ|ヹ)";
        case 'ヺ':
          return "(ｦﾞ|ヺ)";
        case '・':
          return "･";
        case 'ー':
          return "ｰ";
        default:
          // Anything not listed, including a hiragana shifted above, comes back as a one-char
          // string that ToHankaku appends as it is.
          return ch.ToString();
      }
    }

    internal static string tryDakuon2Hankaku(char prevCh)
    {
      // Maps a half-width base kana to the group for its voiced form; ｳ gives the ヴ group. A base
      // with no voiced form, such as ﾅ, gives null.
      switch (prevCh)
      {
        case 'ｳ':
          return kana2hankaku('ヴ');
        case 'ｶ':
          return kana2hankaku('ガ');
        case 'ｷ':
          return kana2hankaku('ギ');
        case 'ｸ':
          return kana2hankaku('グ');
        case 'ｹ':
          return kana2hankaku('ゲ');
        case 'ｺ':
          return kana2hankaku('ゴ');
        case 'ｻ':
          return kana2hankaku('ザ');
        case 'ｼ':
          return kana2hankaku('ジ');
        case 'ｽ':
          return kana2hankaku('ズ');
        case 'ｾ':
          return kana2hankaku('ゼ');
        case 'ｿ':
          return kana2hankaku('ゾ');
        case 'ﾀ':
          return kana2hankaku('ダ');
        case 'ﾁ':
          return kana2hankaku('ヂ');
        case 'ﾂ':
          return kana2hankaku('ヅ');
        case 'ﾃ':
          return kana2hankaku('デ');
        case 'ﾄ':
          return kana2hankaku('ド');
        case 'ﾊ':
          return kana2hankaku('バ');
        case 'ﾋ':
          return kana2hankaku('ビ');
        case 'ﾌ':
          return kana2hankaku('ブ');
        case 'ﾍ':
          return kana2hankaku('ベ');
        case 'ﾎ':
          return kana2hankaku('ボ');
        default:
          return null;
      }
    }
    internal static string tryHandakuon2Hankaku(char prevCh)
    {
      // Only the ha row takes the semi-voiced mark; any other base gives null.
      switch (prevCh)
      {
        case 'ﾊ':
          return kana2hankaku('パ');
        case 'ﾋ':
          return kana2hankaku('ピ');
        case 'ﾌ':
          return kana2hankaku('プ');
        case 'ﾍ':
          return kana2hankaku('ペ');
        case 'ﾎ':
          return kana2hankaku('ポ');
        default:
          return null;
      }
    }
  }
}
