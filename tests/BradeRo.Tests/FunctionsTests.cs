/*
 * Runs real programs through Functions.ProcessHandle; the /bin/sh path means these tests need a
 * Unix-like system. They cover a normal run, a program path that doesn't exist and an existing
 * file that can't be started.
 */
using System;
using System.IO;
using System.Threading;
using Xunit;

namespace BradeRo.Tests
{
    public class FunctionsTests
    {
        [Fact]
        public void ProcessHandleRunsProgramAndCallsExitHandler()
        {
            string written = Path.GetTempFileName();
            // Deleting the temp file leaves only the shell to create it, so its presence proves
            // the program ran.
            File.Delete(written);
            using (var exited = new ManualResetEventSlim())
            {
                try
                {
                    Functions.ProcessHandle("/bin/sh", "-c \"sleep 1; echo done > '" + written + "'\"", delegate { exited.Set(); });

                    // ProcessHandle returns only once the program has exited.
                    Assert.True(File.Exists(written));
                    Assert.True(exited.Wait(10000));
                }
                finally
                {
                    File.Delete(written);
                }
            }
        }

        [Fact]
        public void ProcessHandleCallsNothingForMissingProgram()
        {
            using (var exited = new ManualResetEventSlim())
            {
                Functions.ProcessHandle("/no/such/program", "", delegate { exited.Set(); });

                // No exception is expected here; 500 ms with no exit call is taken as the handler
                // never firing.
                Assert.False(exited.Wait(500));
            }
        }

        [Fact]
        public void ProcessHandleThrowsWhenTheFileCannotStart()
        {
            string notAProgram = Path.GetTempFileName();
            try
            {
                Assert.ThrowsAny<Exception>(() => Functions.ProcessHandle(notAProgram, "", null));
            }
            finally
            {
                File.Delete(notAProgram);
            }
        }
    }
}
