/*
 * Audiogram point marks that combine as bit flags, so Answered | Masked is 3; no member stands for
 * zero.
 */
using System.ComponentModel;

namespace ElvoRo.Database.V2.Entities.SubEntities;

[Flags]
public enum PointType
{
    [Description(@"gehört")]
    Answered = 1,

    [Description(@"vertäubt")]
    Masked = 2,

    [Description(@"nicht gehört")]
    NotAnswered = 4,

    [Description(@"Nicht messbar")]
    NotMeasurable = 8
}
