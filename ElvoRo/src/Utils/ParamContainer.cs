/*
 * Bundles the logger, alert service, customization service and factory delegates for units of work
 * and synchronisation services. ViewModelBase subclasses take this one argument instead of five.
 * The factories stay delegates, so callers invoke them only when an instance is needed.
 */
using Common.Interfaces;
using Microsoft.Extensions.Logging;
using System;
using ElvoRo.Interfaces;

namespace ElvoRo.Utils;

public class ParamContainer
{
    public ILogger Logger { get; private set; }

    public Func<IUnitOfWork> UnitOfWorkFactory { get; private set; }

    public IAlertService AlertService { get; private set; }

    public ICustomizationService CustomizationService { get; private set; }

    public Func<ISynchronisationService> SynchronisationServiceFactory { get; private set; }

    /// <summary>
    /// The synchronisationService argument is a factory and is stored as
    /// SynchronisationServiceFactory.
    /// </summary>
    public ParamContainer(ILogger logger, IAlertService alertService, Func<IUnitOfWork> unitOfWorkFactory, ICustomizationService customizationService, Func<ISynchronisationService> synchronisationService)
    {
        Logger = logger;
        AlertService = alertService;
        UnitOfWorkFactory = unitOfWorkFactory;
        CustomizationService = customizationService;
        SynchronisationServiceFactory = synchronisationService;
    }
}
