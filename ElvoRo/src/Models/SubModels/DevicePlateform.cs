/*
 * Mobile platform, with Unknown as zero, then Android and iOS.
 */
namespace ElvoRo.Models.SubModels;

public enum DevicePlateform
{
    Unknown = 0,
    Android = 1,
    iOS = 2
}
