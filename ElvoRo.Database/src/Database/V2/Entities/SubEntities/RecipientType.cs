/*
 * Recipient kinds with German labels; Customer is zero and so the default.
 */
using System.ComponentModel;

namespace ElvoRo.Database.V2.Entities.SubEntities;

public enum RecipientType
{
    [Description("Kunde")]
    Customer = 0,
    [Description("Filiale")]
    Branch = 1
}
