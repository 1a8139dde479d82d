/*
 * V2 refresh entry, whose base dates carry the [IsUtcDateTime] attribute.
 */
namespace TalviRex.Contracts.Next.Dtos
{
    public class HearingSystemRefreshV2ApiDTO : HearingSystemBaseV2ApiDTO
    {
        
    }
}
