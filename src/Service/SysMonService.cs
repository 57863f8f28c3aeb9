/*
 * Abstract base for a named service at a path that decides asynchronously whether it may be
 * stopped.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ValnoRen.Update.Agent.Service
{
    public abstract class SysMonService
    {
        public virtual string ServiceName { get; set; }
        public virtual string ServicePath { get; set; }
        public abstract Task<bool> CanStop();
    }
}
