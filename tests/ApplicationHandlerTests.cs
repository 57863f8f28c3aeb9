/*
 * Checks that ApplicationHandler still starts the workers registered after one whose executable
 * does not exist, and that CloseServices leaves none of the started workers running.
 */
using System.Threading.Tasks;
using ValnoRen.Update.Agent.Service;
using Xunit;

namespace ValnoRen.Update.Agent.Tests
{
    public class ApplicationHandlerTests
    {
        [Fact]
        public async Task StartsPastAFailingWorkerAndClosesEachWorker()
        {
            var script = new TestScript();
            var first = script.Worker();
            var second = script.Worker();
            var handler = new ApplicationHandler();
            // TestScript never writes a file named "missing", so this worker cannot start.
            // Registering it first shows that its failure does not keep the later workers from
            // starting.
            handler.AddService(script.Worker("missing"), "missing");
            handler.AddService(first, "first");
            handler.AddService(second, "second");

            handler.StartServices();
            Assert.True(first.Running && second.Running);

            await handler.CloseServices();
            Assert.False(first.Running || second.Running);
        }
    }
}
