/*
 * Names three hub network choices: all networks, localhost only, or a service.
 */
namespace IxdaVia.Windows;

internal enum HubNetworkSelectionMode
{
    AllNetworks,
    Localhost,
    Service
}
