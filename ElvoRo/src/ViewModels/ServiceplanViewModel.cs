/*
 * Loads upcoming service plans and the service plan history for the current moment and exposes
 * them to the view. Each list setter also sets a pair of opposite visibility flags, so the view
 * shows either the list or its empty-state message. Loading happens in Initialize, and the results
 * are assigned on the UI dispatcher.
 */
using System;
using Common.Interfaces;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Resources;
using ElvoRo.Utils;
using System.Collections.Generic;
using Microsoft.Maui.Controls;
using Microsoft.Extensions.Logging;

namespace ElvoRo.ViewModels;

public class ServiceplanViewModel : ViewModelBase
{
    private bool _isNextServiceplanVisible;
    private bool _isNoServiceplansVisible;
    private readonly IServiceplanService _serviceplanService;
    private bool _isHistorieVisible;
    private bool _isNoHistoryVisible;

    private List<Serviceplan> _serviceplansHistory = [];

    private List<Serviceplan> _nextServiceplans = [];

    public ServiceplanViewModel(ParamContainer paramContainer, IServiceplanService serviceplanService) : base(paramContainer)
    {
        HeaderImage = "header_termine.jpg";
        Title = Labels.MyServiceplan;
        _serviceplanService = serviceplanService;
    }

    public override async Task Initialize()
    {
        // One UTC timestamp is shared by both queries, so a plan is judged against the same moment
        // for both the upcoming list and the history.
        var currentDateTime = DateTime.UtcNow;
        
        // Both queries share one unit of work, which is disposed when Initialize returns; the
        // dispatched code only uses the results already loaded.
        using var unitOfWork = _unitOfWorkFactory();
        var nextServiceplans = await _serviceplanService.GetNextServiceplansAsync(unitOfWork, currentDateTime);
        var history = await _serviceplanService.GetServiceplansHistoryAsync(unitOfWork, currentDateTime);
        

        // The property assignments are posted to the UI dispatcher so the bindings and visibility
        // flags change there; errors inside are logged and not rethrown.
        Application.Current!.Dispatcher.Dispatch(() => 
            {
                try
                {
                    // Assigning through the setters, and not the fields, also updates the
                    // visibility flags.
                    NextServiceplans = new List<Serviceplan>(nextServiceplans);
                    ServiceplansHistory = new List<Serviceplan>(history);
                }
                catch (Exception exception)
                {
                    _logger?.LogError(exception, "Fehler in ServiceplanViewModel");
                }
            }
        );
    }

    public List<Serviceplan> NextServiceplans
    {
        get => _nextServiceplans;

        set
        {
            SetProperty(ref _nextServiceplans, value);
            // An empty list gives IsNextServiceplansVisible false and IsNoServiceplansVisible
            // true; any entry flips both.
            IsNextServiceplansVisible = _nextServiceplans.Count != 0;
            IsNoServiceplansVisible = !IsNextServiceplansVisible;
        }
    }

    public List<Serviceplan> ServiceplansHistory
    {
        get => _serviceplansHistory;

        set
        {
            SetProperty(ref _serviceplansHistory, value);
            // Same pairing as for the upcoming plans: zero entries shows the empty-history message
            // instead of the list.
            IsHistoryVisible = _serviceplansHistory.Count != 0;
            IsNoHistorieVisible = !IsHistoryVisible; 
        }
    }

    public bool IsNextServiceplansVisible
    {
        get => _isNextServiceplanVisible;
        set => SetProperty(ref _isNextServiceplanVisible, value);
    }

    public bool IsNoServiceplansVisible
    {
        get => _isNoServiceplansVisible;
        set => SetProperty(ref _isNoServiceplansVisible, value);
    }

    public bool IsHistoryVisible
    {
        get => _isHistorieVisible;
        set => SetProperty(ref _isHistorieVisible, value);
    }

    public bool IsNoHistorieVisible
    {
        get => _isNoHistoryVisible;
        set => SetProperty(ref _isNoHistoryVisible, value);
    }
}
