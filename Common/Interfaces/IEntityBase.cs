namespace Common.Interfaces;

/// <summary>
/// Every entity that goes through IUnitOfWork.Repository is keyed by a Guid Id.
/// </summary>
public interface IEntityBase
{
    Guid Id { get; set; }
}
