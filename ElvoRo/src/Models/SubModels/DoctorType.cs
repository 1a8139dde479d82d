/*
 * Doctor kinds with German Description labels; ear doctor is zero and the default.
 */
using System.ComponentModel;

namespace ElvoRo.Models.SubModels;

public enum DoctorType
{
    [Description("HNO Arzt")]
    EarDoctor = 0,

    [Description("Augenarzt")]
    EyeDoctor = 1,
}
