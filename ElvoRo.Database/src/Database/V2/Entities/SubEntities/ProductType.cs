/*
 * Product kinds; Glasses is zero and so the default value.
 */
namespace ElvoRo.Database.V2.Entities.SubEntities;

public enum ProductType
{
    Glasses = 0,
    ContactLens = 1,
    HearingSystem = 2
}
