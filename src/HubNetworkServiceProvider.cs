/*
 * Builds, anew on each call, one entry per IPv4 unicast address of each adapter that is up and not
 * loopback, so an adapter with two such addresses appears twice and none gives an empty list.
 */
namespace IxdaVia.Windows;

using System.Net.NetworkInformation;
using System.Net.Sockets;

internal sealed class HubNetworkServiceProvider : IHubNetworkServiceProvider
{
    public IReadOnlyList<HubNetworkService> AvailableServices() => (
        from adapter in NetworkInterface.GetAllNetworkInterfaces()
        where adapter.OperationalStatus == OperationalStatus.Up && adapter.NetworkInterfaceType != NetworkInterfaceType.Loopback
        from unicast in adapter.GetIPProperties().UnicastAddresses
        where unicast.Address.AddressFamily == AddressFamily.InterNetwork
        select new HubNetworkService(adapter.Name, unicast.Address)).ToList();
}
