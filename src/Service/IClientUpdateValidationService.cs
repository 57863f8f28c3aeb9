/*
 * Contract for fetching the newest published version of an application by its id.
 */
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ValnoRen.Update.Agent.Service
{
    public interface IClientUpdateValidationService
    {
        Task<ApplicationVersionDto> GetLastVersion(string appId);
    }
}
