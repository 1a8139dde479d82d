/*
 * Recipient kinds with German Description labels; Customer = 0 is the default.
 */
using System.ComponentModel;

namespace ElvoRo.Entities.SubEntities
{
    public enum RecipientType
    {
        [Description("Kunde")]
        Customer = 0,
        [Description("Filiale")]
        Branch = 1
    }
}
