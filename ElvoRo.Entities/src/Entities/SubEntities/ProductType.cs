/*
 * Product kinds numbered 0 to 2, with Glasses = 0 as the default.
 */
namespace ElvoRo.Entities.SubEntities
{
    public enum ProductType
    {
        Glasses = 0,
        ContactLens = 1,
        HearingSystem = 2,
    }
}
