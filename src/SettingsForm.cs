/*
 * Lists "All networks", "Localhost" and then each service in a drop-down, preselects the current
 * choice, and reads the pick back as a mode and a service.
 */
namespace IxdaVia.Windows;

using System.Windows.Forms;

internal sealed class SettingsForm : Form
{
    private readonly ComboBox _network = new() { DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Top };

    public SettingsForm(IReadOnlyList<HubNetworkService> services, HubNetworkSelectionMode mode, HubNetworkService service)
    {
        Text = "IxdaVia Settings";
        _network.Items.AddRange(new object[] { "All networks", "Localhost" }.Concat(services).ToArray());
        _network.SelectedIndex = mode == HubNetworkSelectionMode.Service ? _network.Items.IndexOf(service) : (int)mode;
        AcceptButton = new Button { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
        Controls.AddRange(new[] { _network, (Control)AcceptButton });
    }

    /// <summary>
    /// Index 0 or 1 gives that mode's value; any service entry, at index 2 or more, clamps to
    /// Service.
    /// </summary>
    public HubNetworkSelectionMode NetworkMode => (HubNetworkSelectionMode)Math.Min(_network.SelectedIndex, (int)HubNetworkSelectionMode.Service);

    public HubNetworkService NetworkService => _network.SelectedItem as HubNetworkService;
}
