/*
 * Application contract exposing a string counter that callers replace through UpdateCounter.
 */
namespace ElvoRo;

public interface IApplication
{
    string Counter { get; }
    void UpdateCounter(string count);
}
