/*
 * Theme choices for previewing the update window: follow the system, light or dark.
 */
namespace IxdaVia.Windows;

internal enum UpdateWindowPreviewTheme
{
    System,
    Light,
    Dark
}
