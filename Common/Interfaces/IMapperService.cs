namespace Common.Interfaces;

/// <summary>
/// Object-to-object mapping between entities, DTOs and screen models.
/// </summary>
public interface IMapperService
{
    TDestination Map<TDestination>(object source);

    TDestination Map<TSource, TDestination>(TSource source);

    TDestination Map<TSource, TDestination>(TSource source, TDestination destination);
}
