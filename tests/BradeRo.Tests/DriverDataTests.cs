/*
 * Checks how DriverData builds its label and how DriverDatas keeps and gives back drives.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Xunit;

namespace BradeRo.Tests
{
    public class DriverDataTests
    {
        [Fact]
        public void LabelIsCaptionAndSizeInGigabytes()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentCulture;
            // The invariant culture fixes the decimal point, so 1.5 prints as "1.5"; the finally
            // block restores the caller's culture.
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            try
            {
                // 1610612736 bytes is 1.5 × 1073741824, giving 1.5GB; 5368709120 is exactly 5 ×
                // 1073741824, so no decimals show, and the drive root stays out of the label.
                Assert.Equal("USB Disk 1.5GB", new DriverData(1, "USB Disk", 1610612736).label);
                Assert.Equal("USB Disk 5GB", new DriverData(2, @"E:\", "USB Disk", 5368709120).label);
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        [Fact]
        public void DriverDatasGivesDrivesBackInOrder()
        {
            var first = new DriverData(1, @"E:\", "First", 1);
            var second = new DriverData(3, "Second", 2);
            var datas = new DriverDatas();
            datas.add(first);
            datas.add(second);

            var listed = new List<DriverData>();
            foreach (DriverData dd in datas)
                listed.Add(dd);

            Assert.Equal(new[] { first, second }, listed);
            // itemAt counts from zero.
            Assert.Same(second, datas.itemAt(1));
            Assert.Equal(2, datas.itemNum);
        }
    }
}
