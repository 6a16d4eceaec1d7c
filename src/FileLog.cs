/*
 * Appends timestamped lines to a per-user log file under local application data. If that file has
 * reached 5 MB when a log is opened, it is renamed to a single previous-log file first. Each
 * instance keeps one writer guarded by a lock, while the static emergency path writes without an
 * instance and ignores any failure.
 */
using System.IO;
using System.Text;

namespace IxdaVia.Windows;

internal sealed class FileLog : IDisposable
{
    /// <summary>
    /// Rotation happens once, when a log is opened.
    /// </summary>
    private const long MaximumBytes = 5 * 1024 * 1024;
    private readonly object _gate = new();
    private readonly StreamWriter _writer;

    public static string LogDirectory => Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
        "PresentationTools",
        "IxdaVia",
        "logs");

    public static string DefaultLogPath => Path.Combine(LogDirectory, "ixdavia.log");

    public FileLog()
    {
        Directory.CreateDirectory(LogDirectory);
        RotateIfNeeded();
        _writer = new StreamWriter(
            new FileStream(DefaultLogPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite),
            new UTF8Encoding(false)) { AutoFlush = true };
    }

    public void Write(string source, string message)
    {
        lock (_gate)
        {
            // Other handles may append through the shared file, so the position is moved to the
            // current end before each line.
            _writer.BaseStream.Seek(0, SeekOrigin.End);
            _writer.WriteLine($"{DateTimeOffset.Now:O} [{source}] {message}");
        }
    }

    public static void TryWriteEmergency(Exception exception)
    {
        try
        {
            Directory.CreateDirectory(LogDirectory);
            File.AppendAllText(DefaultLogPath, $"{DateTimeOffset.Now:O} [shell:fatal] {exception}\n");
        }
        catch
        {
        }
    }

    private static void RotateIfNeeded()
    {
        var info = new FileInfo(DefaultLogPath);
        // A file of exactly 5,242,880 bytes is rotated, and one byte smaller is kept.
        if (!info.Exists || info.Length < MaximumBytes)
        {
            return;
        }

        var oldPath = Path.Combine(LogDirectory, "ixdavia.previous.log");
        // File.Move fails when the destination exists, so any older previous log is removed first.
        File.Delete(oldPath);
        File.Move(DefaultLogPath, oldPath);
    }

    public void Dispose()
    {
        _writer.Dispose();
    }
}
