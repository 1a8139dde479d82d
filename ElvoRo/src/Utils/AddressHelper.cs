/*
 * Turns an optional address into display text, with the street line above a zip-and-city line; a
 * null address yields an empty string.
 */
using ElvoRo.Models.SubModels;

namespace ElvoRo.Utils;

public static class AddressHelper
{
    public static string GetAddress(Address? address)
    {
        if (address == null) return string.Empty;

        var strasseWithNr = address.StreetAndNo;
        var plz = address.Zip;
        var ort = address.City;

        // The line break appears only when both the street and the combined zip and city are
        // non-blank, and the space only when both zip and city are present.
        var strassewithNrSeparator = string.IsNullOrWhiteSpace(strasseWithNr) || string.IsNullOrWhiteSpace(plz + ort) ? string.Empty : Environment.NewLine;
        var plzSeparator = string.IsNullOrWhiteSpace(plz) || string.IsNullOrWhiteSpace(ort) ? string.Empty : " ";

        return $"{strasseWithNr}{strassewithNrSeparator}{plz}{plzSeparator}{ort}";
    }
}
