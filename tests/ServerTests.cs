/*
 * Exercises the music server over real HTTP on loopback: a file in the Caches folder is served by
 * name, while names that climb out of Caches or do not exist give an empty body. A second Start
 * must leave the server answering, and after Stop the port must refuse connections. Fetch retries
 * because the server comes up on a worker task after Start returns.
 */
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;
using com.renveto.on;
using Xunit;

namespace App.Tests
{
    public class ServerTests
    {
        /// <summary>
        /// Asks the server for a name until it answers, as it starts on a worker task.
        /// </summary>
        internal static async Task<string> Fetch(HttpClient client, string query)
        {
            // Retries failed connections every 100 ms. The filter holds while i is below 50, so 51
            // attempts and about 5 seconds pass before a failure escapes to the test.
            for (int i = 0; ; i++)
            {
                try
                {
                    return await client.GetStringAsync($"http://127.0.0.1:{Server.Port}/?name={query}");
                }
                catch (HttpRequestException) when (i < 50)
                {
                    await Task.Delay(100);
                }
            }
        }

        [Fact]
        public async Task ServesCachedFilesUntilStopped()
        {
            string caches = TestSupport.Caches;
            File.WriteAllText(Path.Combine(caches, "song.mp3"), "music");
            File.WriteAllText(Path.Combine(caches, "..", "secret"), "private");
            Server.Port = TestSupport.FreePort();
            Server.Start(IPAddress.Loopback);
            using HttpClient client = new HttpClient();
            try
            {
                Assert.Equal("music", await Fetch(client, "song.mp3"));
                // Both the encoded and the plain parent-folder forms must give an empty body, not
                // the file written one level above Caches.
                Assert.Equal("", await Fetch(client, "..%2Fsecret"));
                Assert.Equal("", await Fetch(client, "../secret"));
                Assert.Equal("", await Fetch(client, "missing.mp3"));

                // A second Start on another address must not break the running server; the sleep
                // lets that call act before serving is checked again.
                Server.Start(IPAddress.Parse("127.0.0.2"));
                Thread.Sleep(200);
                Assert.Equal("music", await Fetch(client, "song.mp3"));
            }
            finally
            {
                Server.Stop();
            }
            await Assert.ThrowsAsync<HttpRequestException>(() => client.GetStringAsync($"http://127.0.0.1:{Server.Port}/?name=song.mp3"));
        }
    }
}
