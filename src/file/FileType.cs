using System.Text;

namespace AlnoRio.file
{
    /// <summary>
    /// Kinds of file that are not read as text: binaries, images, and files that could not be read
    /// or are over the size limit.
    /// </summary>
    internal class FileType : CharCode
    {
        protected internal FileType(string name, Encoding encoding, byte[] magic) : base(name, encoding, magic) { }

        /// <summary>
        /// Binary files; the binary search decodes them with their own encoding when they carry
        /// one, otherwise with the single-byte code chosen in the settings.
        /// </summary>
        internal class Bin : FileType
        {
            internal Bin(string name, Encoding encoding, params byte[] magic) : base(name, encoding, magic) { }
        }

        /// <summary>
        /// Images that the preview shows as a picture.
        /// </summary>
        internal class Image : FileType
        {
            internal Image(string name, params byte[] magic) : base(name, null, magic) { }
        }

        internal static readonly FileType READERROR = new FileType("ReadErr", null, null);
        internal static readonly FileType HUGEFILE = new FileType("Huge", null, null);
        internal static readonly Bin BINARY = new Bin("Binary", null);
        internal static readonly Bin ZipBinary = new Bin("ZIP", null, 0x50, 0x4B, 0x03, 0x04);
        // Strings in a Java class file are UTF-8. The encoding is a clone so that its
        // DecoderFallback can be set.
        internal static readonly Bin JAVABIN = new Bin("JavaBin", (Encoding)new UTF8Encoding(false).Clone(), 0xCA, 0xFE, 0xBA, 0xBE);
        internal static readonly Image PNG = new Image("PNG", 0x89, 0x50, 0x4E, 0x47);
        internal static readonly Image GIF = new Image("GIF", 0x47, 0x49, 0x46, 0x38);
        internal static readonly Image JPEG = new Image("JPEG", 0xFF, 0xD8, 0xFF);
        internal static readonly Image ICO = new Image("ICO", 0x00, 0x00, 0x01, 0x00);
    }
}
