using Akka.Actor;
using System.Collections.Generic;
using ValnoRen.Update.Agent.Service;

namespace ValnoRen.Update.Agent.Actor
{
    public class UpdateValidatorActor:ReceiveActor
    {
        /// <summary>
        /// A message that registers an application handler for monitoring under UniqueId.
        /// </summary>
        public class AddMonitorAplication
        {
            public IAplicationHandler AplicationHandler { get; set; }
            public bool MonitorApplication { get; set; }
            public string UniqueId { get; set; }
            public List<string> RestartServices { get; set; }
        }
        private class AplicationState 
        {
            public IAplicationHandler AplicationHandler { get; set; }
            public bool MonitorApplication { get; set; }
            public List<string> RestartServices { get; set; }

            /// <summary>
            /// Marks every ServiceWorker of a concrete ApplicationHandler to restart on close.
            /// Other handler types are left alone.
            /// </summary>
            public void Restart() 
            {
                if (AplicationHandler is not ApplicationHandler handler)
                    return;
                foreach (var worker in handler.ServicesWorkers)
                {
                    if (worker.Value is ServiceWorker serviceWorker)
                        serviceWorker.RestartInClose = true;
                }
            }
        }
    }
   
}
