/*
 * Loads licenses.json from the app package and deserializes it with Newtonsoft.Json into a list of
 * ThirdPartyLicense. The result is null when the file holds the JSON literal null, and I/O or
 * parse errors reach the caller.
 */
using ElvoRo.Models;
using Microsoft.Maui.Storage;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace ElvoRo.Utils;

public static class ThirdPartyLicenseHelper
{
    public static async Task<List<ThirdPartyLicense>?> GetThirdPartyLicensesAsync()
    {
        using Stream fileStream = await FileSystem.OpenAppPackageFileAsync("licenses.json");
        using StreamReader reader = new StreamReader(fileStream);
        string text = reader.ReadToEnd();

        return JsonConvert.DeserializeObject<List<ThirdPartyLicense>>(text);
    }
}
