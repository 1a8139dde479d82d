using Microsoft.Data.Sqlite;

namespace ElvoRo.Database;

/// <summary>
/// Provides static members related to our SQLite database.
/// Purpose for this class is to centralize database connection logic to allow easy switching of SQLite password
/// </summary>
public class SqlLiteConnectionManager
{
    /// <summary>
    /// Applies to every manager created afterwards without an explicit password; instances already
    /// built keep the value they captured.
    /// </summary>
    private static string _defaultPassword;
    private readonly string _password;
    public static string DefaultPath { get; private set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "AppDb.db");
    public string DatabasePath { get; private set; }

    public SqlLiteConnectionManager(string password = null, string path = null)
    {
        _password = password ?? _defaultPassword;
        // A null path falls back to DefaultPath as it is at construction time, so a later
        // SetDefault call does not move existing managers.
        DatabasePath = path ?? DefaultPath;
    }


    public static void SetDefault(string password, string path)
    {
        _defaultPassword = password;
        DefaultPath = path;
    }

    /// <summary>
    /// Changes only the default password (null on logout); the default path stays.
    /// </summary>
    public static void SetDefault(string password)
    {
        _defaultPassword = password;
    }

    public static void TryCreateDatabaseDirectory(string databasePath)
    {
        var folder = Path.GetDirectoryName(databasePath);
        // Directory.Exists returns false for a null folder, which Path.GetDirectoryName yields for
        // a root path; CreateDirectory would then throw.
        if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
    }


    public SqliteConnection GetConnection()
    {
        var connection = new SqliteConnection(GetSqlLiteConnectionString());
        // The caller owns the opened connection and must dispose it.
        connection.Open();
        return connection;
    }


    /// <summary>
    /// Gets the connection string for the SQLite database
    /// </summary>
    /// <returns></returns>
    private string GetSqlLiteConnectionString()
    {
       SqliteConnectionStringBuilder connectionStringBuilder = new SqliteConnectionStringBuilder
        {
            Mode = SqliteOpenMode.ReadWriteCreate,
            DataSource = DatabasePath
        };

       return connectionStringBuilder.ToString();
    }


}
