using System.Threading;
using Xunit;

namespace BradeRo.Tests
{
    public class FunctionsTests
    {
        [Fact]
        public void ProcessHandleRunsProgramAndCallsExitHandler()
        {
            using (var exited = new ManualResetEventSlim())
            {
                Functions.ProcessHandle("/bin/true", "", delegate { exited.Set(); });

                Assert.True(exited.Wait(10000));
            }
        }

        [Fact]
        public void ProcessHandleCallsNothingForMissingProgram()
        {
            using (var exited = new ManualResetEventSlim())
            {
                Functions.ProcessHandle("/no/such/program", "", delegate { exited.Set(); });

                Assert.False(exited.Wait(500));
            }
        }
    }
}
