/*
 * Tray menu command identifiers stored as uint, with zero meaning no command.
 */
namespace IxdaVia.Windows;

internal enum TrayMenuCommand : uint
{
    None = 0,
    OpenControlPage = 1,
    CopyUrl = 2,
    Settings = 3,
    CheckForUpdates = 4,
    About = 5,
    Exit = 6
}
