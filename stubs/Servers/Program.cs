// Command line for the server stand-ins: starts the streaming server (with --folder), the video
// API server and the metadata upload server on 127.0.0.1, prints their URLs and the settings to
// export, and runs until Ctrl-C or until standard input closes (a line typed there is pushed as
// a link to the phone).
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;

namespace Servers
{
    public static class Program
    {
        private static readonly string Usage =
            "Usage: Servers [--folder DIR] [--port N] [--ssdp HOST:PORT] [--push URL]\n" +
            "               [--api-data DIR] [--api-port N] [--metadata-port N] [--no-stdin]\n" +
            "  --folder DIR        start the streaming server on DIR (port " + StreamingServer.DefaultPort + " unless --port; 0 = free)\n" +
            "  --ssdp HOST:PORT    where it answers SSDP (default VRPLAYER_SSDP_ADDRESS, else 239.255.255.250:1900)\n" +
            "  --push URL          the link /outsidechain hands out once\n" +
            "  --api-data DIR      JSON folder of the video API server (default: api-data beside this program)\n" +
            "  --api-port N        --metadata-port N: their ports (default: free ports)\n" +
            "  --no-stdin          run until Ctrl-C only";

        public static int Main(string[] args)
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--no-stdin")
                {
                    options[args[i]] = "";
                }
                else if (args[i].StartsWith("--") && i + 1 < args.Length && args[i] != "--help")
                {
                    options[args[i]] = args[++i];
                }
                else
                {
                    Console.Error.WriteLine(Usage);
                    return args[i] == "--help" ? 0 : 2;
                }
            }

            List<HttpServer> servers = new List<HttpServer>();
            StreamingServer streaming = null;
            if (options.ContainsKey("--folder"))
            {
                streaming = new StreamingServer(options["--folder"], Option(options, "--port", StreamingServer.DefaultPort), Option(options, "--ssdp", null));
                servers.Add(streaming);
            }
            ApiServer api = new ApiServer(Option(options, "--api-data", Path.Combine(AppContext.BaseDirectory, "api-data")), Option(options, "--api-port", 0));
            MetadataServer metadata = new MetadataServer(Option(options, "--metadata-port", 0));
            servers.Add(api);
            servers.Add(metadata);
            foreach (HttpServer server in servers)
            {
                server.Start();
            }

            if (streaming != null)
            {
                Console.WriteLine("streaming server: " + streaming.BaseUrl + " (config " + streaming.ConfigUrl + ", SSDP " + (streaming.SsdpAddress ?? "off") + ")");
                if (options.ContainsKey("--push"))
                {
                    streaming.PushLink(options["--push"]);
                }
            }
            Console.WriteLine("video API server: " + api.ServerAddress);
            Console.WriteLine("metadata server:  " + metadata.BaseUrl);
            Console.WriteLine("export VRPLAYER_SERVER_ADDRESS=" + api.ServerAddress);
            Console.WriteLine("export VRPLAYER_METADATA_SERVER=" + metadata.BaseUrl);
            if (streaming != null)
            {
                if (streaming.SsdpAddress != null && streaming.SsdpAddress.StartsWith("127."))
                {
                    Console.WriteLine("export VRPLAYER_SSDP_ADDRESS=" + streaming.SsdpAddress);
                }
                else
                {
                    Console.WriteLine("# to keep SSDP on this machine, run with --ssdp 127.0.0.1:0 and export the address it prints");
                }
                Console.WriteLine("export VRPLAYER_SCAN_HOSTS=127.0.0.1:" + streaming.Port);
            }

            ManualResetEventSlim exit = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, eventArgs) =>
            {
                eventArgs.Cancel = true;
                exit.Set();
            };
            if (!options.ContainsKey("--no-stdin"))
            {
                Thread input = new Thread(() =>
                {
                    string line;
                    while ((line = Console.ReadLine()) != null)
                    {
                        if (streaming != null && line.Trim().Length > 0)
                        {
                            streaming.PushLink(line.Trim());
                            Console.WriteLine("pushed " + line.Trim());
                        }
                    }
                    exit.Set();
                });
                input.IsBackground = true;
                input.Start();
            }
            exit.Wait();
            foreach (HttpServer server in servers)
            {
                server.Stop();
            }
            return 0;
        }

        private static int Option(Dictionary<string, string> options, string name, int defaultValue)
        {
            return options.ContainsKey(name) ? int.Parse(options[name]) : defaultValue;
        }

        private static string Option(Dictionary<string, string> options, string name, string defaultValue)
        {
            return options.ContainsKey(name) ? options[name] : defaultValue;
        }
    }
}
