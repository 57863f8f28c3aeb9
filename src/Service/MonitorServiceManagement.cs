/*
 * Declares an asynchronous stop-permission check and a holder mapping string keys to such checks.
 */
using Akka.Actor;
using System.Collections.Generic;
using System.Threading.Tasks;
using ValnoRen.Update.Agent.Actor;


namespace ValnoRen.Update.Agent.Service
{
    public interface ISysMonService
    {
        Task<bool> CanStop();
    }
    public class MonitorServiceManagement
    {
        public  Dictionary<string, ISysMonService> _sysMonitor;
    }

}
