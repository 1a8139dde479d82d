namespace ElvoRo.Database.V2.Entities.SubEntities;

using System;

/// <summary>
/// Datenmodell, dass erfolgt ob ein Arzt ein Behandelnder oder überweisender Arzt ist und in welche Beziehung der Kunde zu dem Arzt steht.
/// </summary>
public class CustomerDoctor
{
    /// <summary>
    /// Id von CustomerDoctor
    /// </summary> 
    public Guid Id { get; set; }

    /// <summary>
    /// Legt fest welchen Typ von Arzt es hier sich handelt
    /// </summary>
    public DoctorType DoctorType { get; set; }

    /// <summary>
    /// Die GUID des Arztes
    /// </summary>
    public Guid DoctorId { get; set; }
}
