// Stand-in for the NetSparkleUpdater package, not served here; it installs nothing.
namespace NetSparkleUpdater;

using System.Reflection;
using System.Windows.Forms;
using System.Xml.Linq;

public delegate Task CloseApplicationAsync();

public enum SecurityMode
{
    Strict
}

public sealed record Ed25519Checker(SecurityMode Mode, string PublicKey);

public class SparkleUpdater : IDisposable
{
    private readonly string _appcastUrl;
    private System.Threading.Timer _loop;

    /// <summary>
    /// Ignores the checker, so no signature is verified, unlike NetSparkleUpdater.
    /// </summary>
    public SparkleUpdater(string appcastUrl, Ed25519Checker signatureVerifier) => _appcastUrl = appcastUrl;

    /// <summary>
    /// Drops handlers, so this stub never calls the close handler, unlike the real event.
    /// </summary>
    public event CloseApplicationAsync CloseApplicationAsync { add { } remove { } }

    public void StartLoop(bool doInitialCheck, bool forceInitialCheck, TimeSpan checkFrequency) =>
        _loop = new(_ => Check(false), null, doInitialCheck ? TimeSpan.Zero : checkFrequency, checkFrequency);

    public void StopLoop() => _loop?.Dispose();

    public void CheckForUpdatesAtUserRequest(bool ignoreSkippedVersions) => Check(true);

    public void Dispose() => StopLoop();

    private void Check(bool userRequested)
    {
        try
        {
            var newest = XDocument.Load(_appcastUrl).Descendants().Attributes("{http://www.andymatuschak.org/xml-namespaces/sparkle}version").Max(version => new Version(version.Value));
            var newer = newest > Assembly.GetEntryAssembly().GetName().Version;
            if (newer || userRequested)
            {
                MessageBox.Show($"Newest version: {newest}; this one is {(newer ? "older" : "up to date")}.");
            }
        }
        catch (Exception exception) when (userRequested)
        {
            MessageBox.Show("The update feed could not be read: " + exception.Message);
        }
        catch
        {
        }
    }
}
