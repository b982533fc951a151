/*
 * Checks how TargetPathHelper parses a target written with forward slashes. A plain folder path
 * gives one target, whose ToString parses back to the same target. A last part holding a | list or
 * a wildcard picks the files it names or matches. HasTargetError must stay false in every case.
 */
using System.IO;
using System.Linq;
using AlnoRio.util;
using Xunit;

namespace AlnoRio.Tests
{
    public class TargetPathHelperTests
    {
        [Fact]
        public void SlashPath_BecomesATargetWhoseTextParsesBack()
        {
            using (var folder = new TempFolder())
            using (var helper = new TargetPathHelper(folder.Path))
            {
                Assert.False(helper.HasTargetError);
                Assert.Equal(folder.Path, helper.TargetPathList.Values.Single().FullName);
                // Feeding ToString back in must give the same target and the same text, so the
                // written form holds steady after one round trip.
                using (var again = new TargetPathHelper(helper.ToString()))
                {
                    Assert.False(again.HasTargetError);
                    Assert.Equal(folder.Path, again.TargetPathList.Values.Single().FullName);
                    Assert.Equal(helper.ToString(), again.ToString());
                }
            }
        }

        [Fact]
        public void SlashPath_TakesListsAndWildcardsInTheLastPart()
        {
            using (var folder = new TempFolder())
            {
                foreach (string name in new[] { "a.txt", "b.txt", "c.log" }) folder.Write(name, new byte[0]);
                using (var list = new TargetPathHelper(folder.Path + "/a.txt|c.log"))
                using (var wildcard = new TargetPathHelper(folder.Path + "/*.txt"))
                {
                    Assert.Equal(new[] { "a.txt", "c.log" }, list.TargetPathList.Values.Select(f => f.Name));
                    // *.txt picks a.txt and b.txt and leaves out c.log, while the | list keeps
                    // only the two files it names.
                    Assert.Equal(new[] { "a.txt", "b.txt" }, wildcard.TargetPathList.Values.Select(f => f.Name));
                    Assert.False(list.HasTargetError || wildcard.HasTargetError);
                }
            }
        }
    }
}
