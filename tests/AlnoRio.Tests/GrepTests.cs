/*
 * Runs whole searches end to end, each over files laid out in a TempFolder. Grep builds a GrepCond
 * from empty condition text and fills in the target, mask, keyword, file type and optional path
 * filter. It then runs GrepResult.DoGrep to completion and returns the result, whose Files and
 * Matches tables the tests check. The office test points the extractor path setting at a program
 * in a stubs folder and restores it afterwards, since Settings.Default is shared by every test in
 * the process.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using AlnoRio.data;
using AlnoRio.Properties;
using Xunit;

namespace AlnoRio.Tests
{
    public class GrepTests
    {
        /// <summary>
        /// asteriskWildcard turns on EscapeAsterisk, under which a doubled asterisk in the keyword
        /// searches a literal asterisk. If DoGrep returns false, the assert reports result.Message,
        /// so a failed search stops the test here instead of yielding an empty result.
        /// </summary>
        internal static GrepResult Grep(string target, string keyword, SearchFileTypeInfo fileType, string filemask = "", PathFilterInfo pathFilter = null, bool asteriskWildcard = false)
        {
            GrepCond cond = GrepCond.FromText("");
            // The condition's filter is replaced only when one is given; otherwise the default
            // from the empty condition text stays.
            if (pathFilter != null) cond.PathFilter = pathFilter;
            cond.TargetPath = target;
            cond.Filemask = filemask;
            cond.Keyword.KeywordText = keyword;
            cond.Keyword.EscapeAsterisk = asteriskWildcard;
            cond.GrepFileType = fileType;
            var result = new GrepResult(cond);
            Assert.True(result.DoGrep(ThreadPriority.Highest, null, null, null), result.Message);
            return result;
        }

        [Fact]
        public void BinarySearch_FindsAnAsciiStringInsideABinaryFile()
        {
            using (var folder = new TempFolder())
            {
                folder.Write("a.dat", Samples.Binary);

                // The same file is searched twice: TEXT mode must not find the ASCII run inside
                // the binary bytes, and BINARY mode must find it exactly once.
                Assert.Empty(Grep(folder.Path, "HIDDEN_NAME", SearchFileTypeInfo.TEXT).Matches);
                var match = Grep(folder.Path, "HIDDEN_NAME", SearchFileTypeInfo.BINARY).Matches.Values.Single();
                Assert.Equal("HIDDEN_NAME", match.FoundText);
            }
        }

        [Fact]
        public void Wildcard_DoubledAsteriskSearchesAnAsterisk()
        {
            using (var folder = new TempFolder())
            {
                folder.Write("a.txt", Encoding.ASCII.GetBytes("a*b\r\na.b\r\naxyb\r\n"));

                // With wildcards on, "a**b" searches the literal "a*b", so the lines "a.b" and
                // "axyb" must not match.
                var result = Grep(folder.Path, "a**b", SearchFileTypeInfo.TEXT, asteriskWildcard: true);

                Assert.Equal(new[] { "a*b" }, result.Matches.Values.Select(m => m.FoundText));
            }
        }

        [Fact]
        public void FileMask_KeepsExactlyTheFilesEachPatternNames()
        {
            using (var folder = new TempFolder())
            {
                // The .csproj, .bak and .md5 names hold a masked extension, but not at the end, so
                // they show that each pattern must match the whole name.
                foreach (string name in new[] { "a.cs", "b.txt", "c.md", "a.csproj", "x.cs.bak", "b.txt.md5" }) folder.Write(name, new byte[0]);

                var result = Grep(folder.Path, "x", SearchFileTypeInfo.TEXT, "*.cs;*.txt|*.md");

                Assert.Equal(new[] { "a.cs", "b.txt", "c.md" }, result.Files.Values.Select(f => f.Name));
                // Converting to a regex and back turns both separators, ; and |, into |, so the
                // mask reads back in one form.
                Assert.Equal("*.cs|*.txt|*.md", GrepCond.Regex2Wildcard(GrepCond.Wildcard2Regex("*.cs;*.txt|*.md")));
            }
        }

        [Fact]
        public void FolderFilters_MatchTheFullPathWrittenWithBackslashes()
        {
            using (var folder = new TempFolder())
            {
                Directory.CreateDirectory(Path.Combine(folder.Path, ".git"));
                Directory.CreateDirectory(Path.Combine(folder.Path, "sub"));
                foreach (string name in new[] { "a.txt", ".git/config", "sub/b.txt" }) folder.Write(name, Encoding.ASCII.GetBytes("x"));
                // The doubled backslashes in the C# literal become \\sub$ in the filter file, a
                // pattern for a backslash followed by sub at the end of the full path. The text
                // after ## is a comment. The expected files below show that the sub folder is left
                // out while .git is searched.
                string flt = folder.Write("sub.flt", Encoding.ASCII.GetBytes("name: no sub\r\ndef: include\r\nd: \\\\sub$ ## the sub folder\r\n"));

                // The built-in filter is looked up by its display name. Its expected files show
                // that .git is left out, so config is not found even though the mask names it.
                var sourceControl = Grep(folder.Path, "x", SearchFileTypeInfo.TEXT, "*.txt;config", PathFilterInfo.ALLDef.FromName("ソース管理FL除外"));
                var noSub = Grep(folder.Path, "x", SearchFileTypeInfo.TEXT, "*.txt;config", PathFilterInfo.FromFile(flt));

                // The names are sorted so the check does not depend on the order in which folders
                // are walked.
                Assert.Equal(new[] { "a.txt", "b.txt" }, sourceControl.Files.Values.Select(f => f.Name).OrderBy(n => n));
                Assert.Equal(new[] { "a.txt", "config" }, noSub.Files.Values.Select(f => f.Name).OrderBy(n => n));
            }
        }

        [Fact]
        public void OfficeSearch_ReadsPdfDocxAndOdtThroughTheExtractorStandIn()
        {
            // Walks up from the test output folder until a folder holding stubs is found, so the
            // extractor is located wherever the build puts the test binaries.
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(dir, "stubs"))) dir = Path.GetDirectoryName(dir);
            string extractor = Settings.Default.Xdoc2txt_Path;
            try
            {
                Settings.Default.Xdoc2txt_Path = Path.Combine(dir, "stubs", "xdoc2txt.exe");
                using (var folder = new TempFolder())
                {
                    foreach (string name in new[] { "keyword.pdf", "keyword.docx", "keyword.odt" })
                        File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", name), Path.Combine(folder.Path, name));

                    var result = Grep(folder.Path, "キーワード", SearchFileTypeInfo.OFFICE);

                    // Each file's CharCode name tells which document kind was extracted: Word, ODF
                    // text, then PDF, in that order.
                    Assert.Equal(new[] { "!Word", "!ODFText", "!PDF" }, result.Files.Values.Select(f => f.CharCode.Name));
                    Assert.Equal(3, result.Matches.Count);
                    // Each of the three files yields one match whose LineText is the whole
                    // extracted line.
                    Assert.All(result.Matches.Values, m => Assert.Equal("オフィス文書のキーワード検索", m.LineText));
                }
            }
            finally
            {
                Settings.Default.Xdoc2txt_Path = extractor;
            }
        }
    }
}
