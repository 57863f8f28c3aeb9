/*
 * Reports an update when the version in the installed AppVersion.json differs from the newest
 * version the endpoint returns for the launcher.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Json;
using System.Text.Json;
using System.Threading.Tasks;
using ValnoRen.Update.Agent.Startup;

namespace ValnoRen.Update.Agent.Service
{
    public class VersionerValidatorService: IVersionerService
    {
        public async Task<bool> HasUpdate()
        {

            // A missing file or bad JSON throws, which the validator actor logs.
            var appVersion = JsonSerializer.Deserialize<ApplicationVersion>(await File.ReadAllTextAsync(
                Path.Combine(Startup.Startup.SourcePath, Startup.Startup.ValnorenServicePath,
                    Startup.Startup.FilenameVersion)));
            var serviceLastVersion = await new ClientUpdateValidationService()
                .GetLastVersion(Startup.Startup.ValnorenService);
            // Plain string inequality: any difference, older or newer, counts as an update.
            return serviceLastVersion.Version != appVersion.AppVersion;
        }

        public class ApplicationVersion
        {
            public string AppVersion { get; set; }
        }
    }
}
