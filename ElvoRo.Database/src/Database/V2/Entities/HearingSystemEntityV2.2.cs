/*
 * Holds one hearing-system record with product number, name, serial number, battery type, a
 * ProductSide value, and purchase and guarantee dates.
 */
namespace ElvoRo.Database.V2.Entities;

using ElvoRo.Database.V2.Entities.SubEntities;
using System;

public class HearingSystemEntityV2 : EntityBaseV2
{
    public string ProductNumber { get; set; }

    public string Name { get; set; }

    public string SerialNumber { get; set; }

    private DateTime _boughtAt;
    public DateTime BoughtAt
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_boughtAt);
        set => _boughtAt = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }

    /// <summary>
    /// GuaranteeUntil is nullable, unlike BoughtAt; both go through
    /// FixDateTimeKindService.TrySpecifyUtcKind in getter and setter.
    /// </summary>
    private DateTime? _guaranteeUntil;
    public DateTime? GuaranteeUntil
    {
        get => FixDateTimeKindService.TrySpecifyUtcKind(_guaranteeUntil);
        set => _guaranteeUntil = FixDateTimeKindService.TrySpecifyUtcKind(value);
    }

    public string BatteryType { get; set; }

    public ProductSide Side { get; set; }
}
