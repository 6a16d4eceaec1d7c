/*
 * Contract for a disposable update controller with a close-application handler, a timed check loop
 * and user-requested checks.
 */
namespace IxdaVia.Windows;

using System;
using System.Threading.Tasks;

internal interface INetSparkleController : IDisposable
{
    void SetCloseApplicationHandler(Func<Task> handler);

    void StartLoop(bool doInitialCheck, bool forceInitialCheck, TimeSpan checkFrequency);

    void StopLoop();

    void CheckForUpdatesAtUserRequest(bool ignoreSkippedVersions);
}
