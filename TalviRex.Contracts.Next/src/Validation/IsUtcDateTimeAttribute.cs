/*
 * Validates that a DateTime value is UTC: values that are not a DateTime, including null, pass, as
 * does any value in year 1 such as default(DateTime); any other DateTime whose Kind is not Utc
 * fails with a German message.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace TalviRex.Contracts.Next.Validation;

public class IsUtcDateTimeAttribute : ValidationAttribute
{
    protected override ValidationResult IsValid(object? value, ValidationContext validationContext)
    {
        if (value is not DateTime dateTime)
        {
            return ValidationResult.Success;
        }
        
        if (dateTime.Year == 1)
        {
            return ValidationResult.Success;
        }
        
        if (dateTime.Kind != DateTimeKind.Utc)
        {
            return new ValidationResult("DateTime ist nicht in UTC-Format");
        }
        
        return ValidationResult.Success;
    }
}
