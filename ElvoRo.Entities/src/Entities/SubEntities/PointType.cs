/*
 * Point states as bit flags with German Description texts. The values combine, so Answered |
 * Masked is 3 and Answered | NotMeasurable is 9.
 */
using System;
using System.ComponentModel;

namespace ElvoRo.Entities.SubEntities
{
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
        NotMeasurable = 8
    }
}
