/*
 * A tick-publishing actor: SubsCriber registers a receiver, StartTrigger schedules repeated
 * PublishTrigger messages to the actor named in it, and each PublishTrigger arriving here sends
 * every registered receiver an ActivateTrigger stamped with local time.
 */
using Akka.Actor;
using System;
using System.Collections.Generic;

namespace ValnoRen.Update.Agent.Actor
{
    public class TriggerTimeActor:ReceiveActor
    {
        private readonly List<IActorRef> _subscribers = new List<IActorRef>();

        public TriggerTimeActor()
        {
            // Frecuency is both the first delay and the repeat interval, in milliseconds; 10000
            // means a tick every ten seconds.
            Receive<StartTrigger>(start => Context.System.Scheduler.ScheduleTellRepeatedly(
                start.Frecuency, start.Frecuency, start.Subscreber, PublishTrigger.Instance, Self));
            // Duplicates aren't filtered, so a receiver registered twice gets two ActivateTrigger
            // per tick.
            Receive<SubsCriber>(subscriber => _subscribers.Add(subscriber.Subscreber));
            Receive<PublishTrigger>(_ => _subscribers.ForEach(subscriber =>
                subscriber.Tell(new ActivateTrigger { ActivationTime = DateTime.Now })));
        }

        protected override void PostStop()
        {
            Context.Parent.Tell(PublishTrigger.Instance);
        }

        public class StartTrigger
        {
            public int Frecuency { get; set; }
            public IActorRef Subscreber { get; set; } 
        }

        public class SubsCriber
        {
            public IActorRef Subscreber { get; set; }
        }

        public class ActivateTrigger
        {
            public DateTime ActivationTime { get; set; }
        }
    }
}
