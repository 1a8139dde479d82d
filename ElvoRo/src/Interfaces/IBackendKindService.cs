/*
 * Initializes the backend target, with or without an explicit value, and exposes the result.
 */
using ElvoRo.AppVersionManagement;

namespace ElvoRo.Interfaces;

public interface IBackendKindService
{
    Task InitializeBackendKindAsync();

    Task InitializeBackendKindAsync(BackendKind backendKind);

    BackendKind BackendKind { get; }
}
