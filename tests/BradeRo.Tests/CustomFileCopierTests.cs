/*
 * Checks CustomFileCopier against a real tree built under a fresh temp folder, which Dispose
 * deletes after each test. One test copies into a destination whose parent folders don't exist yet
 * and checks content, the out flag and the progress numbers; the other expects false for a missing
 * source.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BradeRo.ProcessingFolder;
using Xunit;

namespace BradeRo.Tests
{
    public class CustomFileCopierTests : IDisposable
    {
        private readonly string root = Path.Combine(Path.GetTempPath(), "BradeRo.Tests." + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            if (Directory.Exists(root))
                Directory.Delete(root, true);
        }

        [Fact]
        public void CopiesTreeIntoNewFolderAndReportsEveryByte()
        {
            string source = Path.Combine(root, "eSupport");
            string sub = Path.Combine(source, "eDriver");
            Directory.CreateDirectory(sub);
            byte[] big = new byte[2621440];
            new Random(1).NextBytes(big);
            File.WriteAllBytes(Path.Combine(sub, "driver.bin"), big);
            File.WriteAllText(Path.Combine(source, "readme.txt"), "apps");
            string dest = Path.Combine(root, "usb", "eSupport");

            var progress = new List<double>();
            var completed = new List<double>();
            bool tag;
            new CustomFileCopier(source, dest, progress.Add, completed.Add, out tag);

            Assert.True(tag);
            Assert.Equal(big, File.ReadAllBytes(Path.Combine(dest, "eDriver", "driver.bin")));
            Assert.Equal("apps", File.ReadAllText(Path.Combine(dest, "readme.txt")));
            // readme.txt's 4 bytes come first, then driver.bin's 2621440 bytes arrive as 1048576 +
            // 1048576 + 524288, so top-folder files precede the subfolder and big files report in
            // 1 MiB pieces.
            Assert.Equal(new double[] { 4, 1048576, 1048576, 524288 }, progress);
            Assert.Equal(new double[] { 4, 2621440 }, completed);
        }

        [Fact]
        public void MissingSourceGivesFalse()
        {
            bool tag;
            new CustomFileCopier(Path.Combine(root, "missing"), Path.Combine(root, "dest"), delegate { }, delegate { }, out tag);

            Assert.False(tag);
        }
    }
}
