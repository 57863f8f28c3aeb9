/*
 * Checks that a started TriggerTimeActor sends ActivateTrigger to its subscriber again and again,
 * not just once.
 */
using Akka.Actor;
using Akka.TestKit.Xunit2;
using ValnoRen.Update.Agent.Actor;
using Xunit;
using static ValnoRen.Update.Agent.Actor.TriggerTimeActor;

namespace ValnoRen.Update.Agent.Tests
{
    public class TriggerTimeActorTests : TestKit
    {
        [Fact]
        public void TicksEverySubscriber()
        {
            var trigger = Sys.ActorOf(Props.Create<TriggerTimeActor>());
            trigger.Tell(new SubsCriber { Subscreber = TestActor });
            trigger.Tell(new StartTrigger { Frecuency = 50, Subscreber = trigger });

            // Two messages at Frecuency 50 show that the trigger repeats.
            ExpectMsg<ActivateTrigger>();
            ExpectMsg<ActivateTrigger>();
        }
    }
}
