using Common.Interfaces;
using ElvoRo.Database;
using ElvoRo.Database.V1;
using ElvoRo.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Services.Core;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using static SQLitePCL.Batteries_V2;

namespace ElvoRo.Services
{
   public class DatabaseServiceV1 : IDatabaseService
   {
      public static readonly string DefaultDbPath = Path.Combine(PathService.DefaultPath, "ElvoRoV1.db");
      private readonly Func<IUnitOfWork> _unitOfWorkFactory;

      public DatabaseServiceV1(Func<IUnitOfWork> unitOfWorkFactory)
      {
         _unitOfWorkFactory = unitOfWorkFactory;
      }

      public async Task<bool> InitializeDatabaseAsync(string pin, string? dbPath = null)
      {
         var path = dbPath ?? DefaultDbPath;
         SqlLiteConnectionManager.TryCreateDatabaseDirectory(path);

         SqlLiteConnectionManager.SetDefault(pin, path);

         var dbContext = DatabaseContextBase.GetDatabaseContextV1(pin, path);

         // Initialises the SQLitePCL provider before Migrate first uses the context.
         Init();
         dbContext.Database.Migrate();

         await ImproveDbPerformanceAsync(dbContext); // see PERFORMANCE: https://blog.devart.com/increasing-sqlite-performance.html

         // The result of the PIN check is what InitializeDatabaseAsync returns, so an opened and
         // migrated database can still yield false.
         return await TryLoginUser(pin);
      }

      public async Task<bool> ChangeDatabasePasswordAsync(string oldPassword, string newPassword, string? dbPath = null)
      {
         if (dbPath == null) dbPath = DefaultDbPath;

         try
         {
            // The login row holds the PIN the app checks: a wrong old PIN changes nothing.
            using (var check = _unitOfWorkFactory())
            {
               if ((await check.Repository<LoginEntity>().GetSingleOrDefaultAsync())?.Pin != oldPassword) return false;
            }

            var dbContext = DatabaseContextBase.GetDatabaseContextV1(oldPassword, dbPath);
            using (var connection = (SqliteConnection)dbContext.Database.GetDbConnection())
            {
               await connection.OpenAsync();
               using var cmd = connection.CreateCommand();
               cmd.CommandText = "SELECT quote($newPassword);";
               cmd.Parameters.AddWithValue("$newPassword", newPassword);
               var quotedNewPassword = (string?)cmd.ExecuteScalar();
               cmd.Parameters.Clear();
               cmd.CommandText = "PRAGMA rekey = " + quotedNewPassword;
               cmd.ExecuteNonQuery();
               SqlLiteConnectionManager.SetDefault(newPassword, dbPath); // reopen db with new pin
               DatabaseContextBase.ReleaseDatabaseContext(dbPath); // force release of dbContext to unliock database
            }

            // A fresh context is built with the new PIN, so the unit of work below reads the
            // rekeyed file.
            DatabaseContextBase.GetDatabaseContextV1(newPassword, dbPath);

            using var unitOfWork = _unitOfWorkFactory();
            var login = await unitOfWork.Repository<LoginEntity>().GetSingleOrDefaultAsync();
            login!.Pin = newPassword;
            await unitOfWork.SaveChangesAsync();
            return true;
         }
         catch
         {
            // Any exception ends in false; the caller never sees it.
            return false;
         }
      }

      private static async Task ImproveDbPerformanceAsync(DatabaseContextV1 dbContext)
      {
         await dbContext.Database.ExecuteSqlRawAsync("PRAGMA temp_store = memory");
         await dbContext.Database.ExecuteSqlRawAsync("PRAGMA journal_mode = wal"); // https://sqlite.org/wal.html
         await dbContext.Database.ExecuteSqlRawAsync("PRAGMA synchronous = normal");
      }

      public async Task DeleteDatabaseAsync()
      {
         // Works on DefaultDbPath only; the dbPath that the other methods accept plays no part
         // here.
         if (File.Exists(DefaultDbPath)) // Db exists
         {
            DatabaseContextBase.ReleaseDatabaseContext(DefaultDbPath); // force release of dbContext to enable deletion of database
            File.Delete(DefaultDbPath);

            ForceGarbargeCollect();
         }

         while (File.Exists(DefaultDbPath)) // wait for db deletion
         {
            // this is critical, otherwise new db gets not properly created
            await Task.Delay(20);
         }
      }

      private async Task<bool> TryLoginUser(string pin)
      {
         try
         {
            using var unitOfWork = _unitOfWorkFactory();
            var repository = unitOfWork.Repository<LoginEntity>();
            var user = await repository.GetSingleOrDefaultAsync();
            // With no login row, whatever PIN is given first is stored and accepted; later calls
            // must present the same PIN.
            if (user is null) // No user loged in
            {
               await repository.InsertAsync(new LoginEntity() { Id = Guid.NewGuid(), Pin = pin });
               await unitOfWork.SaveChangesAsync();
               return true;
            }
            else if (user.Pin == pin)
            {
               await SavePinInConfig(unitOfWork, pin); // i.e. update due to conversion
               return true;
            }

            return false;
         }
         catch (Exception ex)
         {
            // The error is logged when a logger can be resolved and is reported to the caller only
            // as false.
            var logger = App.GetService<Microsoft.Extensions.Logging.ILogger<App>>();
            logger?.LogError(ex, "Error in 'TryLoginUser V1'");

            return false;
         }
      }

      /// <summary>
      /// Copies the accepted PIN into the customer configuration row when it differs. If there is
      /// no such row nothing happens, and errors are swallowed so that a failed copy does not fail
      /// the login.
      /// </summary>
      private static async Task SavePinInConfig(IUnitOfWork unitOfWork, string pin)
      {
         try
         {
            var customerConfig = await unitOfWork.Repository<CustomerConfigurationEntity>().GetFirstOrDefaultAsync();
            if (customerConfig is null) return;

            if (customerConfig.Pin != pin)
            {
               customerConfig.Pin = pin;
               await unitOfWork.SaveChangesAsync();
            }
         }
         catch
         {
            // ignore
         }
      }

      private static void ForceGarbargeCollect()
      {
         // A forced full collection followed by waiting for finalizers lets objects that release
         // their handles only on finalization let go of the database file.
         GC.Collect(GC.MaxGeneration, GCCollectionMode.Forced);
         GC.WaitForPendingFinalizers();
      }
   }
}
