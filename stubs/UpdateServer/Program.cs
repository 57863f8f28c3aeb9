// Stand-in for the update server: answers the agent's query for the newest published version of
// an application from versions.json, read on each request, so editing the file publishes a version.
using System.IO;
using System.Linq;
using System.Text.Json;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using ValnoRen.Update.Agent.Service;

var app = WebApplication.Create(args);
app.MapPost("/api/AppUpdate/GetApplicationVersions", (AppUpdateSpecificationsParams query) =>
{
    var versions = JsonSerializer.Deserialize<ApplicationVersionDto[]>(
        File.ReadAllText(Path.Combine(app.Environment.ContentRootPath, "versions.json")));
    var last = versions.Where(version => version.ApplicationUniqueId == query.ApplicationId)
        .MaxBy(version => version.PublishDate);
    if (last == null)
        return Results.NotFound();
    last.IsLast = true;
    return Results.Ok(last);
});
app.Run("http://localhost:7129");
