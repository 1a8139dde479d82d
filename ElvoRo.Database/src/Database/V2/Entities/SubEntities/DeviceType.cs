/*
 * Platform, idiom and device kind enums, each with Unknown as zero, so an unset value reads as
 * unknown.
 */
namespace ElvoRo.Database.V2.Entities.SubEntities;

public enum DevicePlateform
{
    Unknown = 0,
    Android = 1,
    iOS = 2
}

public enum DeviceIdiom
{
    Unknown = 0,
    Phone = 1,
    Tablet = 2
}

public enum DeviceType
{
    Unknown = 0,
    Physical = 1,
    Virtual = 2
}
