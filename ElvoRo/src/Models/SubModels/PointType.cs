/*
 * Point flags use distinct bits 1, 2, 4 and 8, so values can combine; zero matches no member.
 */
using System.ComponentModel;

namespace ElvoRo.Models.SubModels;

[Flags]
public enum PointType
{
    [Description("gehört")]
    Answered = 1,

    [Description("vertäubt")]
    Masked = 2,

    [Description("nicht gehört")]
    NotAnswered = 4,

    [Description("Nicht messbar")]
    NotMeasurable = 8,
}
