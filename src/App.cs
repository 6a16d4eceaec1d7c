/*
 * Runs the app as a tray icon whose menu commands all pass through Execute. SelectNetwork stores
 * the chosen mode and adapter, then replaces the HTTP hub on port 8420, and ControlPageUrl derives
 * the page address from those same two fields. Exit, whether it comes from the menu or from the
 * updater's close request, disposes everything and ends the message loop that Run starts.
 */
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace IxdaVia.Windows;

internal sealed class App : ApplicationContext
{
    private readonly FileLog _log = new();
    private readonly HubNetworkServiceProvider _serviceProvider = new();
    private readonly NotifyIcon _trayIcon = new() { Icon = SystemIcons.Application, Text = "IxdaVia", ContextMenuStrip = new() };
    private HubNetworkSelectionMode _networkMode;
    private HubNetworkService _networkService;
    private HubServer _hub;
    private AppUpdater _updater;

    internal string ControlPageUrl => $"http://{(_networkMode == HubNetworkSelectionMode.Localhost ? null
        : _networkService ?? _serviceProvider.AvailableServices().FirstOrDefault())?.Address.ToString() ?? "localhost"}:8420/";

    /// <summary>
    /// The first enum member gets no menu item, and labels[(int)command - 1] needs the remaining
    /// members numbered 1 to 6 in this array's order.
    /// </summary>
    public void InitializeComponent()
    {
        Application.ThreadException += (_, e) => FileLog.TryWriteEmergency(e.Exception);
        _updater = new AppUpdater(new NetSparkleController(WindowsUpdateConfiguration.CreateDefault()), () =>
        {
            Execute(TrayMenuCommand.Exit);
            return Task.CompletedTask;
        });
        var labels = new[] { "Open control page", "Copy URL", "Settings...", "Check for updates...", "About IxdaVia", "Exit" };
        foreach (var command in Enum.GetValues(typeof(TrayMenuCommand)).Cast<TrayMenuCommand>().Skip(1))
        {
            _trayIcon.ContextMenuStrip.Items.Add(labels[(int)command - 1], null, (_, _) => Execute(command));
        }
    }

    public void Run()
    {
        SelectNetwork(_networkMode, _networkService);
        _trayIcon.Visible = true;
        _updater.StartAutomaticChecks();
        Application.Run(this);
    }

    internal void SelectNetwork(HubNetworkSelectionMode mode, HubNetworkService service)
    {
        _networkMode = mode;
        _networkService = service;
        // The old hub is closed before the new one starts, so the two never hold port 8420 at
        // once.
        _hub?.Dispose();
        _hub = new(mode == HubNetworkSelectionMode.AllNetworks ? "http://+:8420/" : ControlPageUrl);
        _log.Write("hub", ControlPageUrl);
    }

    internal void Execute(TrayMenuCommand command)
    {
        _log.Write("shell", $"{command}");
        switch (command)
        {
            case TrayMenuCommand.OpenControlPage:
                Process.Start(ControlPageUrl);
                break;
            case TrayMenuCommand.CopyUrl:
                Clipboard.SetText(ControlPageUrl);
                break;
            case TrayMenuCommand.Settings:
                using (var form = new SettingsForm(_serviceProvider.AvailableServices(), _networkMode, _networkService))
                {
                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        SelectNetwork(form.NetworkMode, form.NetworkService);
                    }
                }

                break;
            case TrayMenuCommand.CheckForUpdates:
                _updater.CheckForUpdates();
                break;
            case TrayMenuCommand.About:
                MessageBox.Show($"IxdaVia {Application.ProductVersion}");
                break;
            case TrayMenuCommand.Exit:
                _updater.Dispose();
                _hub.Dispose();
                _trayIcon.Dispose();
                _log.Dispose();
                ExitThread();
                break;
        }
    }
}
