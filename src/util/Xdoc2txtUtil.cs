/*
 * Builds the reader used to get searchable text from a file. Office-type files are converted by
 * running an external converter executable and capturing its standard output, binary files are
 * decoded with a configured single-byte encoding, and all others use the base reader. An extension
 * table, filtered by settings, maps each handled extension to an OfficeFile marker. The marker
 * returned from preamble detection tells callers that the text came from conversion.
 * Xdoc2txtReader.Read records the file before delegating, so GetPreamble can use its extension and
 * path.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Windows.Forms;
using AlnoRio.file;
using AlnoRio.data;

namespace AlnoRio.util
{
    static class Xdoc2txtUtil
    {
        internal const string XDOC2TXT_URL = "http://ebstudio.info/home/xdoc2txt.html";
        internal const string XDOC2TXT_FILENAME = "xdoc2txt.exe";

        /// <summary>
        /// Only the name reaches the base CharCode, with both other base arguments null; the
        /// longname argument is not passed on.
        /// </summary>
        internal class OfficeFile : CharCode
        {
            internal OfficeFile(string name, string longname) : base(name, null, null) { }
        }

        /// <summary>
        /// True for any OfficeFile, including iFilterFile; false for null or any other CharCode.
        /// </summary>
        internal static bool IsOfficeFile(CharCode charCode)
        {
            return charCode is OfficeFile;
        }

        /// <summary>
        /// Returns null unless the file exists and its lowercased name ends with the converter's
        /// file name; a major version of 2 adds "-u".
        /// </summary>
        internal static string getDefaultOption(string filename)
        {
            if (!File.Exists(filename) || !filename.ToLower().EndsWith(XDOC2TXT_FILENAME)) return null;
            return isXdoc2txtVer2(filename) ? "-u -x -g=0" : "-x -g=0";
        }

        /// <summary>
        /// Only a major version of exactly 2 counts; any exception while reading version info, such
        /// as for a missing file or null path, yields false.
        /// </summary>
        internal static bool isXdoc2txtVer2(string filename)
        {
            try
            {
                FileVersionInfo ver = FileVersionInfo.GetVersionInfo(filename);
                return ver.FileMajorPart == 2;
            }
            catch (Exception) { }
            return false;
        }

        private static KeyValuePair<string, OfficeFile> initItem(string ext, string name, string longname)
        {
            return new KeyValuePair<string, OfficeFile>(ext, new OfficeFile(name, longname));
        }

        /// <summary>
        /// Ordered table that getTargetExts walks; each entry has its own OfficeFile, even where
        /// the names repeat.
        /// </summary>
        internal static readonly List<KeyValuePair<string, OfficeFile>> AllExtList = new List<KeyValuePair<string, OfficeFile>>()
        {
            initItem(".pdf", "!PDF", "!PDFドキュメント"),
            initItem(".doc", "!Word", "!MS-Word"),
            initItem(".docx", "!Word", "!MS-Word2007"),
            initItem(".docm", "!Word", "!MS-Word2007"),
            initItem(".xls", "!Excel", "!MS-Excel"),
            initItem(".xlsx", "!Excel", "!MS-Excel2007"),
            initItem(".xlsm", "!Excel", "!MS-Excel2007"),
            initItem(".ppt", "!PPT", "!MS-PowerPoint"),
            initItem(".pptx", "!PPT", "!MS-PowerPoint2007"),
            initItem(".pptm", "!PPT", "!MS-PowerPoint2007"),
            initItem(".rtf", "!RichTxt", "!リッチテキスト"),
            initItem(".eml", "!EMAIL", "!EMAIL"),
            initItem(".html", "!HTML", "!HTML"),
            initItem(".mht", "!HTML", "!HTML"),
            initItem(".sxw", "!OOoWrtr", "!OpenOffice-Writer"),
            initItem(".sxc", "!OOoCalc", "!OpenOffice-Calc"),
            initItem(".sxi", "!OOoImpr", "!OpenOffice-Impress"),
            initItem(".sxd", "!OOoDraw", "!OpenOffice-Draw"),
            initItem(".odt", "!ODFText", "!ODF-Text"),
            initItem(".ods", "!ODFSprd", "!ODF-Spreadsheet"),
            initItem(".odp", "!ODFPres", "!ODF-Presentation"),
            initItem(".odg", "!ODFGrap", "!ODF-Graphics"),
            initItem(".jaw", "!JS1Taro", "!JS一太郎ver5"),
            initItem(".jtw", "!JS1Taro", "!JS一太郎ver5"),
            initItem(".jbw", "!JS1Taro", "!JS一太郎ver6"),
            initItem(".juw", "!JS1Taro", "!JS一太郎ver6"),
            initItem(".jfw", "!JS1Taro", "!JS一太郎ver7"),
            initItem(".jvw", "!JS1Taro", "!JS一太郎ver7"),
            initItem(".jtd", "!JS1Taro", "!JS一太郎"),
            initItem(".jtt", "!JS1Taro", "!JS一太郎"),
            initItem(".oas", "!Oasys", "!富士通Oasys"),
            initItem(".oa2", "!Oasys", "!富士通Oasys"),
            initItem(".oa3", "!Oasys", "!富士通Oasys"),
            initItem(".bun", "!Matsu", "!K3-松"),
            initItem(".wj2", "!Lotus", "!Lotus123"),
            initItem(".wj3", "!Lotus", "!Lotus123"),
            initItem(".wk3", "!Lotus", "!Lotus123"),
            initItem(".wk4", "!Lotus", "!Lotus123"),
            initItem(".123", "!Lotus", "!Lotus123"),
            initItem(".wri", "!WinWrit", "!Windows3.1Write"),
        };

        /// <summary>
        /// One shared instance, compared by reference in GetPreamble to decide whether "-i" is
        /// added.
        /// </summary>
        internal static readonly OfficeFile iFilterFile = new OfficeFile("!iFilter", "!iFilter抽出ファイル");

        /// <summary>
        /// Keeps the AllExtList entries whose extension appears exactly, case-sensitively, in the
        /// setting. For example, a setting of ".pdf,.doc" with iFilter extensions ".pdf" maps .pdf
        /// to iFilterFile and .doc to its Word entry. A null exe path fails the version check, so
        /// no iFilter entries are added.
        /// </summary>
        internal static Dictionary<string, OfficeFile> getTargetExts()
        {
            string[] targets = ConfigHelper.SplitComma(Properties.Settings.Default.Xdoc2txt_Exts);
            // An empty setting falls back to this built-in list.
            if (targets.Length == 0) targets = new string[] { ".pdf", ".doc", ".docx", ".docm", ".xls", ".xlsx", ".xlsm", ".ppt", ".pptx", ".pptm", ".rtf", ".eml", ".sxw", ".sxc", ".sxi", ".sxd", ".odt", ".ods", ".odp", ".odg" };

            Dictionary<string, OfficeFile> ret = new Dictionary<string, OfficeFile>();
            foreach (KeyValuePair<string, OfficeFile> pair in AllExtList)
            {
                if (Array.IndexOf(targets, pair.Key) >= 0) ret.Add(pair.Key, pair.Value);
            }
            if (isXdoc2txtVer2(GetExePath()) && Properties.Settings.Default.Xdoc2txt_UseIFilter)
            {
                foreach (string key in ConfigHelper.SplitComma(Properties.Settings.Default.Xdoc2txt_IFilterExts))
                {
                    // The indexer overwrites an existing entry instead of throwing as Add would on
                    // a duplicate key.
                    ret[key] = iFilterFile;
                }
            }
            return ret;
        }

        /// <summary>
        /// Uses the configured path, or else the converter's file name next to the application
        /// executable. Returns null when IsViewerExeOK rejects the path.
        /// </summary>
        internal static string GetExePath()
        {
            string path = Properties.Settings.Default.Xdoc2txt_Path;
            if (string.IsNullOrEmpty(path)) path = Path.Combine(Path.GetDirectoryName(Application.ExecutablePath), XDOC2TXT_FILENAME);
            return FileOpenUtil.IsViewerExeOK(path) ? path : null;
        }

        internal static string GetXdoc2txtOption()
        {
            string option = Properties.Settings.Default.Xdoc2txt_Option;
            // Double quotes are stripped from a configured option; with none configured, the
            // default may be null if no usable exe is found.
            return string.IsNullOrEmpty(option) ? getDefaultOption(GetExePath()) : option.Replace("\"", "");
        }

        /// <summary>
        /// An OFFICE request falls back to a plain FileReader when no converter is found; every
        /// reader gets ReadJEnc from the settings.
        /// </summary>
        internal static FileReader CreateReader(int maxDataSize, SearchFileTypeInfo fileType)
        {
            FileReader reader;
            if (fileType == SearchFileTypeInfo.OFFICE && GetExePath() != null)
            {
                reader = new Xdoc2txtReader(maxDataSize);
            }
            else if (fileType == SearchFileTypeInfo.BINARY)
            {
                reader = new BinaryReader(maxDataSize);
            }
            else
            {
                reader = new FileReader(maxDataSize);
            }
            reader.ReadJEnc = FileReader.DefaultLangDef.FromName(Properties.Settings.Default.Lang_EucCode);
            return reader;
        }

        internal static FileReader CreateReader(SearchFileTypeInfo fileType)
        {
            // The size limit uses decimal megabytes: a setting of 5 gives 5,000,000 bytes.
            return CreateReader(Properties.Settings.Default.Grep_MaxFilesizeMB * 1000000, fileType);
        }

        private class Xdoc2txtReader : FileReader
        {
            private FileInfo file;
            /// <summary>
            /// These field initialisers run once per reader, so settings changed later do not
            /// affect an existing reader.
            /// </summary>
            private readonly string xdoc2txtExePath = GetExePath();
            private readonly string xdoc2txtOption = GetXdoc2txtOption();
            private readonly Dictionary<string, OfficeFile> targetExts = getTargetExts();

            internal Xdoc2txtReader(int maxDataSize) : base(maxDataSize) { }

            override public CharCode Read(FileInfo file)
            {
                // GetPreamble reads this field, so it must be set before base.Read.
                this.file = file;
                return base.Read(file);
            }

            protected override CharCode GetPreamble(long fileLength)
            {
                // The lowercased extension only matches lowercase keys; AllExtList keys are
                // lowercase, and iFilter keys are stored as written in the settings.
                string ext = file.Extension.ToLower();
                if (targetExts.ContainsKey(ext))
                {
                    OfficeFile officeFile = targetExts[ext];
                    // For option "-x -g=0" and file a.pdf, the arguments are: -x -g=0 "a.pdf"
                    // (with " -i" before the path for iFilter entries).
                    using (Process p = Process.Start(new ProcessStartInfo(xdoc2txtExePath)
                    {
                        Arguments = xdoc2txtOption + (officeFile == iFilterFile ? " -i" : "") + " \"" + file.FullName + "\"",
                        CreateNoWindow = true,
                        UseShellExecute = false,
                        RedirectStandardOutput = true,
                    }))
                    {
                        // Output is read to the end before waiting, so a full output pipe cannot
                        // block the child process while this thread waits.
                        text = p.StandardOutput.ReadToEnd();
                        p.WaitForExit(20000);
                        // Success needs exit code 0 and non-empty captured text; otherwise normal
                        // detection runs on the raw file.
                        if (p.ExitCode == 0 && Text.Length > 0) return officeFile;
                    }
                }
                return base.GetPreamble(fileLength);
            }
        }

        /// <summary>
        /// Decodes binary files with a single-byte encoding in which any undecodable byte becomes a
        /// newline.
        /// </summary>
        internal class BinaryReader : FileReader
        {
            private Encoding binaryEncoding;

            internal BinaryReader(int maxDataSize) : base(maxDataSize) {
                CharCode.Text readEncoding = BinaryReadEncodingDef.FromName(Properties.Settings.Default.BinaryGrep_1ByteCharCode);
                // The encoding is cloned to get a writable copy, because the fallback on the
                // shared encoding instance cannot be changed.
                binaryEncoding = (Encoding)readEncoding.GetEncoding().Clone();
                binaryEncoding.DecoderFallback = new DecoderReplacementFallback("\n");
                // This changes the shared JAVABIN encoding, so every later use of it also maps bad
                // bytes to newlines.
                FileType.JAVABIN.GetEncoding().DecoderFallback = binaryEncoding.DecoderFallback;
            }

            override public CharCode Read(FileInfo file)
            {
                CharCode code = base.Read(file);
                // Bin results are decoded again from offset 0, using the detected encoding when
                // there is one and binaryEncoding otherwise.
                if (code is FileType.Bin) text = GetString(code.GetEncoding() != null ? code.GetEncoding() : binaryEncoding, 0);
                return code;
            }

            protected override CharCode GetPreamble(long fileLength)
            {
                CharCode code = base.GetPreamble(fileLength);
                // A Bin result is dropped when the length read differs from the file length.
                if (code is FileType.Bin && Length != fileLength) code = null;
                return code;
            }
        }
    }
}
