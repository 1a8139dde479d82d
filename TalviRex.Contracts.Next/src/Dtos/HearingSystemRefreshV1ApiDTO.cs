/*
 * Refresh entry with only the base hearing system fields, no CustomerId.
 */
namespace TalviRex.Contracts.Next.Dtos
{
    public class HearingSystemRefreshV1ApiDTO : HearingSystemBaseV1ApiDTO
    {
        
    }
}
