/*
 * Values run from 0 to 22 without gaps, so the first member, MeinHören at zero, is also the
 * default value of any unset AppKind field or variable.
 */
namespace ElvoRo.Models;

/// <summary>
/// List of instances managed in this mobile application.
/// </summary>
public enum AppKind
{
    MeinHören = 0,
    MeinSehen = 1,
    Sydevel = 2,
    Cyveria = 3,
    Melvinor = 4,
    Torvorio = 5,
    Cydebex = 6,
    Evnotix = 7,
    Valdator = 8,
    EvreTro = 9,
    Talleto = 10,
    Menge = 11,
    Lanmerel = 12,
    Belnetor = 13,
    Dalvemex = 14,
    Lanmeno = 15,
    Privenex = 16,
    Zenlalio = 17,
    Langer = 18,
    MeinHörenUndSehen = 19,
    SYVENEX = 20,
    MyJalbeza = 21,
    Brameza = 22,
}
