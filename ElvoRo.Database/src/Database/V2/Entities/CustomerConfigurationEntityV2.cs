using ElvoRo.Lib.Common;

namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Represents a local customer configuration entity in the database.
/// </summary>
public class CustomerConfigurationEntityV2
{
    /// <summary>
    /// Gets or sets the unique identifier of the customer configuration.
    /// </summary>
    public Guid Id { get; set; }

    /// <summary>
    /// Gets or sets the unique identifier of the customer associated with this configuration.
    /// </summary>
    public Guid CustomerId { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the entity is marked for deletion.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the customer has agreed to the privacy policy.
    /// </summary>
    public bool IsPrivacyPolicyAgreed { get; set; }

    /// <summary>
    /// Gets or sets the PIN for the customer configuration.
    /// </summary>
    public string? Pin { get; set; }

    /// <summary>
    /// Gets or sets the registration token for the customer configuration.
    /// </summary>
    public string? RegistrationToken { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether the entity should be synced to the server.
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// Gets or sets the date and time when the entity was last updated from the server.
    /// </summary>
    public DateTime UpdatedFromServerAt { get; set; } = DbHelpers.AccountLocked;
}
