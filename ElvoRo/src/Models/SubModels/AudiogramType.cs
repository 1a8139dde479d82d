/*
 * Audiogram conduction kinds, each with a German label in its Description attribute.
 */
using System.ComponentModel;

namespace ElvoRo.Models.SubModels;

public enum AudiogramType
{
    [Description("Luftleitung")]
    AirConduction = 0,
    
    [Description("Knochenleitung")]
    BoneConduction = 1,
}
