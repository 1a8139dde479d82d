/*
 * Doctor kinds with German Description labels; EarDoctor, implicitly 0, is the default.
 */
using System.ComponentModel;

namespace ElvoRo.Entities.SubEntities
{
    public enum DoctorType
    {
        [Description("HNO Arzt")]
        EarDoctor,
        [Description("Augenarzt")]
        EyeDoctor
    }
}
