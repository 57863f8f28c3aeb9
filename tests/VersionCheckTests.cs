/*
 * Tests the two version-check services against a one-shot HttpListener on localhost:7129.
 * GetLastVersion must post the exact paged query and read the answer. HasUpdate must report an
 * update exactly when the local version file differs from the server's version.
 */
using System.IO;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using ValnoRen.Update.Agent.Service;
using Xunit;

namespace ValnoRen.Update.Agent.Tests
{
    /// <summary>
    /// The shared collection makes xunit run these tests one after another, since each one binds
    /// the same port.
    /// </summary>
    [Collection("localhost:7129")]
    public class VersionCheckTests
    {
        /// <summary>
        /// Answers one request on localhost:7129 with answer and returns the request's body.
        /// </summary>
        private static async Task<string> ServeOnce(string answer)
        {
            using var listener = new HttpListener();
            // HttpListener prefixes must end with a slash.
            listener.Prefixes.Add("http://localhost:7129/api/AppUpdate/GetApplicationVersions/");
            listener.Start();
            // Returns after the first request. The listener is then disposed, so it answers only
            // once.
            var context = await listener.GetContextAsync();
            var body = await new StreamReader(context.Request.InputStream).ReadToEndAsync();
            context.Response.ContentType = "application/json";
            await context.Response.OutputStream.WriteAsync(Encoding.UTF8.GetBytes(answer));
            context.Response.Close();
            return body;
        }

        [Fact]
        public async Task GetLastVersionPostsTheQueryAndReadsTheAnswer()
        {
            // Not awaited, so the listener keeps waiting while the client sends its request.
            var request = ServeOnce("{\"applicationUniqueId\":\"VALNOREN.Launcher\",\"version\":\"1.0.3\",\"isLast\":true}");

            var version = await new ClientUpdateValidationService().GetLastVersion("VALNOREN.Launcher");

            // The request body is compared as exact text, so the test fixes its property names,
            // casing and order.
            Assert.Equal("{\"applicationId\":\"VALNOREN.Launcher\",\"requestLast\":true,\"pageIndex\":1,\"pageSize\":1}",
                await request);
            Assert.Equal("1.0.3", version.Version);
            Assert.True(version.IsLast);
        }

        /// <summary>
        /// Server version 1.0.3: installed 1.0.3 gives false, installed 1.0.2 gives true.
        /// </summary>
        [Theory]
        [InlineData("1.0.3", false)]
        [InlineData("1.0.2", true)]
        public async Task HasUpdateWhenTheInstalledVersionDiffers(string installed, bool expected)
        {
            var folder = Path.Combine(Startup.Startup.SourcePath, Startup.Startup.ValnorenServicePath);
            Directory.CreateDirectory(folder);
            // Writes the version file at the Startup paths, where the service reads the installed
            // AppVersion.
            File.WriteAllText(Path.Combine(folder, Startup.Startup.FilenameVersion), "{\"AppVersion\":\"" + installed + "\"}");
            var request = ServeOnce("{\"version\":\"1.0.3\"}");

            Assert.Equal(expected, await new VersionerValidatorService().HasUpdate());
            // Awaited so the listener has closed before the next case binds the port.
            await request;
        }
    }
}
