using System.Linq;
using System.Threading;
using AlnoRio.data;
using Xunit;

namespace AlnoRio.Tests
{
    public class GrepTests
    {
        internal static GrepResult Grep(string target, string keyword, SearchFileTypeInfo fileType, string filemask = "")
        {
            GrepCond cond = GrepCond.FromText("");
            cond.TargetPath = target;
            cond.Filemask = filemask;
            cond.Keyword.KeywordText = keyword;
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

                Assert.Empty(Grep(folder.Path, "HIDDEN_NAME", SearchFileTypeInfo.TEXT).Matches);
                var match = Grep(folder.Path, "HIDDEN_NAME", SearchFileTypeInfo.BINARY).Matches.Values.Single();
                Assert.Equal("HIDDEN_NAME", match.FoundText);
            }
        }

        [Fact]
        public void FileMask_KeepsExactlyTheFilesEachPatternNames()
        {
            using (var folder = new TempFolder())
            {
                foreach (string name in new[] { "a.cs", "b.txt", "c.md", "a.csproj", "x.cs.bak", "b.txt.md5" }) folder.Write(name, new byte[0]);

                var result = Grep(folder.Path, "x", SearchFileTypeInfo.TEXT, "*.cs;*.txt|*.md");

                Assert.Equal(new[] { "a.cs", "b.txt", "c.md" }, result.Files.Values.Select(f => f.Name));
            }
        }
    }
}
