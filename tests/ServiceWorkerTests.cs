/*
 * Runs ServiceWorker against the sleeping shell script from TestScript. Stopping must end the
 * process and raise OnExit with the worker's name and id. Setting RestartInClose must make a stop
 * launch a new process. A missing executable must make Start return false.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ValnoRen.Update.Agent.Service;
using Xunit;

namespace ValnoRen.Update.Agent.Tests
{
    public class ServiceWorkerTests
    {
        /// <summary>
        /// Polls up to 100 times, 50 ms apart (about five seconds), then asserts, because process
        /// start and exit happen asynchronously.
        /// </summary>
        private static void WaitFor(Func<bool> condition)
        {
            for (var tries = 0; !condition() && tries < 100; tries++)
                Thread.Sleep(50);
            Assert.True(condition());
        }

        [Fact]
        public async Task StopEndsTheProcessAndRaisesOnExit()
        {
            var script = new TestScript();
            var worker = script.Worker();
            var closed = new TaskCompletionSource<ServiceClosed>();
            worker.OnExit += (_, e) => closed.TrySetResult(e);

            Assert.True(worker.Start());
            Assert.True(worker.IsRunnin);
            await worker.Stop();

            Assert.False(worker.Running);
            var exit = await closed.Task.WaitAsync(TimeSpan.FromSeconds(5));
            Assert.Equal("app", exit.Service);
            Assert.Equal("app-id", exit.UniqueId);
        }

        [Fact]
        public async Task RestartInCloseStartsANewProcess()
        {
            var script = new TestScript();
            var worker = script.Worker();
            worker.Start();
            // The script appends its pid as it starts, so one line here shows the first process is
            // up before the restart case is armed.
            WaitFor(() => script.Pids.Length == 1);

            worker.RestartInClose = true;
            await worker.Stop();

            WaitFor(() => script.Pids.Length == 2 && worker.Running);
            // Different pids prove a new process was launched rather than the old one kept.
            Assert.NotEqual(script.Pids[0], script.Pids[1]);
            // Cleared before the last Stop so it ends the process instead of launching a third
            // one.
            worker.RestartInClose = false;
            await worker.Stop();
        }

        [Fact]
        public void StartOfAMissingFileReturnsFalse()
        {
            Assert.False(new TestScript().Worker("missing").Start());
        }
    }
}
