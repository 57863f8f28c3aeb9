/*
 * Hosts the agent. It creates an actor system tied to host shutdown, starts the launcher and web
 * application processes under one handler, and registers that handler with the update validator.
 * It then subscribes the validator to the trigger and, after a 20-second wait, starts ten-second
 * ticks.
 */
using Akka.Actor;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Threading.Tasks;
using ValnoRen.Update.Agent.Actor;
using ValnoRen.Update.Agent.Service;
using ValnoRen.Update.Agent.Startup;
using static ValnoRen.Update.Agent.Actor.TriggerTimeActor;

namespace ValnoRen.Update.Agent
{
    public class Worker : BackgroundService
    {
        protected async override Task ExecuteAsync(CancellationToken stoppingToken)
        {
            
            // The actor system lives only as long as this method. Host shutdown terminates it.
            var actorSystem = ActorSystem.Create("WorkerAgent");
            stoppingToken.Register(() => actorSystem.Terminate());
            var trigger=actorSystem.ActorOf(Props.Create<TriggerTimeActor>(),"Trigger");
            var validator = actorSystem.ActorOf(
                Props.Create(() => new UpdateValidatorActor(new VersionerValidatorService())), "UpdateValidator");
            var servicePath = Path.Combine(Startup.Startup.SourcePath, Startup.Startup.ValnorenServicePath);
            var handler = new ApplicationHandler();
            foreach (var (path, processName) in new[] {
                (servicePath, Startup.Startup.ValnorenService),
                (Path.Combine(servicePath, Startup.Startup.WebApplicationPath), Startup.Startup.WebApplication) })
            {
                // The process name serves as both the worker's UniqueId and its handler key.
                handler.AddService(new ServiceWorker(path, processName, ".exe", ProcessWindowStyle.Normal)
                    { UniqueId = processName }, processName);
            }
            handler.StartServices();
            validator.Tell(new UpdateValidatorActor.AddMonitorAplication
            {
                AplicationHandler = handler,
                MonitorApplication = true,
                UniqueId = Startup.Startup.ValnorenService
            });
            trigger.Tell(new SubsCriber { Subscreber = validator });
            // This wait ignores stoppingToken, so a shutdown during it still waits the full 20000
            // ms.
            await Task.Delay(20000);
            // The trigger schedules ticks to itself; each tick it receives fans out
            // ActivateTrigger to the validator, the first arriving 10000 ms after this message.
            trigger.Tell(new StartTrigger { Frecuency = 10000, Subscreber = trigger });

            while (!stoppingToken.IsCancellationRequested)
            {
                
                
                // On cancellation Task.Delay throws TaskCanceledException, which ends
                // ExecuteAsync.
                await Task.Delay(1000, stoppingToken);
            }
        }
    }
}
