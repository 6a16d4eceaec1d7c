// Stand-in for the hub serving the control page: one page for every request.
namespace IxdaVia.Windows;

using System.Net;
using System.Text;

internal sealed class HubServer : IDisposable
{
    private readonly HttpListener _listener = new();

    public HubServer(string prefix)
    {
        _listener.Prefixes.Add(prefix);
        _listener.Start();
        Task.Run(() =>
        {
            while (_listener.IsListening)
            {
                _listener.GetContext().Response.Close(Encoding.UTF8.GetBytes("<title>IxdaVia control page</title>"), false);
            }
        });
    }

    public void Dispose() => _listener.Close();
}
