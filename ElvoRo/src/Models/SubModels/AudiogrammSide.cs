/*
 * Audiogram side, left zero and right one, with German Description labels.
 */
using System.ComponentModel;

namespace ElvoRo.Models.SubModels;

public enum AudiogrammSide
{
    [Description("Links")]
    Left = 0,
    
    [Description("Rechts")]
    Right = 1,
}
