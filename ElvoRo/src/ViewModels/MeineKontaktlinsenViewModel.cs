/*
 * Lists the customer's contact lenses by newest purchase first, with only the newest expanded.
 * Initialize awaits the list, then on the UI thread clears and refills the collection and sets
 * IsDataAvailable only when at least one lens came back.
 */
using System.Collections.ObjectModel;
using ElvoRo.Models;
using ElvoRo.Interfaces;
using ElvoRo.Utils;
using Microsoft.Extensions.Logging;

namespace ElvoRo.ViewModels;

public class MeineKontaktlinsenViewModel : ViewModelBase
{
    public ObservableCollection<ContactLens> ContactLenses { get; } = [];

    private readonly Func<IContactLensService> _contactLensService;

    public MeineKontaktlinsenViewModel(ParamContainer paramContainer, Func<IContactLensService> contactLensService) :
        base(paramContainer)
    {
        HeaderImage = "header_kontaktlinsen.jpg";
        Title = Resources.Labels.MyContactlens;
        _contactLensService = contactLensService;
    }

    public override async Task Initialize()
    {
        using var unitOfWork = _unitOfWorkFactory();
        var contactLenses = await _contactLensService().GetContactLensListAsync(unitOfWork);

        Application.Current.Dispatcher.Dispatch(() =>
        {
            try
            {
                ContactLenses.Clear();
                IsDataAvailable = false;

                FillOutListOfContactLenses(contactLenses);

                IsDataAvailable = contactLenses.Any();
            }
            catch (Exception exception)
            {
                _logger?.LogError(exception, "Fehler in MeinKontaktlinsenViewModel");
            }
        });
    }

    public void FillOutListOfContactLenses(IEnumerable<ContactLens> contactLenses)
    {
        if (contactLenses == null) return;
        var isFirstElement = true;
        // isFirstElement is true only on the first pass, so after sorting only the most recent
        // lens starts expanded. The flag is written onto the lens objects themselves, and a null
        // or empty input adds nothing.
        foreach (var contactLense in contactLenses.OrderByDescending(x => x.BoughtAt))
        {
            contactLense.IsExpanded = isFirstElement;
            isFirstElement = false;
            ContactLenses.Add(contactLense);
        }
    }
}
