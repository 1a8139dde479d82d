/*
 * Carries enterprise branding for the API: an optional image with its image type, and two color
 * code strings for buttons, icons and the header title background; every member is nullable.
 */
using TalviRex.Contracts.Next.Dtos.SubDtos;

namespace TalviRex.Contracts.Next;

public class EnterpriseCustomizingV1ApiDTO
{
    // Allgemein
    public byte[]? Image { get; set; }
    public ImageTypeV1ApiDTO? ImageType { get; set; }
    // Styling
    public string? ButtonAndIconColorCode { get; set; }
    public string? HeaderTitleBackgroundColorCode { get; set; }
}
