/*
 * Glasses zero, contact lens one, hearing system two, in commented optics and acoustics groups.
 */
namespace ElvoRo.Models.SubModels;

public enum ProductType
{
    // Optik

    Glasses = 0,

    ContactLens = 1,

    // Akustik

    HearingSystem = 2
}
