/*
 * Pairs an adapter name with one address, compared by value and shown as "Name (Address)".
 */
namespace IxdaVia.Windows;

using System.Net;

internal sealed record HubNetworkService(string Name, IPAddress Address)
{
    public override string ToString() => $"{Name} ({Address})";
}
