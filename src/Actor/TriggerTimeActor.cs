using Akka.Actor;
using System;

namespace ValnoRen.Update.Agent.Actor
{
    public class TriggerTimeActor:ReceiveActor
    {

        /// <summary>
        /// On stop, the actor sends the parent a PublishTrigger, so the parent gets one last
        /// publish on shutdown.
        /// </summary>
        protected override void PostStop()
        {
            Context.Parent.Tell(PublishTrigger.Instance);
        }

        /// <summary>
        /// Frecuency is in milliseconds, as Worker sends 10000.
        /// </summary>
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
