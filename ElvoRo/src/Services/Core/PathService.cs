/*
 * Works out the base folder for the database files once per process and caches the result in a
 * static field.
 */
using Microsoft.Extensions.Logging;
using ElvoRo.AppVersionManagement;

namespace ElvoRo.Services.Core;

public class PathService
{
    private static readonly string _mauiPath = Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);

    private static string _defaultPath = null;

    /// <summary>
    /// If the parent of the documents folder already contains either database file, that parent is
    /// used; otherwise the documents folder itself. For example, "/x/Documents" becomes "/x" when
    /// "/x/ElvoRoV1.db" exists.
    /// </summary>
    public static string DefaultPath
    {
        get
        {
            if (_defaultPath is null)
            {
                try
                {
                    var hasV2 = File.Exists(Path.Combine(_mauiPath.Replace("/Documents", ""), "ElvoRoV2.db"));
                    var hasV1 = File.Exists(Path.Combine(_mauiPath.Replace("/Documents", ""), "ElvoRoV1.db"));

                    if (hasV2 || hasV1)
                    {
                        _defaultPath = _mauiPath.Replace("/Documents", "");
                    }
                    else
                    {
                        _defaultPath = _mauiPath;
                    }
                }
                catch (Exception ex)
                {
                    var logger = App.GetService<ILogger<PathService>>();
                    logger?.LogError(ex, "DB Path Problem");
                }
            }
            return _defaultPath;
        }
    }
}
