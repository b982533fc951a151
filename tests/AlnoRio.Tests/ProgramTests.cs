/*
 * Calls the program's private static Main through reflection with command-line arguments and
 * checks the exit code and the saved result file. It also checks that a condition written with
 * ToFileString parses back unchanged. The batch tests put their inputs and the save file in
 * separate TempFolders, so the output file is not itself a search target.
 */
using System.IO;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using AlnoRio.data;
using Xunit;

namespace AlnoRio.Tests
{
    public class ProgramTests
    {
        static int main(params string[] args)
        {
            MethodInfo main = typeof(Program).GetMethod("Main", BindingFlags.NonPublic | BindingFlags.Static);
            return (int)main.Invoke(null, new object[] { args });
        }

        [Fact]
        public void BatchRun_SavesTheMatchOfEveryJapaneseCodeAndSkipsBinaries()
        {
            using (var folder = new TempFolder())
            using (var output = new TempFolder())
            {
                foreach (object[] sample in Samples.JapaneseFiles()) folder.Write((string)sample[0], (byte[])sample[2]);
                folder.Write("a.dat", Samples.Binary);
                folder.Write("a.png", Samples.Png);
                string saveFile = Path.Combine(output.Path, "out.tsv");

                // /b: gives the save file and /s: the keyword, and the target path is passed with
                // backslashes. Exit code 0 is expected.
                Assert.Equal(0, main("/b:" + saveFile, "/s:キーワード", folder.Path.Replace('/', '\\')));

                // The save file is read as UTF-16 and checked as tab-separated rows led by a kind
                // label: ファイル for a file, 合致箇所 for a match.
                string saved = File.ReadAllText(saveFile, Encoding.Unicode);
                foreach (object[] sample in Samples.JapaneseFiles())
                {
                    Assert.Matches("\nファイル\t\\d+\t\t" + Regex.Escape((string)sample[0]) + "\t.*\t" + sample[1] + "\t", saved);
                    Assert.Matches("\n合致箇所\t\\d+\t\t" + Regex.Escape((string)sample[0]) + "\t[^\t]*\t1\t3\tキーワード\t" + Samples.Line + "\t", saved);
                }
                Assert.Matches("\nファイル\t\\d+\t\ta\\.dat\t.*\tBinary\t", saved);
                Assert.Matches("\nファイル\t\\d+\t\ta\\.png\t.*\tPNG\t", saved);
                // There are six match rows, one per Japanese sample; the binary and image files
                // are listed as files but add no matches.
                Assert.Equal(6, Regex.Matches(saved, "\n合致箇所\t").Count);
            }
        }

        [Fact]
        public void BatchRun_TakesAQuoteCharacterAsTheKeyword()
        {
            using (var folder = new TempFolder())
            using (var output = new TempFolder())
            {
                folder.Write("q.txt", Encoding.ASCII.GetBytes("say \"hi\"\r\n"));
                string saveFile = Path.Combine(output.Path, "out.tsv");

                // A lone double quote as the keyword must get through argument handling and be
                // found in the quoted word.
                Assert.Equal(0, main("/b:" + saveFile, "/s:\"", folder.Path.Replace('/', '\\')));

                Assert.Contains("\tsay \"hi\"", File.ReadAllText(saveFile, Encoding.Unicode));
            }
        }

        [Fact]
        public void SavedCondition_ReadsBackAsTheSameCondition()
        {
            GrepCond cond = GrepCond.FromText("");
            cond.TargetPath = "/tmp/src;/tmp/doc";
            cond.Filemask = "*.cs;*.txt";
            cond.SkipHidden = true;
            cond.Keyword.KeywordText = "foo\r\nbar|baz";
            cond.Keyword.KeywordIgnoreCase = true;
            cond.GrepMode = SearchModeInfo.ALLDef.AllItems[1];
            cond.GrepFileType = SearchFileTypeInfo.BINARY;

            // FromText is called with true both for this read-back and for the unknown=1 text,
            // which must give null instead of a condition.
            GrepCond read = GrepCond.FromText(cond.ToFileString(), true);

            // Comparing the written text again checks every saved field at once. The asserts after
            // it pick out the keyword with a line break and |, and the values that must be the
            // same instances.
            Assert.Equal(cond.ToFileString(), read.ToFileString());
            Assert.Equal("foo\r\nbar|baz", read.Keyword.KeywordText);
            Assert.Same(SearchFileTypeInfo.BINARY, read.GrepFileType);
            Assert.Same(cond.GrepMode, read.GrepMode);
            Assert.True(read.Keyword.KeywordIgnoreCase);
            Assert.Null(GrepCond.FromText("unknown=1", true));
        }
    }
}
