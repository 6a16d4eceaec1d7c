/*
 * Contract for a disposable updater that starts, stops or triggers update checks.
 */
namespace IxdaVia.Windows;

using System;

internal interface IAppUpdater : IDisposable
{
    void StartAutomaticChecks();

    void StopAutomaticChecks();

    void CheckForUpdates();
}
