/*
 * Empty tick message; each read of Instance builds a new object.
 */
using Akka.Actor;

namespace ValnoRen.Update.Agent.Actor
{
    public class PublishTrigger
    {
        public static PublishTrigger Instance { get { return new PublishTrigger(); } }
    }
}
