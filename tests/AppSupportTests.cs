/*
 * xUnit facts that pin down two AppSupport string helpers: clipping a clipboard line and taking a
 * path's parent directory.
 */
using RalteVik;
using Xunit;

namespace HashTrinket.Tests
{
    public class AppSupportTests
    {
        // Edit > Paste File Path keeps one trimmed line of the clipboard, capped at 512 characters.
        [Fact]
        public void TruncateString_KeepsFirstTrimmedLineAndCapsIt()
        {
            Assert.Equal("/tmp/a.bin", AppSupport.TruncateString("  /tmp/a.bin\r\n/tmp/b.bin", 512));
            Assert.Equal("/tmp/a.bin", AppSupport.TruncateString("/tmp/a.bin\n/tmp/b.bin", 512));
            Assert.Equal("abcde", AppSupport.TruncateString("abcde", 5));
            // Only the first line is measured, and an over-long one keeps five characters plus
            // "...", so the result is longer than the limit.
            Assert.Equal("abcde...", AppSupport.TruncateString("abcdefgh\nxyz", 5));
        }

        [Fact]
        public void Get_Parent_Dir_RemovesLastSegment()
        {
            // The trailing slash is ignored, so "b" counts as the last segment.
            Assert.Equal("/a", AppSupport.Get_Parent_Dir("/a/b/"));
            // With no separator, the input comes back unchanged rather than empty.
            Assert.Equal("file.txt", AppSupport.Get_Parent_Dir("file.txt"));
            // Null and empty input both give an empty string.
            Assert.Equal(string.Empty, AppSupport.Get_Parent_Dir(null));
            Assert.Equal(string.Empty, AppSupport.Get_Parent_Dir(string.Empty));
        }
    }
}
