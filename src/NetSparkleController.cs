/*
 * Creates the NetSparkle updater from the configuration's feed URL and Ed25519 key in strict mode,
 * and hooks a Func<Task> close handler to its CloseApplicationAsync event.
 */
namespace IxdaVia.Windows;

using NetSparkleUpdater;

internal sealed class NetSparkleController : SparkleUpdater, INetSparkleController
{
    public NetSparkleController(WindowsUpdateConfiguration configuration)
        : base(configuration.FeedUrl.AbsoluteUri, new Ed25519Checker(SecurityMode.Strict, configuration.PublicEd25519Key))
    {
    }

    public void SetCloseApplicationHandler(Func<Task> handler) => CloseApplicationAsync += handler.Invoke;
}
