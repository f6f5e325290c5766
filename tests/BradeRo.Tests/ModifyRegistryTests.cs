/*
 * Writes and reads values under a per-test HKLM key named by a fresh GUID; Dispose removes the
 * whole tree, passing false so a missing key raises nothing. Writing there needs administrator
 * rights.
 */
using System;
using Microsoft.Win32;
using Xunit;

namespace BradeRo.Tests
{
    public class ModifyRegistryTests : IDisposable
    {
        private readonly string subKey = "Software\\BradeRo.Tests\\" + Guid.NewGuid().ToString("N");

        public void Dispose()
        {
            Registry.LocalMachine.DeleteSubKeyTree(subKey, false);
        }

        [Fact]
        public void RecoveryDoneWrittenAsOneReadsBackAsOne()
        {
            var mod = new ModifyRegistry() { SubKey = subKey };

            Assert.True(mod.Write("RecoveryDone", 1));
            Assert.True(mod.Read("RecoveryDone").Equals(1));
            Assert.Null(mod.Read("NeverWritten"));
            Assert.Null(new ModifyRegistry() { SubKey = subKey + "\\Missing" }.Read("RecoveryDone"));
        }
    }
}
