// Stand-in for the native Android bridge (PluginUtils): this device's address.
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace PluginUtils
{
    public static class NetUtils
    {
        /// <summary>
        /// The IPv4 address of the first interface that is up and not loopback, else "127.0.0.1".
        /// Reads the interfaces only; sends nothing.
        /// </summary>
        public static string ip()
        {
            try
            {
                foreach (var networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (networkInterface.OperationalStatus != OperationalStatus.Up ||
                        networkInterface.NetworkInterfaceType == NetworkInterfaceType.Loopback)
                        continue;
                    foreach (var address in networkInterface.GetIPProperties().UnicastAddresses)
                    {
                        if (address.Address.AddressFamily == AddressFamily.InterNetwork && !IPAddress.IsLoopback(address.Address))
                            return address.Address.ToString();
                    }
                }
            }
            catch (NetworkInformationException exception)
            {
                Console.WriteLine("NetUtils: " + exception.Message);
            }
            return "127.0.0.1";
        }
    }
}
