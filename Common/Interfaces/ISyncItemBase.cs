namespace Common.Interfaces;

/// <summary>
/// Marks an item that is synchronised on its own (a branch, an enterprise, a doctor).
/// </summary>
public interface ISyncItemBase
{
}
