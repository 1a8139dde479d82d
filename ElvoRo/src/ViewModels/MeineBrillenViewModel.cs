using Common.Interfaces;
using ElvoRo.Database;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Resources;
using ElvoRo.Utils;

namespace ElvoRo.ViewModels;

/// <summary>
/// Class for Glasses View
/// </summary>
public class MeineBrillenViewModel : ViewModelBase
{
    private readonly Func<IGlassesService> _glassesService;

    /// <summary>
    /// List of glasses items
    /// </summary>
    public RangeObservableCollection<Glasses> GlassesList { get; } = [];

    /// <summary>
    /// Constructor for Glasses View
    /// </summary>
    /// <param name="paramContainer"></param>
    /// <param name="glassesService"></param>
    public MeineBrillenViewModel(ParamContainer paramContainer, Func<IGlassesService> glassesService)
        : base(paramContainer)
    {
        HeaderImage = "header_brillen.jpg";
        Title = Labels.MyGlasses;

        _glassesService = glassesService;
    }

    /// <inheritdoc />
    public override async Task Initialize()
    {
        using IUnitOfWork unitOfWork = _unitOfWorkFactory();
        var listfOfGlasses = await _glassesService().GetGlassesListAsync(unitOfWork);

        // Sorted and copied before ExpandFirstItem so the expanded item is the newest one and the
        // same instances are later added to GlassesList.
        listfOfGlasses = [.. SortGlasses(listfOfGlasses)];
        // Only the first item is expanded; with an empty list nothing changes.
        ExpandFirstItem(listfOfGlasses);

        // Change page only on UI thread
        Application.Current.Dispatcher.Dispatch(() =>
        {
            try
            {
                // Clearing first means a repeated Initialize replaces the list instead of
                // appending to it.
                GlassesList.Clear();
                IsDataAvailable = false;

                GlassesList.AddRange(listfOfGlasses);
                // Set after AddRange so it reflects the items actually added.
                IsDataAvailable = GlassesList.Any();
            }
            catch (Exception ex)
            {
                _logger?.LogError(ex, "Fehler in MeinBrilleViewModel");       
            }
        });
    }

    /// <summary>
    /// Sorts Glasses list by BoughtAt
    /// </summary>
    /// <param name="unsortedGlasses"></param>
    /// <returns></returns>
    public static IEnumerable<Glasses> SortGlasses(IEnumerable<Glasses> unsortedGlasses)
    {
        // Newest purchase first; the order is deferred until the caller enumerates it.
        return unsortedGlasses.OrderByDescending(x => x.BoughtAt);
    }

    /// <summary>
    /// Sets IsExpanded for first item
    /// </summary>
    /// <param name="items"></param>
    private static void ExpandFirstItem(IEnumerable<Glasses> items)
    {
        var glasses = items.FirstOrDefault();
        if (glasses != null)
        {
            glasses.IsExpanded = true;
        }
    }
}
