namespace ElvoRo.Database.V2.Entities;

using ElvoRo.Database.V2.Entities.SubEntities;

/// <summary>
/// Platform, Idiom and Type are enums, so an unset value takes the enum's default member rather
/// than null.
/// </summary>
public class DeviceEntityV2 : EntityBaseV2
{
    public string Name { get; set; }

    public string Manufacturer { get; set; }

    public string Model { get; set; }

    public string OSVersion { get; set; }

    public DevicePlateform Platform { get; set; }

    /// <summary>
    /// Unterangabe für die Identify if it is a phone or tablet
    /// </summary>
    public DeviceIdiom Idiom { get; set; }

    /// <summary>
    /// Type is here to defined if the device is Emulator, Device or etc
    /// </summary>
    public DeviceType Type { get; set; }

    /// <summary>
    /// Device token für Push notification
    /// </summary>
    public string NotificationToken { get; set; }
}
