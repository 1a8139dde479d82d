/*
 * Holds an enterprise's branding and feature settings: an optional image with its ImageType, two
 * color codes with defaults and a list of AvailableFeature values.
 */
namespace ElvoRo.Database.V2.Entities;

using ElvoRo.Database.V2.Entities.SubEntities;
using System.Collections.Generic;

public class EnterpriseEntityV2 : EntityBaseV2
{
    public byte[] Image { get; set; }

    public ImageType? ImageType { get; set; }

    /// <summary>
    /// The default applies only when nothing is assigned; an object initializer or deserializer
    /// that sets the property replaces it.
    /// </summary>
    private const string _defaultButtonAndIconColorCode = "#007FC5";

    public string ButtonAndIconColorCode { get; set; } = _defaultButtonAndIconColorCode;

    private const string _defaultHeaderTitleBackgroundColorCode = "#007FC5A6";

    public string HeaderTitleBackgroundColorCode { get; set; } = _defaultHeaderTitleBackgroundColorCode;

    /// <summary>
    /// Starts as an empty list, so it is not null after construction unless set to null.
    /// </summary>
    public List<AvailableFeature> AvailableFeatures { get; set; } = new List<AvailableFeature>();
}
