/*
 * Contract that reports whether an update is available.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ValnoRen.Update.Agent.Service
{
    public interface IVersionerService
    {
        Task<bool> HasUpdate();
    }
}
