/*
 * Holds monitored applications by id and, on each ActivateTrigger, asks the versioner service
 * whether an update exists. When one does, every entry with MonitorApplication set has its service
 * workers flagged to restart on exit, and then all its services are stopped. Stopping therefore
 * relaunches each process.
 */
using Akka.Actor;
using Akka.Event;
using System;
using System.Collections.Generic;
using ValnoRen.Update.Agent.Service;
using static ValnoRen.Update.Agent.Actor.TriggerTimeActor;

namespace ValnoRen.Update.Agent.Actor
{
    public class UpdateValidatorActor:ReceiveActor
    {
        private readonly ILoggingAdapter _log = Context.GetLogger();
        /// <summary>
        /// Keyed by UniqueId; adding an id that is already present replaces the earlier entry.
        /// </summary>
        private readonly Dictionary<string, AplicationState> _states = new Dictionary<string, AplicationState>();

        public UpdateValidatorActor(IVersionerService versionerService)
        {
            Receive<AddMonitorAplication>(add => _states[add.UniqueId] = new AplicationState
            {
                AplicationHandler = add.AplicationHandler,
                MonitorApplication = add.MonitorApplication,
                RestartServices = add.RestartServices
            });
            ReceiveAsync<ActivateTrigger>(async _ =>
            {
                bool hasUpdate;
                try
                {
                    hasUpdate = await versionerService.HasUpdate();
                }
                catch (Exception e)
                {
                    // The failure is logged and swallowed; an exception escaping the handler would
                    // restart the actor under default supervision and lose the registered
                    // applications.
                    _log.Warning(e, "The update check failed; the next tick tries again");
                    return;
                }
                if (!hasUpdate)
                    return;
                foreach (var state in _states.Values)
                {
                    if (!state.MonitorApplication)
                        continue;
                    // The flag must be set before stopping, because the Exited handler reads it
                    // when the kill lands.
                    state.Restart();
                    await state.AplicationHandler.CloseServices();
                }
            });
        }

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
            /// Only a concrete ApplicationHandler holding ServiceWorker entries is flagged; other
            /// implementations pass through untouched.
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
