using Common.Interfaces;
using ElvoRo.Database;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Resources;
using ElvoRo.Services.Core;
using ElvoRo.Utils;
using System.Collections.ObjectModel;

namespace ElvoRo.ViewModels;

/// <summary>
/// ViewModel for MeineAuftraege page
/// </summary>
public class MeineAuftraegeViewModel : ViewModelBase
{
    private bool _isOldOrderAvailable;
    private readonly Func<IOrderService> _orderService;

    /// <summary>
    /// Ongoing orders observable collection
    /// </summary>
    public ObservableCollection<Order> Auftraege { get; } = [];


    /// <summary>
    /// Completed orders observable collection
    /// </summary>
    public ObservableCollection<Order> AuftraegeCompleted { get; } = [];

    /// <summary>
    /// Creates new instance of MeineAuftraegeViewModel
    /// </summary>
    /// <param name="paramContainer"></param>
    /// <param name="orderService"></param>
    public MeineAuftraegeViewModel(ParamContainer paramContainer, Func<IOrderService> orderService) : base(paramContainer)
    {
        // Header image depends on the app variant; any AppKind not listed uses the default image.
        HeaderImage = ConfigurationService.AppKind switch
        {
            AppKind.Talleto => "header_meinehoersysteme_talleto.jpg",
            AppKind.SYVENEX => "header_meinehoersysteme_syvenex.jpg",
            _ => "header_meinehoersysteme.jpg",
        };
        Title = Labels.MyOrders;

        _orderService = orderService;
    }

    /// <summary>
    /// Is list of completed orders available
    /// </summary>
    public bool IsOldOrderAvailable
    {
        get
        {
            return _isOldOrderAvailable;
        }
        set
        {
            SetProperty(ref _isOldOrderAvailable, value);
        }
    }

    /// <inheritdoc />
    public override async Task Initialize()
    {
        using IUnitOfWork unitOfWork = _unitOfWorkFactory();
        // Loaded off the UI thread; only the collection updates below are dispatched.
        var orderList = await _orderService().GetOrderListAsync(unitOfWork);
        // Change page only on UI thread
        Application.Current.Dispatcher.Dispatch(() =>
        {
            FillOutListOfProducts(orderList);
        });
    }

    /// <summary>
    /// Splits the orderList into completed and ongoing orders
    /// </summary>
    /// <param name="auftraege"></param>
    public void FillOutListOfProducts(IEnumerable<Order> auftraege)
    {
        // A null list leaves the current collections and flags untouched; an empty list clears
        // them and sets IsDataAvailable to false.
        if (auftraege == null)
        {
            return;
        }

        // Cleared before the collections are emptied so the page shows no data while they are
        // refilled.
        IsDataAvailable = false;

        Auftraege.Clear();
        AuftraegeCompleted.Clear();

        IsOldOrderAvailable = false;
        // True as soon as there is any order, completed or not.
        IsDataAvailable = auftraege.Any();
        // The list is copied once, newest CreatedAt first, so both collections keep that order and
        // the source is enumerated only once.
        auftraege = [.. auftraege.OrderByDescending(x => x.CreatedAt)];
        foreach (var u in auftraege)
        {
            if (u.IsCompleted)
            {
                IsOldOrderAvailable = true;
                AuftraegeCompleted.Add(u);
            }
            else
            {
                Auftraege.Add(u);
            }
        }
    }
}
