/*
 * Splits the customer's hearing systems into the current products and older purchases grouped by
 * purchase date. Initialize awaits all systems, then on the UI thread clears both collections and
 * fills them through FillOutListOfProducts. It shows the older section only when at least one
 * group exists. InitializeExpander is an optional callback, run only after the lists are filled.
 */
using System.Collections.ObjectModel;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;
using ElvoRo.Interfaces;
using ElvoRo.Services.Core;
using ElvoRo.Utils;
using Microsoft.Extensions.Logging;
using ILogger = Microsoft.Extensions.Logging.ILogger;

namespace ElvoRo.ViewModels;

public class MeineHoersystemeViewModel : ViewModelBase
{
    private bool _isOldProductsVisible;
    public ObservableCollection<HearingSystem> Products { get; } = [];
    public ObservableCollection<DayGrouppedHearingSystems> OldProducts { get; } = [];
    public Action InitializeExpander { get; set; }

    private readonly Func<IHearingSystemService> _hearingSystemService;

    public MeineHoersystemeViewModel(ParamContainer paramContainer,
        Func<IHearingSystemService> hearingSystemService) : base(paramContainer)
    {
        // The header image is chosen by app kind, and any other kind falls back to the generic
        // image.
        HeaderImage = ConfigurationService.AppKind switch
        {
            AppKind.Talleto => "header_meinehoersysteme_talleto.jpg",
            AppKind.SYVENEX => "header_meinehoersysteme_syvenex.jpg",
            _ => "header_meinehoersysteme.jpg"
        };

        Title = Resources.Labels.MyHearingSystems;

        _hearingSystemService = hearingSystemService;
    }

    public bool IsOldProductsVisible
    {
        get => _isOldProductsVisible;
        set => SetProperty(ref _isOldProductsVisible, value);
    }

    public override async Task Initialize()
    {
        using var unitOfWork = _unitOfWorkFactory();
        var hearingSystems = await _hearingSystemService().GetAllHearingSystemsAsync(unitOfWork);

        Application.Current.Dispatcher.Dispatch(() =>
        {
            try
            {
                IsDataAvailable = false;
                IsOldProductsVisible = false;
                Products.Clear();
                OldProducts.Clear();

                // With no systems, both lists stay empty and IsDataAvailable stays false.
                if (!hearingSystems.Any())
                    return;


                FillOutListOfProducts(hearingSystems);

                IsDataAvailable = true;
                IsOldProductsVisible = OldProducts.Any();
                InitializeExpander?.Invoke();
            }
            catch (Exception exception)
            {
                _logger?.LogError(exception, "Fehler in MeineHoersystemeViewModel");
            }
        });
    }

    public void FillOutListOfProducts(IEnumerable<HearingSystem> products)
    {
        // der jüngste pro seite
        List<HearingSystem> leftoverData = new();
        DateTime? leftDt = null;
        DateTime? rightDt = null;
        DayGrouppedHearingSystems? tempGroup = null;
        // Sorting newest first means the first Left item sets leftDt to the latest left purchase,
        // and every Left item with that same BoughtAt is current; the same holds for Right.
        // Everything else goes into OldProducts with one group per distinct BoughtAt, newest
        // first, because equal dates sit next to each other after sorting. Example: left aids
        // bought on B and on a later date A, plus a right aid on A, give Products of left A and
        // right A, and one old group for B holding the left aid. Items whose Side is neither Left
        // nor Right never become current.
        foreach (var x in products.OrderByDescending(x => x.BoughtAt).ThenBy(x => x.Side))
        {
            if (leftDt == null && x.Side == ProductSide.Left) leftDt = x.BoughtAt;
            if (rightDt == null && x.Side == ProductSide.Right) rightDt = x.BoughtAt;

            if (x.BoughtAt == leftDt && x.Side == ProductSide.Left)
            {
                leftoverData.Add(x);
                continue;
            }

            if (x.BoughtAt == rightDt && x.Side == ProductSide.Right)
            {
                leftoverData.Add(x);
                continue;
            }

            if (tempGroup == null || tempGroup.BoughtAt != x.BoughtAt)
            {
                tempGroup = new DayGrouppedHearingSystems
                {
                    BoughtAt = x.BoughtAt,
                    Products = new ObservableCollection<HearingSystem>()
                };
                OldProducts.Add(tempGroup);
            }

            tempGroup.Products.Add(x);
        }

        // Current items are sorted again by Side, so their order does not depend on purchase date.
        foreach (var h in leftoverData.OrderBy(x => x.Side))
        {
            Products.Add(h);
        }
    }
}
