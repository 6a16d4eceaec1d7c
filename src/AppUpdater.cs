/*
 * Forwards each update step to the NetSparkle controller, registering the close handler at
 * construction so it is in place before any check; Dispose stops the loop before disposing the
 * controller.
 */
namespace IxdaVia.Windows;

internal sealed class AppUpdater : IAppUpdater
{
    private readonly INetSparkleController _controller;

    public AppUpdater(INetSparkleController controller, Func<Task> closeApplication)
    {
        _controller = controller;
        _controller.SetCloseApplicationHandler(closeApplication);
    }

    public void StartAutomaticChecks() => _controller.StartLoop(true, false, TimeSpan.FromDays(1));

    public void StopAutomaticChecks() => _controller.StopLoop();

    public void CheckForUpdates() => _controller.CheckForUpdatesAtUserRequest(false);

    public void Dispose()
    {
        StopAutomaticChecks();
        _controller.Dispose();
    }
}
