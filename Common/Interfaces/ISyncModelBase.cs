namespace Common.Interfaces;

/// <summary>
/// Marks a model that is synchronised as a whole (a customer, a list container); such models are
/// stored through IUnitOfWork.Repository like any entity.
/// </summary>
public interface ISyncModelBase : IEntityBase
{
}
