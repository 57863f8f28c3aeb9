/*
 * Queries an HTTP endpoint for an application's newest version: it posts a JSON filter for a
 * single latest entry and reads the reply body as an ApplicationVersionDto.
 */
using System;
using System.Net.Http;
using System.Net.Http.Json;
using System.Threading.Tasks;

namespace ValnoRen.Update.Agent.Service
{
    public class ClientUpdateValidationService: IClientUpdateValidationService
    {
        /// <summary>
        /// One client shared by all instances, since callers create a new service for each check.
        /// </summary>
        private static readonly HttpClient Client = new HttpClient();

        public async Task<ApplicationVersionDto> GetLastVersion(string appId)
        {
            // RequestLast with PageIndex 1 and PageSize 1 asks for one page holding only the
            // latest version.
            var specParams = new AppUpdateSpecificationsParams
            {
                ApplicationId = appId,
                RequestLast = true,
                PageIndex = 1,
                PageSize = 1
            };
            // The response is disposed when the method returns, after the body has been read.
            using var response = await Client.PostAsJsonAsync(
                "http://localhost:7129/api/AppUpdate/GetApplicationVersions", specParams);
            return await response.Content.ReadFromJsonAsync<ApplicationVersionDto>();
        }
    }


    public class AppUpdateSpecificationsParams
    {
        public string ApplicationId { get; set; }
        public bool RequestLast { get; set; }
        public int PageIndex { get; set; }
        public int PageSize { get; set; }

    }

    public class ApplicationVersionDto
    {
        public string ApplicationUniqueId { get; set; }
        public string ApplicationName { get;  set; }
        public DateTime PublishDate { get;  set; }
        public string Version { get;  set; }
        public bool IsLast { get;  set; }
    }

}
