/*
 * Recipient kinds: customer zero, branch one, each with a German Description label.
 */
using System.ComponentModel;

namespace ElvoRo.Models.SubModels;

public enum RecipientType
{
    [Description("Kunde")]
    Customer = 0,

    [Description("Filiale")]
    Branch = 1
}
