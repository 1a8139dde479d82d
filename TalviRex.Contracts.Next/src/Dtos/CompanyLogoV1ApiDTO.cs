/*
 * Carries logo image bytes with a nullable image type; either value may be null.
 */
using TalviRex.Contracts.Next.Dtos.SubDtos;
using System.ComponentModel.DataAnnotations;

namespace TalviRex.Contracts.Next.Dtos
{
    public class CompanyLogoV1ApiDTO
    {
        public byte[] Image { get; set; }

        public ImageTypeV1ApiDTO? ImageType { get; set; }
    }
}
