/*
 * Checks the contract DTOs directly, without the app: the German date text of an audiogram, and
 * DataAnnotations validation of V2 appointment dates.
 */
using System.ComponentModel.DataAnnotations;
using TalviRex.Contracts.Next.Dtos;

namespace ElvoRo.Tests;

/// <summary>
/// The 004 DTO rules: German long dates on audiograms and UTC-only dates on V2 appointments.
/// </summary>
public class ContractsTests
{
    [Fact]
    public void AudiogramDate_IsFormattedInGerman()
    {
        var audiogram = new AudiogramV1ApiDTO { MeasuredOn = new DateTime(2024, 3, 5) };

        // The day keeps two digits and the month is written out in German.
        Assert.Equal("05. März 2024", audiogram.MeasuredOnFormated);
    }

    [Fact]
    public void V2Appointment_AcceptsUtcAndUnsetDates_AndRejectsLocalOnes()
    {
        var utc = new DateTime(2024, 3, 5, 9, 0, 0, DateTimeKind.Utc);

        Assert.Empty(Validate(new AppointmentCreateV2ApiDTO { Start = utc, End = utc.AddHours(1) }));
        // An unset End passes, so only dates that are set must be UTC.
        Assert.Empty(Validate(new AppointmentCreateV2ApiDTO { Start = utc }));

        // A Local End next to a UTC Start gives exactly one error.
        var error = Assert.Single(Validate(new AppointmentCreateV2ApiDTO { Start = utc, End = new DateTime(2024, 3, 5, 10, 0, 0, DateTimeKind.Local) }));
        Assert.Equal("DateTime ist nicht in UTC-Format", error.ErrorMessage);
    }

    private static List<ValidationResult> Validate(object dto)
    {
        var results = new List<ValidationResult>();
        // validateAllProperties makes the validator check every property attribute, not only
        // Required ones.
        Validator.TryValidateObject(dto, new ValidationContext(dto), results, validateAllProperties: true);
        return results;
    }
}
