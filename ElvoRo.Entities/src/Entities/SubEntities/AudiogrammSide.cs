/*
 * Sides with German Description labels; Left, implicitly 0, is the default.
 */
using System.ComponentModel;

namespace ElvoRo.Entities.SubEntities
{
    public enum AudiogrammSide 
    {
        [Description("Links")]
        Left,
        [Description("Rechts")]
        Right
    }
}
