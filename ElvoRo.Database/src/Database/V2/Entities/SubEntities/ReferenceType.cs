/*
 * Reference kinds; no member is zero, so an unset value matches neither.
 */
namespace ElvoRo.Database.V2.Entities.SubEntities;

public enum ReferenceType
{
    Newsletter = 1,
    Customer = 2
}
