/*
 * Doctor kinds with German labels; values are implicit (EarDoctor 0, EyeDoctor 1), so reordering
 * changes them.
 */
using System.ComponentModel;

namespace ElvoRo.Database.V2.Entities.SubEntities;

public enum DoctorType
{
    [Description(@"HNO Arzt")]
    EarDoctor,
    [Description(@"Augenarzt")]
    EyeDoctor
}
