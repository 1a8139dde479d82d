/*
 * Whether a device is physical or virtual; zero means unknown.
 */
namespace ElvoRo.Models.SubModels;

public enum DeviceType
{
    Unknown = 0,
    Physical = 1,
    Virtual = 2
}
