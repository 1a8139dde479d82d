/*
 * Login record with a Guid key and an optional Pin, exposed through the IEntityBase contract.
 */
using Common.Interfaces;

namespace ElvoRo.Database.V1;

public class LoginEntity : IEntityBase
{
    public Guid Id { get; set; }

    public string? Pin { get; set; }
}
