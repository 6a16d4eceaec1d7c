using System.Windows.Forms;

namespace IxdaVia.Windows;

internal static class Program
{
    [STAThread]
    private static void Main()
    {
        // These settings must run before any window or control is created.
#if NET
        Application.SetHighDpiMode(HighDpiMode.PerMonitorV2);
#endif
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        var application = new App();
        application.InitializeComponent();
        application.Run();
    }
}
