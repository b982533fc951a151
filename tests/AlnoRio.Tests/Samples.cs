/*
 * Supplies one fixed Japanese text in six codes, plus binary and image byte samples, for the
 * reader, search and batch tests. Each JapaneseFiles row is written to disk under its name, and
 * its middle value is compared with the detected code's name. encode puts the BOM bytes before the
 * encoded text, so the decoded text expected for every row is Text.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace AlnoRio.Tests
{
    /// <summary>
    /// The same Japanese text in each code that the detection tells apart.
    /// </summary>
    public static class Samples
    {
        /// <summary>
        /// Line is the first line of every sample. Tests expect the keyword at column 3 of it and
        /// the whole line as match text.
        /// </summary>
        internal const string Line = "検索キーワード 漢字テスト";
        internal const string Text = Line + "\r\nsecond line\r\n";

        /// <summary>File name, the code's name as the file list shows it, the bytes.</summary>
        public static IEnumerable<object[]> JapaneseFiles()
        {
            yield return new object[] { "sjis.txt", "SJIS", encode("shift_jis") };
            yield return new object[] { "euc.txt", "EUC", encode("euc-jp") };
            yield return new object[] { "jis.txt", "JIS", encode("iso-2022-jp") };
            yield return new object[] { "utf8n.txt", "UTF8N", encode("utf-8") };
            yield return new object[] { "utf8.txt", "UTF8", encode("utf-8", 0xEF, 0xBB, 0xBF) };
            // GetBytes never writes a preamble and utf-16 here is little-endian, so the BOM is
            // added by hand to match.
            yield return new object[] { "utf16.txt", "UTF16", encode("utf-16", 0xFF, 0xFE) };
        }

        /// <summary>
        /// The ASCII run sits between non-text bytes. It is the string BINARY search must find and
        /// TEXT search must not.
        /// </summary>
        internal static readonly byte[] Binary = new byte[] { 0x4D, 0x5A, 0x00, 0x01, 0x02 }
            .Concat(Encoding.ASCII.GetBytes("HIDDEN_NAME")).Concat(new byte[] { 0x00, 0xFF, 0x10 }).ToArray();

        internal static readonly byte[] Png = { 0x89, 0x50, 0x4E, 0x47, 0x0D, 0x0A, 0x1A, 0x0A, 0x00, 0x00, 0x00, 0x0D };

        static byte[] encode(string encoding, params byte[] bom)
        {
            return bom.Concat(Encoding.GetEncoding(encoding).GetBytes(Text)).ToArray();
        }
    }
}
