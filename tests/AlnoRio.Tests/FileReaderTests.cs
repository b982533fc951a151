/*
 * Checks how a FileReader built for text search classifies a file and decodes it. Each test writes
 * bytes into a TempFolder, calls Read on the file, and checks both the returned CharCode and the
 * reader's Text. Readers come from textReader, which sets the language profile that guides code
 * detection. One reader is reused across several Read calls to show that Text follows the last
 * file read and is null whenever the result is not text. The size limit passed to CreateReader is
 * checked at its exact boundary.
 */
using System.IO;
using System.Text;
using AlnoRio.data;
using AlnoRio.file;
using AlnoRio.util;
using Xunit;

namespace AlnoRio.Tests
{
    public class FileReaderTests
    {
        /// <summary>
        /// Builds a reader for TEXT search and picks the detection profile by its display name. The
        /// default is the Japanese profile; the Chinese and Korean rows pass their own so that
        /// multibyte bytes are judged under that language.
        /// </summary>
        static FileReader textReader(string lang = "日本語")
        {
            FileReader reader = Xdoc2txtUtil.CreateReader(SearchFileTypeInfo.TEXT);
            reader.ReadJEnc = FileReader.DefaultLangDef.FromName(lang);
            return reader;
        }

        [Theory]
        [MemberData(nameof(Samples.JapaneseFiles), MemberType = typeof(Samples))]
        public void Read_TellsTheJapaneseCodeAndDecodesTheTextWithoutBom(string name, string code, byte[] bytes)
        {
            using (var folder = new TempFolder())
            using (FileReader reader = textReader())
            {
                CharCode read = reader.Read(new FileInfo(folder.Write(name, bytes)));

                Assert.Equal(code, read.Name);
                Assert.IsAssignableFrom<CharCode.Text>(read);
                // The detected code must be the very instance the output-encoding list returns for
                // the same name, so results can be looked up by name and compared by reference.
                Assert.Same(read, FileReader.TextOutputEncodingDef.FromName(code));
                // Samples.Text has no BOM, so this holds for the UTF8 and UTF16 samples only when
                // the reader drops the BOM bytes they carry.
                Assert.Equal(Samples.Text, reader.Text);
            }
        }

        /// <summary>
        /// Each row gives the expected code name, the profile name, the .NET encoding used to write
        /// the bytes, and the text. The ASCII row holds tab, CR LF and escape characters, which
        /// must still be read as text.
        /// </summary>
        [Theory]
        [InlineData("ASCII", "日本語", "us-ascii", "plain text\twith tabs\r\n\u001b[1mbold\u001b[0m\r\n")]
        [InlineData("GBK", "中国語簡体字", "gb2312", "简体中文的测试\n")]
        [InlineData("Big5", "中国語繁体字", "big5", "繁體中文的測試\n")]
        [InlineData("UHC", "ハングル", "ks_c_5601-1987", "한국어 시험\n")]
        public void Read_TellsOtherCodesByTheLanguageProfile(string code, string lang, string encoding, string text)
        {
            using (var folder = new TempFolder())
            using (FileReader reader = textReader(lang))
            {
                CharCode read = reader.Read(new FileInfo(folder.Write("a.txt", Encoding.GetEncoding(encoding).GetBytes(text))));

                Assert.Equal(code, read.Name);
                Assert.Equal(text, reader.Text);
            }
        }

        [Fact]
        public void Read_BinaryZipAndImageAreNotText()
        {
            using (var folder = new TempFolder())
            using (FileReader reader = textReader())
            {
                // The same reader is reused, so after each non-text result Text must be null
                // rather than keep an earlier file's text.
                Assert.Same(FileType.BINARY, reader.Read(new FileInfo(folder.Write("a.dat", Samples.Binary))));
                Assert.Null(reader.Text);
                // A six-byte file named a.zip is enough for the ZipBinary result; no full archive
                // is needed.
                Assert.Same(FileType.ZipBinary, reader.Read(new FileInfo(folder.Write("a.zip", new byte[] { 0x50, 0x4B, 3, 4, 20, 0 }))));
                Assert.Null(reader.Text);
                CharCode png = reader.Read(new FileInfo(folder.Write("a.png", Samples.Png)));
                // Images come back as an instance of FileType.Image, so the check is on type, not
                // reference.
                Assert.IsType<FileType.Image>(png);
                Assert.Null(reader.Text);
            }
        }

        [Fact]
        public void Read_UnreadableFileIsReadErrorAndTheReaderGoesOn()
        {
            using (var folder = new TempFolder())
            using (FileReader reader = textReader())
            {
                // The file is never written, so opening it fails. The later read of b.txt shows
                // the same reader still works after the error.
                Assert.Same(FileType.READERROR, reader.Read(new FileInfo(Path.Combine(folder.Path, "missing.txt"))));
                Assert.Null(reader.Text);
                Assert.Same(CharCode.ASCII, reader.Read(new FileInfo(folder.Write("b.txt", Encoding.ASCII.GetBytes("ok")))));
                Assert.Equal("ok", reader.Text);
            }
        }

        [Fact]
        public void Read_FileOverTheLimitIsHugeAndNotMisread()
        {
            using (var folder = new TempFolder())
            {
                // Eleven bytes: over a limit of 10, but exactly at a limit of 11, where it is
                // read, so a file whose length equals the limit is admitted.
                var text = new FileInfo(folder.Write("a.txt", Encoding.ASCII.GetBytes("0123456789A")));
                var binary = new FileInfo(folder.Write("a.dat", Samples.Binary));
                using (FileReader reader = Xdoc2txtUtil.CreateReader(10, SearchFileTypeInfo.TEXT))
                {
                    Assert.Same(FileType.HUGEFILE, reader.Read(text));
                    Assert.Null(reader.Text);
                }
                // BINARY mode is checked too: an oversized binary file must come back as HUGEFILE,
                // not BINARY.
                using (FileReader reader = Xdoc2txtUtil.CreateReader(10, SearchFileTypeInfo.BINARY))
                {
                    Assert.Same(FileType.HUGEFILE, reader.Read(binary));
                    Assert.Null(reader.Text);
                }
                using (FileReader reader = Xdoc2txtUtil.CreateReader(11, SearchFileTypeInfo.TEXT))
                {
                    Assert.Same(CharCode.ASCII, reader.Read(text));
                }
            }
        }
    }
}
