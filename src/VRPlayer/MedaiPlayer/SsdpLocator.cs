using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using VRPlayer.DataModels;

namespace VRPlayer.MedaiPlayer
{
    /// <summary>
    /// Finds streaming servers on the LAN in two ways: an SSDP search (a coroutine polled once a
    /// frame) and an HTTP search that asks every host for its config in the background. Both put
    /// the server's config URL into Devices, once per URL.
    /// </summary>
    public class SsdpLocator
    {
        /// <summary>
        /// Port and path that the HTTP search asks on each host; a "host:port" entry of
        /// VRPLAYER_SCAN_HOSTS replaces the port.
        /// </summary>
        public const int ScanPort = 8080;
        public const string ConfigPath = "/config";
        private const int RequestTimeoutSeconds = 2;
        private const string SearchTarget = "ssdp:all";

        private static readonly string SsdpAddress = Setting("VRPLAYER_SSDP_ADDRESS", "239.255.255.250:1900");
        private static readonly string ScanHosts = Setting("VRPLAYER_SCAN_HOSTS", null);
        private static readonly HttpClient httpClient = new HttpClient(new HttpClientHandler { UseProxy = false })
        {
            Timeout = TimeSpan.FromSeconds(RequestTimeoutSeconds)
        };

        private readonly object devicesLock = new object();
        private UdpClient ssdpClient;
        private CancellationTokenSource httpCancellation;
        private int hostCount;
        private int doneCount;
        private int finishedCount;

        public SsdpLocator()
        {
            Devices = new List<SsdpDevice>();
        }

        /// <summary>
        /// Replaced by a longer copy on each addition, so a reader on the main thread never sees
        /// the list change under it.
        /// </summary>
        public List<SsdpDevice> Devices { get; private set; }

        public bool IsStartFinished { get; private set; }

        public bool IsHttpSearched { get; private set; }

        private static string Setting(string name, string defaultValue)
        {
            string value = Environment.GetEnvironmentVariable(name);
            return string.IsNullOrEmpty(value) ? defaultValue : value;
        }

        /// <summary>
        /// Sends one M-SEARCH, then gathers the answers until timeoutSeconds of real time have
        /// passed. A network error ends the search early with the devices found so far. Devices
        /// starts with only what the HTTP search added since the last search finished (not yet
        /// taken by the menu), so a server that no longer answers is not in it.
        /// </summary>
        public IEnumerator CreateSsdpListener(int timeoutSeconds)
        {
            IsStartFinished = false;
            lock (devicesLock)
            {
                Devices = Devices.GetRange(finishedCount, Devices.Count - finishedCount);
                finishedCount = 0;
            }
            UdpClient client = SendSearch();
            ssdpClient = client;
            Stopwatch stopwatch = Stopwatch.StartNew();
            while (client != null && ssdpClient == client && stopwatch.Elapsed.TotalSeconds < timeoutSeconds)
            {
                if (!ReceiveAnswers(client))
                {
                    break;
                }
                yield return null;
            }
            if (client != null)
            {
                client.Close();
            }
            // A newer search that took over the socket finishes on its own.
            if (ssdpClient == client)
            {
                ssdpClient = null;
            }
            if (ssdpClient == null)
            {
                finishedCount = Devices.Count;
                IsStartFinished = true;
            }
        }

        private UdpClient SendSearch()
        {
            UdpClient client = null;
            try
            {
                int colon = SsdpAddress.LastIndexOf(':');
                IPEndPoint endPoint = new IPEndPoint(IPAddress.Parse(SsdpAddress.Substring(0, colon)), int.Parse(SsdpAddress.Substring(colon + 1)));
                string request = "M-SEARCH * HTTP/1.1\r\n" +
                    "HOST: " + SsdpAddress + "\r\n" +
                    "MAN: \"ssdp:discover\"\r\n" +
                    "MX: 1\r\n" +
                    "ST: " + SearchTarget + "\r\n\r\n";
                byte[] bytes = Encoding.ASCII.GetBytes(request);
                client = new UdpClient(0);
                client.Send(bytes, bytes.Length, endPoint);
                return client;
            }
            catch (Exception exception)
            {
                UnityEngine.Debug.Log("SSDP search failed: " + exception.Message);
                if (client != null)
                {
                    client.Close();
                }
                return null;
            }
        }

        /// <summary>
        /// Reads the answers that have arrived without waiting; false when the socket failed.
        /// </summary>
        private bool ReceiveAnswers(UdpClient client)
        {
            try
            {
                while (client.Available > 0)
                {
                    IPEndPoint sender = null;
                    string answer = Encoding.UTF8.GetString(client.Receive(ref sender));
                    foreach (string line in answer.Split('\n'))
                    {
                        if (line.StartsWith("LOCATION:", StringComparison.OrdinalIgnoreCase))
                        {
                            AddDevice(line.Substring("LOCATION:".Length).Trim());
                        }
                    }
                }
                return true;
            }
            catch (Exception exception)
            {
                // Closed by StopSearching, or the network went away.
                UnityEngine.Debug.Log("SSDP receive failed: " + exception.Message);
                return false;
            }
        }

        private void AddDevice(string location)
        {
            if (string.IsNullOrEmpty(location))
            {
                return;
            }
            lock (devicesLock)
            {
                foreach (SsdpDevice device in Devices)
                {
                    if (device.Location == location)
                    {
                        return;
                    }
                }
                List<SsdpDevice> devices = new List<SsdpDevice>(Devices);
                devices.Add(new SsdpDevice { Location = location });
                Devices = devices;
            }
        }

        /// <summary>
        /// Asks each host of VRPLAYER_SCAN_HOSTS, or of this machine's /24 network, for a
        /// streaming server config, all at once in the background.
        /// </summary>
        public void StartHttpSearch()
        {
            if (httpCancellation != null)
            {
                httpCancellation.Cancel();
            }
            CancellationTokenSource cancellation = new CancellationTokenSource();
            httpCancellation = cancellation;
            List<string> hosts = GetScanHosts();
            hostCount = hosts.Count;
            doneCount = 0;
            IsHttpSearched = false;
            List<Task> tasks = new List<Task>();
            foreach (string host in hosts)
            {
                tasks.Add(AskHost(host, cancellation.Token));
            }
            Task.WhenAll(tasks).ContinueWith(task =>
            {
                if (!cancellation.IsCancellationRequested)
                {
                    IsHttpSearched = true;
                }
            });
        }

        private static List<string> GetScanHosts()
        {
            List<string> hosts = new List<string>();
            if (ScanHosts != null)
            {
                foreach (string host in ScanHosts.Split(','))
                {
                    if (host.Trim().Length > 0)
                    {
                        hosts.Add(host.Trim());
                    }
                }
                return hosts;
            }
            string ip = PluginUtils.NetUtils.ip();
            if (string.IsNullOrEmpty(ip) || ip.LastIndexOf('.') < 0)
            {
                return hosts;
            }
            string network = ip.Substring(0, ip.LastIndexOf('.') + 1);
            for (int i = 1; i <= 254; i++)
            {
                hosts.Add(network + i);
            }
            return hosts;
        }

        private async Task AskHost(string host, CancellationToken token)
        {
            string url = "http://" + (host.Contains(":") ? host : host + ":" + ScanPort) + ConfigPath;
            try
            {
                using (HttpResponseMessage response = await httpClient.GetAsync(url, token))
                {
                    if (response.IsSuccessStatusCode)
                    {
                        string json = await response.Content.ReadAsStringAsync(token);
                        LocalStreamingServerConfig config = LocalStreamingServerConfig.CreateFromJSON(json);
                        if (config != null && !string.IsNullOrEmpty(config.listEndpoint) && !token.IsCancellationRequested)
                        {
                            AddDevice(url);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // No server there, a timeout, an answer that is not a config, or the search was stopped.
            }
            if (!token.IsCancellationRequested)
            {
                Interlocked.Increment(ref doneCount);
            }
        }

        public int GetSearchProgress()
        {
            if (hostCount == 0)
            {
                return 100;
            }
            return doneCount * 100 / hostCount;
        }

        public void StopSearching()
        {
            UdpClient client = ssdpClient;
            ssdpClient = null;
            if (client != null)
            {
                client.Close();
            }
            if (httpCancellation != null)
            {
                httpCancellation.Cancel();
            }
        }
    }
}
