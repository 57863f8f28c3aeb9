/*
 * Drives UpdateValidatorActor with a scripted IVersionerService and a real script worker. Each
 * ActivateTrigger makes the actor ask HasUpdate. Only a true answer may restart the monitored
 * application. A false answer or a failed check leaves the running process alone.
 */
using System.Collections.Concurrent;
using System.Net.Http;
using System.Threading.Tasks;
using Akka.Actor;
using Akka.TestKit.Xunit2;
using ValnoRen.Update.Agent.Actor;
using ValnoRen.Update.Agent.Service;
using Xunit;
using static ValnoRen.Update.Agent.Actor.TriggerTimeActor;
using static ValnoRen.Update.Agent.Actor.UpdateValidatorActor;

namespace ValnoRen.Update.Agent.Tests
{
    public class UpdateValidatorActorTests : TestKit
    {
        /// <summary>
        /// Answers each check with the next of Answers; null makes the check fail.
        /// </summary>
        private class TestVersioner : IVersionerService
        {
            /// <summary>
            /// Concurrent because the actor dequeues on its own thread while the test enqueues and
            /// polls.
            /// </summary>
            public ConcurrentQueue<bool?> Answers { get; } = new ConcurrentQueue<bool?>();

            /// <summary>
            /// An empty queue also makes the check fail.
            /// </summary>
            public Task<bool> HasUpdate() =>
                Answers.TryDequeue(out var answer) && answer is bool hasUpdate
                    ? Task.FromResult(hasUpdate)
                    : Task.FromException<bool>(new HttpRequestException("server down"));
        }

        [Fact]
        public async Task RestartsTheApplicationOnlyWhenThereIsAnUpdate()
        {
            var script = new TestScript();
            var worker = script.Worker();
            var handler = new ApplicationHandler();
            handler.AddService(worker, worker.UniqueId);
            handler.StartServices();
            var versioner = new TestVersioner();
            var validator = Sys.ActorOf(Props.Create(() => new UpdateValidatorActor(versioner)));
            validator.Tell(new AddMonitorAplication { AplicationHandler = handler, MonitorApplication = true, UniqueId = "app" });

            versioner.Answers.Enqueue(false);
            validator.Tell(new ActivateTrigger());
            // An empty queue only shows that the check ran. The 500 ms delay gives any wrongful
            // restart time to write a second pid before the single-pid assertion.
            AwaitCondition(() => versioner.Answers.IsEmpty);
            await Task.Delay(500);
            Assert.Single(script.Pids);

            // The failing answer is queued before the true one. This shows that a failed check
            // does not stop the actor from handling the next trigger.
            versioner.Answers.Enqueue(null);
            versioner.Answers.Enqueue(true);
            validator.Tell(new ActivateTrigger());
            validator.Tell(new ActivateTrigger());
            AwaitCondition(() => script.Pids.Length == 2 && worker.Running);
            Assert.NotEqual(script.Pids[0], script.Pids[1]);
            // Cleared so the final Stop ends the process instead of restarting it.
            worker.RestartInClose = false;
            await worker.Stop();
        }
    }
}
