using System.IO;
using System.Linq;
using FileDropLib;
using Xunit;

namespace Tests
{
    public class FileDropHelperTests
    {
        [Fact]
        public void PairingCodeIsSixLettersOrDigitsAndChanges()
        {
            string[] codes = Enumerable.Range(0, 20).Select(i => Helper.pw()).ToArray();
            Assert.All(codes, c => Assert.Matches("^[A-Za-z0-9]{6}$", c));
            Assert.True(codes.Distinct().Count() > 1);
        }

        [Theory]
        [InlineData(0, "0 B")]
        [InlineData(1023, "1023 B")]
        [InlineData(1536, "1.5 KB")]
        [InlineData(5L * 1024 * 1024, "5 MB")]
        [InlineData(3L * 1024 * 1024 * 1024 * 1024 * 1024, "3072 TB")]
        public void SizeTextUsesLargestUnit(long size, string text)
        {
            Assert.Equal(text, Helper.FileSizeConvert(size));
        }

        [Fact]
        public void MoveKeepsFileOfSameNameAndIgnoresMissingSource()
        {
            string share = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
            string target = Directory.CreateDirectory(Path.Combine(share, "dl")).FullName;
            string old = Helper.path;
            try
            {
                Helper.path = share;
                File.WriteAllText(Path.Combine(share, "a.txt"), "new");
                File.WriteAllText(Path.Combine(target, "a.txt"), "old");

                Helper.FileMove("a.txt", target);
                Helper.FileMove("a.txt", target);

                Assert.False(File.Exists(Path.Combine(share, "a.txt")));
                Assert.Equal("old", File.ReadAllText(Path.Combine(target, "a.txt")));
                Assert.Equal("new", File.ReadAllText(Path.Combine(target, "a (1).txt")));
                Assert.Equal(2, Directory.GetFiles(target).Length);
            }
            finally
            {
                Helper.path = old;
                Directory.Delete(share, true);
            }
        }
    }
}
