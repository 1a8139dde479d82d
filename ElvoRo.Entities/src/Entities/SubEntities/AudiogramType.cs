/*
 * Audiogram kinds with German Description texts; AirConduction, implicitly 0, is the default.
 */
using System.ComponentModel;

namespace ElvoRo.Entities.SubEntities
{
    public enum AudiogramType
    {
        [Description("Luftleitung")]
        AirConduction,
        [Description("Knochenleitung")]
        BoneConduction
    }
}
