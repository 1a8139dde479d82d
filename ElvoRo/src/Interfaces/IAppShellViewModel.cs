/*
 * Shell view-model contract: a header margin plus a welcome text from title and names.
 */
namespace ElvoRo.Interfaces;

internal interface IAppShellViewModel
{
    Thickness MarginHeader { get; }

    string GetWelcomeMessage(string title, string firstName, string lastName);
}
