/*
 * Update request for document metadata, adding nothing to the shared base fields.
 */
namespace TalviRex.Contracts.Next.Dtos
{
    public class DocumentMetadataUpdateV1ApiDTO : DocumentMetadataBaseV1ApiDTO
    {
    }
}
