/*
 * Keeps attachment files on the device in one folder per id under the app data directory. It
 * downloads newsletter or document attachments through the customer REST client into such paths,
 * opens them with the system launcher, and removes a folder again. Callers get a path from
 * GetFilePath, which creates the folder, before downloading into it.
 */
using ElvoRo.Services;
using TalviRex.Contracts.Next.Interfaces;
using Microsoft.Maui.ApplicationModel;
using Microsoft.Maui.Storage;

namespace ElvoRo.Utils;

public static class AttachmentHelper
{
    public static string GetFilePath(Guid id, string name)
    {
        var folderPath = Path.Combine(FileSystem.AppDataDirectory, id.ToString("D"));
        if (!Directory.Exists(folderPath)) Directory.CreateDirectory(folderPath);
        return Path.Combine(folderPath, name);
    }

    public static async Task DownloadAndSaveNewsletterAttachmentAsync(Guid newsletterId, Guid blobId, string filePath)
    {
        using var stream = await App.GetService<ICustomerRestClientV2>().GetNewsletterAttachmentFileAsync(newsletterId, blobId);
        await WriteStreamToFileAsync(stream, filePath);
    }

    public static async Task DownloadAndSaveDocumentAttachmentAsync(Guid blobId, string filePath)
    {
        using var stream = await App.GetService<ICustomerRestClientV2>().DownloadFileAsync(blobId);
        await WriteStreamToFileAsync(stream, filePath);
    }

    public static void DisplayPdf(string filePath)
    {
        // The launch task is not awaited, so this method returns before the file viewer opens.
        Launcher.OpenAsync(new OpenFileRequest
        {
            File = new ReadOnlyFile(filePath)
        });
    }

    public static void DeleteFileDirectory(Guid id)
    {
        try
        {
            var folderName = id.ToString("D");
            var folderPath = Path.Combine(FileSystem.AppDataDirectory, folderName);
            // The recursive delete removes every file stored for the id; any exception is
            // swallowed, so callers never see a failure.
            if (Directory.Exists(folderPath)) Directory.Delete(folderPath, true);
        }
        catch
        {
        }
    }

#pragma warning disable CA1416 // Plattformkompatibilität überprüfen
    private static async Task WriteStreamToFileAsync(Stream inputStream, string filePath, int bufferSize = 8192)
    {
        using var fileStream = new FileStream(
            filePath,
            FileMode.Create,
            FileAccess.Write,
            FileShare.None,
            bufferSize,
            FileOptions.Asynchronous);

        // Rewinding requires a seekable input stream; FileMode.Create above overwrites any
        // existing file at the path.
        inputStream.Seek(0, SeekOrigin.Begin);
        await inputStream.CopyToAsync(fileStream, bufferSize);
    }
#pragma warning restore CA1416 // Plattformkompatibilität überprüfen
}
