/*
 * Drives App, SettingsForm and AppUpdater directly. The first test runs the tray commands against
 * a live hub and log files, the second maps drop-down picks back to modes, the third records the
 * order of controller calls, and the fourth pins the update configuration.
 */
namespace IxdaVia.Windows.Tests;

using System.Net;
using System.Windows.Forms;
using Xunit;

public class JobTests
{
    [Fact]
    public void TrayServesCopiesLogsAndExits()
    {
        // Gives each run a fresh temp folder before FileLog's paths are read.
        Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.GetTempPath() + Guid.NewGuid());
        Directory.CreateDirectory(FileLog.LogDirectory);
        // 5 << 20 is 5,242,880 bytes; the later check for ixdavia.previous.log expects the app's
        // log to set this oversized file aside.
        File.WriteAllBytes(FileLog.DefaultLogPath, new byte[5 << 20]);
        var app = new App();
        app.InitializeComponent();
        app.SelectNetwork(HubNetworkSelectionMode.Localhost, null);
        app.Execute(TrayMenuCommand.CopyUrl);
        Assert.Contains("IxdaVia control page", new WebClient().DownloadString(Clipboard.GetText()));
        app.SelectNetwork(HubNetworkSelectionMode.Service, new("", IPAddress.Parse("127.0.0.2")));
        Assert.Equal("http://127.0.0.2:8420/", app.ControlPageUrl);
        app.Execute(TrayMenuCommand.Exit);
        // Exit disposed the hub, so the same address no longer answers.
        Assert.Throws<WebException>(() => new WebClient().DownloadString(app.ControlPageUrl));
        Assert.True(File.Exists(FileLog.LogDirectory + "/ixdavia.previous.log"));
        // Execute logs each command under the shell tag before acting on it.
        Assert.Contains(File.ReadAllLines(FileLog.DefaultLogPath), line => line.EndsWith("[shell] CopyUrl"));
    }

    [Fact]
    public void SettingsGiveTheChosenNetwork()
    {
        HubNetworkService[] services = { new("a", null), new("b", null) };
        using var form = new SettingsForm(services, HubNetworkSelectionMode.Service, services[1]);
        Assert.Equal((HubNetworkSelectionMode.Service, services[1]), (form.NetworkMode, form.NetworkService));
        // Picking the "Localhost" item, at index 1, turns the mode to Localhost.
        form.Controls.OfType<ComboBox>().Single().SelectedItem = "Localhost";
        Assert.Equal(HubNetworkSelectionMode.Localhost, form.NetworkMode);
    }

    [Fact]
    public void UpdaterHandsEachStepToNetSparkle()
    {
        var controller = new RecordingController();
        var updater = new AppUpdater(controller, () => Task.CompletedTask);
        updater.StartAutomaticChecks();
        updater.CheckForUpdates();
        updater.Dispose();
        // "Set" comes from the constructor and resets the record; one day prints as 1.00:00:00,
        // and Dispose stops the loop before disposing.
        Assert.Equal("Set Start True False 1.00:00:00 Check False Stop Dispose", controller.Calls);
    }

    [Fact]
    public void UpdateConfigurationIsProductionAndRejectsBadKeys()
    {
        Assert.Equal(WindowsUpdateConfiguration.ProductionFeedUrl, WindowsUpdateConfiguration.CreateDefault().FeedUrl);
        Assert.Throws<InvalidOperationException>(() => WindowsUpdateConfiguration.CreateProduction("?"));
        Assert.Throws<InvalidOperationException>(() => WindowsUpdateConfiguration.CreateProduction("AQID"));
    }

    private sealed class RecordingController : INetSparkleController
    {
        public string Calls;
        public void SetCloseApplicationHandler(Func<Task> handler) => Calls = "Set";
        public void StartLoop(bool doInitialCheck, bool forceInitialCheck, TimeSpan checkFrequency) => Calls += $" Start {doInitialCheck} {forceInitialCheck} {checkFrequency}";
        public void CheckForUpdatesAtUserRequest(bool ignoreSkippedVersions) => Calls += $" Check {ignoreSkippedVersions}";
        public void StopLoop() => Calls += " Stop";
        public void Dispose() => Calls += " Dispose";
    }
}
