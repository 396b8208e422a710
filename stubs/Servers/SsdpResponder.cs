// Stand-in for the SSDP part of the computer's streaming server: answers each M-SEARCH sent
// from this machine with "HTTP/1.1 200 OK" and the server's config URL as LOCATION.
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Servers
{
    public class SsdpResponder
    {
        private readonly string requestedAddress;
        private volatile UdpClient client;

        /// <summary>
        /// address is "host:port"; a multicast host is joined on the loopback interface if the
        /// system allows it, port 0 picks a free port.
        /// </summary>
        public SsdpResponder(string address)
        {
            requestedAddress = address;
        }

        /// <summary>
        /// "host:port" really bound, null until started or when the socket could not be opened.
        /// </summary>
        public string Address { get; private set; }

        public void Start(string location, string uuid)
        {
            try
            {
                int colon = requestedAddress.LastIndexOf(':');
                IPAddress host = IPAddress.Parse(requestedAddress.Substring(0, colon));
                client = new UdpClient();
                client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                client.Client.Bind(new IPEndPoint(host, int.Parse(requestedAddress.Substring(colon + 1))));
                if (host.GetAddressBytes()[0] >= 224 && host.GetAddressBytes()[0] <= 239)
                {
                    try
                    {
                        client.JoinMulticastGroup(host, IPAddress.Loopback);
                    }
                    catch (SocketException exception)
                    {
                        Console.Error.WriteLine("SSDP: could not join " + host + " on loopback: " + exception.Message);
                    }
                }
                Address = host + ":" + ((IPEndPoint)client.Client.LocalEndPoint).Port;
            }
            catch (Exception exception)
            {
                Console.Error.WriteLine("SSDP: could not listen on " + requestedAddress + ": " + exception.Message);
                Stop();
                return;
            }
            UdpClient current = client;
            Thread thread = new Thread(() => Answer(current, location, uuid));
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            if (client != null)
            {
                client.Close();
                client = null;
            }
        }

        private void Answer(UdpClient current, string location, string uuid)
        {
            while (true)
            {
                IPEndPoint sender = null;
                string request;
                try
                {
                    request = Encoding.UTF8.GetString(current.Receive(ref sender));
                }
                catch (Exception)
                {
                    if (client != current)
                    {
                        return;
                    }
                    continue;
                }
                // Loopback only: a search from another machine gets no answer.
                if (!request.StartsWith("M-SEARCH", StringComparison.OrdinalIgnoreCase) || !IPAddress.IsLoopback(sender.Address))
                {
                    continue;
                }
                string searchTarget = "ssdp:all";
                foreach (string line in request.Split('\n'))
                {
                    if (line.StartsWith("ST:", StringComparison.OrdinalIgnoreCase))
                    {
                        searchTarget = line.Substring(3).Trim();
                    }
                }
                string answer = "HTTP/1.1 200 OK\r\n" +
                    "CACHE-CONTROL: max-age=1800\r\n" +
                    "EXT:\r\n" +
                    "LOCATION: " + location + "\r\n" +
                    "SERVER: Stand-in/1.0 UPnP/1.1\r\n" +
                    "ST: " + searchTarget + "\r\n" +
                    "USN: uuid:" + uuid + "\r\n\r\n";
                byte[] bytes = Encoding.ASCII.GetBytes(answer);
                try
                {
                    current.Send(bytes, bytes.Length, sender);
                }
                catch (SocketException exception)
                {
                    Console.Error.WriteLine("SSDP: could not answer " + sender + ": " + exception.Message);
                }
            }
        }
    }
}
