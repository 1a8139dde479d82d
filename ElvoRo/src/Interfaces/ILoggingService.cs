/*
 * Two parameterless triggers, one named for a crash and one for an exception.
 */
namespace ElvoRo.Interfaces;

public interface ILoggingService
{
    void GenerateCrach();

    void GenerateException();
}
