using System.Collections.Generic;
using System.IO;
using Servers;

namespace VRPlayer.Tests
{
    /// <summary>
    /// A test with the server stand-ins on the loopback ports that LoopbackSettings points the
    /// program at, and a folder for the streaming server; a server the test does not start is down.
    /// </summary>
    public abstract class ServerTest : EngineTest
    {
        protected readonly string folder = Directory.CreateTempSubdirectory("vrplayer-").FullName;
        private readonly List<HttpServer> servers = new List<HttpServer>();

        public override void Dispose()
        {
            servers.ForEach(server => server.Stop());
            Directory.Delete(folder, true);
            base.Dispose();
        }

        protected T Started<T>(T server) where T : HttpServer
        {
            server.Start();
            servers.Add(server);
            return server;
        }

        protected StreamingServer StartStreamingServer()
        {
            return Started(new StreamingServer(folder, LoopbackSettings.StreamingPort, "127.0.0.1:" + LoopbackSettings.SsdpPort));
        }

        protected ApiServer StartApiServer(string dataFolder)
        {
            return Started(new ApiServer(dataFolder, LoopbackSettings.ApiPort));
        }

        protected void WriteFile(string path, string text)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(folder, path)));
            File.WriteAllText(Path.Combine(folder, path), text);
        }
    }
}
