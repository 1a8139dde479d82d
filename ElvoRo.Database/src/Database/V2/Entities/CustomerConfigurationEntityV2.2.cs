namespace ElvoRo.Database.V2.Entities;

using System;

/// <summary>
/// Dieses Subentity speichert spezifische Informationen, die ein Kunde für sein Benutzerkonto braucht.
/// </summary>
public class CustomerConfigurationEntityV2 : EntityBaseV2
{
    /// <summary>
    /// ID des zugehörigen Kunden dieser Konfiguration.
    /// </summary>
    public Guid CustomerId { get; set; }

    /// <summary>
    /// Die PIN eines Kunden.
    /// Wird für die Registrierung und den Login in der FE-App benötigt.
    /// </summary>
    public string Pin { get; set; }

    /// <summary>
    /// Statusinformation, ob der Kunde die Datenschutzerklärung bestätigt hat. Wird beim ersten Login der PatientenApp verwendet.
    /// </summary>
    public bool IsPrivacyPolicyAgreed { get; set; }

    /// <summary>
    /// RegistrationToken is stored alongside the PIN in the same configuration record of the
    /// customer.
    /// </summary>
    public string RegistrationToken { get; set; }
}
