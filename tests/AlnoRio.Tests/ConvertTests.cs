using System.IO;
using System.Linq;
using System.Text;
using AlnoRio.conv;
using AlnoRio.data;
using AlnoRio.Properties;
using Xunit;

namespace AlnoRio.Tests
{
    public class ConvertTests
    {
        [Theory]
        [InlineData(true, "\tx\r\n")]
        [InlineData(false, "　　x\r\n")]
        public void IndentToTabs_RewritesFullWidthSpacesOnlyWhenAsked(bool zenkakuSpace, string expected)
        {
            using (var folder = new TempFolder())
            {
                string path = folder.Write("a.txt", Encoding.UTF8.GetBytes("　　x\r\n"));
                FoundFile file = GrepTests.Grep(folder.Path, "x", SearchFileTypeInfo.TEXT).Files.Values.Single();
                ConvertCond cond = ConvertCond.FromText("");
                cond.ConvIndent = true;
                cond.NewIndent = IndentConvInfo.TAB;
                cond.IndentChars = 4;
                cond.ConvZenkakuSpaceIndent = zenkakuSpace;
                cond.BackupType = BackupInfo.ALLDef.AllItems.Single(b => b.Name == "バックアップしない");

                Assert.True(new ConvertResult(new[] { file }, cond).Execute(file));

                Assert.Equal(expected, File.ReadAllText(path, new UTF8Encoding(false)));
            }
        }

        [Fact]
        public void DefaultIndentWidth_IsTheSizeOfTheExpandingPreviewTab()
        {
            int tabindent = Settings.Default.Preview_Tabindent;
            try
            {
                Settings.Default.Preview_Tabindent = -3;
                Assert.Equal(3, ConvertCond.FromText("").IndentChars);
            }
            finally
            {
                Settings.Default.Preview_Tabindent = tabindent;
            }
        }
    }
}
