/*
 * Marks a page that can be refreshed on demand through RefreshPage.
 */
namespace ElvoRo.Interfaces;

public interface IHaveRefresh
{
    void RefreshPage();
}
