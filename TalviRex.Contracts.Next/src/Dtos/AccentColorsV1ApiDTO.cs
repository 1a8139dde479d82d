/*
 * Carries two color code strings, each preset to a hex default until a caller assigns another
 * value.
 */
using TalviRex.Contracts.Next;
using System.ComponentModel.DataAnnotations;

namespace TalviRex.Contracts.Next.Dtos
{
    public class AccentColorsV1ApiDTO
    {
        public string ButtonAndIconColorCode { get; set; } = "#007FC5";
        public string HeaderTitleBackgroundColorCode { get; set; } = "#007FC5A6";
    }
}
