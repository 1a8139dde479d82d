/*
 * Registration helpers for the dependency container. Each helper also registers a Func<TService>
 * singleton that resolves the service on demand from the provider. The ByVersion methods register
 * two implementations and map the service type itself to the higher-version one. Their factory
 * picks an implementation by the static AppVersion, read each time the factory runs.
 * InitializeLazySingletonServicesByVersion sets AppVersion, so it must run before any versioned
 * factory is invoked, or the lookup uses AppVersion.Unknow.
 */
using ElvoRo.AppVersionManagement;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Maui.ApplicationModel;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;

namespace ElvoRo.Utils;

public static class ServiceCollectionExtensions
{
    /// <summary>
    /// Each versioned registration is recorded here; the lists are static, so they are shared by
    /// every service collection in the process.
    /// </summary>
    private static readonly List<LazyServiceDescriptor> _lazyServiceDescriptorsByVersion = new();
    private static readonly List<LazyServiceDescriptor> _lazyServiceDescriptorsTranscientByVersion = new();

    public static void AddFactory<TService, [DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TImplementation>(this IServiceCollection services)
       where TImplementation : class, TService
       where TService : class
    {
        // The Func singleton calls GetService on the provider that built it, so here each call
        // yields a new transient instance.
        services.AddTransient<TService, TImplementation>();
        services.AddSingleton<Func<TService>>(x =>
            () => x.GetService<TService>()!);
    }

    public static void AddSingletonFactory<TService, [DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TImplementation>(this IServiceCollection services)
       where TImplementation : class, TService
       where TService : class
    {
        // Here the same factory returns the one shared singleton on every call.
        services.AddSingleton<TService, TImplementation>();
        services.AddSingleton<Func<TService>>(x =>
            () => x.GetService<TService>()!);
    }

    public static IServiceCollection AddLazySingletonServicesByVersion<[DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TService,
        [DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TImplementationV1,
        [DynamicallyAccessedMembers(DynamicallyAccessedMemberTypes.PublicConstructors)] TImplementationV2>(this IServiceCollection services)
where TService : class
        where TImplementationV1 : class, TService
        where TImplementationV2 : class, TService
    {
        var lazyServiceDescriptor = new LazyServiceDescriptor(typeof(TService), typeof(TImplementationV1), typeof(TImplementationV2));
        _lazyServiceDescriptorsByVersion.Add(lazyServiceDescriptor);

        // Each implementation type is also registered under its own concrete type, so the factory
        // can resolve it by that type.
        foreach (Type serviceType in lazyServiceDescriptor.ImplementationsByVersion.Values)
        {
            _ = services.AddSingleton(serviceType);
        }

        // Resolving TService directly yields ImplementationOfHigherVersion whatever AppVersion
        // holds; only the Func factory follows the version.
        _ = services.AddSingleton(lazyServiceDescriptor.Service, lazyServiceDescriptor.ImplementationOfHigherVersion);
        // AppVersion is read when the delegate runs, not at registration. The as cast yields null
        // if the resolved object is not a TService.
        _ = services.AddSingleton<Func<TService>>(x =>
            () => x.GetService(lazyServiceDescriptor.ImplementationsByVersion[ServiceCollectionExtensions.AppVersion]) as TService);

        return services;
    }

    public static IServiceCollection AddLazyTranscientServicesByVersion<TService,
       TImplementationV1,
       TImplementationV2>(this IServiceCollection services)
where TService : class
       where TImplementationV1 : class, TService
       where TImplementationV2 : class, TService
    {
        var lazyServiceDescriptor = new LazyServiceDescriptor(typeof(TService), typeof(TImplementationV1), typeof(TImplementationV2));
        _lazyServiceDescriptorsTranscientByVersion.Add(lazyServiceDescriptor);

        foreach (Type serviceType in lazyServiceDescriptor.ImplementationsByVersion.Values)
        {
            services.AddTransient(serviceType);
        }

        services.AddTransient(lazyServiceDescriptor.Service, lazyServiceDescriptor.ImplementationOfHigherVersion);
        // The factory is a singleton even though the services are transient, so each call to it
        // resolves a fresh instance for the current AppVersion.
        services.AddSingleton<Func<TService>>(x =>
            () => x.GetService(lazyServiceDescriptor.ImplementationsByVersion[ServiceCollectionExtensions.AppVersion]) as TService);

        return services;
    }

    public static AppVersion AppVersion { get; private set; } = AppVersion.Unknow;

    /// <summary>
    /// The IServiceCollection argument is ignored. The version it sets is read by both the
    /// singleton and the transient versioned factories.
    /// </summary>
    public static void InitializeLazySingletonServicesByVersion(this IServiceCollection _, AppVersion appVersion)
    {
        AppVersion = appVersion;
    }
}
