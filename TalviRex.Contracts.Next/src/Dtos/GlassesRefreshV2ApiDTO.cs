/*
 * V2 refresh entry; only the base fields, with BoughtAt marked [IsUtcDateTime].
 */
namespace TalviRex.Contracts.Next.Dtos
{
    public class GlassesRefreshV2ApiDTO : GlassesBaseV2ApiDTO
    {
    }
}
