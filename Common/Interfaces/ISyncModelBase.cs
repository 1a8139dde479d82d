namespace Common.Interfaces;

/// <summary>
/// Marks a model that is synchronised as a whole (a customer, a list container); such models are
/// stored through IUnitOfWork.Repository like any entity.
/// </summary>
public interface ISyncModelBase : IEntityBase
{
    /// <summary>
    /// Set when the app changed the model and the change still has to reach the sync server.
    /// </summary>
    bool ShouldSync { get; set; }

    /// <summary>
    /// The sync server's index of the model's last update the app holds.
    /// </summary>
    string SynchronizedAt { get; set; }
}
