using System.Text;

namespace AlnoRio.file
{
    /// <summary>
    /// Kind of file content: the name shown in the lists, the encoding that reads and writes it,
    /// and the leading bytes (BOM or magic number) that mark a file of this kind. Kinds are shared
    /// instances and are compared by reference.
    /// </summary>
    internal class CharCode : BaseCode
    {
        private readonly Encoding encoding;

        /// <summary>
        /// BOM or magic number at the head of the file; null or empty when the kind has none.
        /// </summary>
        internal readonly byte[] Bytes;

        protected internal CharCode(string name, Encoding encoding, byte[] bytes) : base(name)
        {
            this.encoding = encoding;
            this.Bytes = bytes;
        }

        /// <summary>
        /// The shared encoding of this kind; null for kinds that are not read as text.
        /// </summary>
        internal Encoding GetEncoding()
        {
            return encoding;
        }

        /// <summary>
        /// Text file kinds. Their encodings throw on characters they cannot hold, and write the BOM
        /// that the kind stands for.
        /// </summary>
        internal class Text : CharCode
        {
            internal Text(string name, Encoding encoding, byte[] bom) : base(name, encoding, bom) { }

            internal Text(string name, int codepage) : this(name, Encoding.GetEncoding(codepage, EncoderFallback.ExceptionFallback, DecoderFallback.ExceptionFallback), null) { }
        }

        internal static readonly Text ASCII = new Text("ASCII", 20127);
        internal static readonly Text SJIS = new Text("SJIS", 932);
        internal static readonly Text EUC = new Text("EUC", 51932);
        internal static readonly Text JIS = new Text("JIS", 50221);
        internal static readonly Text UTF8 = new Text("UTF8", new UTF8Encoding(true, true), new byte[] { 0xEF, 0xBB, 0xBF });
        internal static readonly Text UTF8N = new Text("UTF8N", new UTF8Encoding(false, true), null);
        internal static readonly Text UTF16 = new Text("UTF16", new UnicodeEncoding(false, true, true), new byte[] { 0xFF, 0xFE });
        internal static readonly Text BIG5 = new Text("Big5", 950);
        internal static readonly Text GBK = new Text("GBK", 936);
        internal static readonly Text UHC = new Text("UHC", 949);
        internal static readonly Text ANSI = new Text("ANSI", Encoding.Default.CodePage);
    }
}
