/*
 * Refresh entry with only the base glasses fields; unlike create and update, it has no CustomerId.
 */
namespace TalviRex.Contracts.Next.Dtos
{
    public class GlassesRefreshV1ApiDTO : GlassesBaseV1ApiDTO
    {
    }
}
