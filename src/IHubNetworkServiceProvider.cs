/*
 * Contract for a source of the hub network services currently available to choose from.
 */
namespace IxdaVia.Windows;

using System.Collections.Generic;

internal interface IHubNetworkServiceProvider
{
    IReadOnlyList<HubNetworkService> AvailableServices();
}
