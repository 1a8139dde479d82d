/*
 * Alert and action-sheet prompts; the async forms hand back a bool or string result, while the
 * synchronous DisplayAlert returns nothing.
 */
namespace ElvoRo.Interfaces;

public interface IAlertService
{
    void DisplayAlert(string title, string message, string button);

    Task<bool> DisplayAlertAsync(string title, string message, string button);

    Task<bool> DisplayAlertAsync(string title, string message, string accept, string cancel);
    
    Task<string> DisplayActionSheetAsync(string title, string cancel, string destruction, params string[] buttons);
}
