/*
 * Device form factor: unknown, phone or tablet, with unknown as zero.
 */
namespace ElvoRo.Models.SubModels;

public enum DeviceIdiom
{
    Unknown = 0,
    Phone = 1,
    Tablet = 2,
}
