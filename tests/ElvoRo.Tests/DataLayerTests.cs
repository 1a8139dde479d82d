/*
 * These tests use the local SQLite layer directly, without the app process. Each test creates
 * database files in a temporary folder and writes entities through one unit of work. It then reads
 * them back through a second unit of work on a new context, so the values come from the file and
 * not from tracked objects. V2 files are created by migrating a context built from a key and a
 * path. The V1 context takes its key and path from a default that is set beforehand on the
 * connection manager. Other tests cover the database service's PIN check, repository filters,
 * projection, counting and paging, and transaction rollback.
 */
using Common.Interfaces;
using ElvoRo.Database;
using ElvoRo.Database.V1;
using ElvoRo.Database.V2;
using ElvoRo.Database.V2.Entities;
using ElvoRo.Database.V2.Entities.SubEntities;
using ElvoRo.Entities;
using Microsoft.Data.Sqlite;
using Microsoft.EntityFrameworkCore;
using V1 = ElvoRo.Entities.SubEntities;

namespace ElvoRo.Tests;

/// <summary>
/// The local SQLite files: both schemas migrate on a fresh file and their units of work store and
/// read the entities the services use, owned parts included.
/// </summary>
public class DataLayerTests : IDisposable
{
    /// <summary>
    /// Each test instance gets one temporary folder for every file it creates.
    /// </summary>
    private readonly string _folder = Directory.CreateTempSubdirectory("elvoro-db").FullName;

    public void Dispose()
    {
        // Pooled connections are closed first, so the database files are no longer held open when
        // the folder is deleted.
        SqliteConnection.ClearAllPools();
        Directory.Delete(_folder, true);
    }

    private string NewV2File()
    {
        // Every V2 test uses the same file name, each in its own folder.
        var path = Path.Combine(_folder, "ElvoRoV2.db");
        // Migrate creates the file and applies the schema before any unit of work opens it.
        DatabaseContextBase.GetDatabaseContextV2("1234", path).Database.Migrate();
        return path;
    }

    /// <summary>
    /// Each call builds a fresh context, which is how the tests keep writing separate from reading.
    /// </summary>
    private static IUnitOfWork UnitOfWorkV2(string path) => new SqliteUnitOfWorkV2(new DatabaseContextV2("1234", path));

    [Fact]
    public async Task V2_FreshFile_HoldsCustomerMessageAndAudiogramWithTheirOwnedParts()
    {
        var path = NewV2File();
        var customerId = Guid.NewGuid();
        var messageId = Guid.NewGuid();
        var audiogramId = Guid.NewGuid();

        // This unit of work only writes, and it saves once after all three inserts.
        using (var unitOfWork = UnitOfWorkV2(path))
        {
            await unitOfWork.Repository<CustomerEntityV2>().InsertAsync(new CustomerEntityV2
            {
                Id = customerId,
                LastName = "Muster",
                Address = new Address { City = "Köln", Zip = "50667" },
                Communication = new CustomerCommunication { Email = "max@muster.de" },
                Doctors = [new CustomerDoctor { Id = Guid.NewGuid(), DoctorId = Guid.NewGuid(), DoctorType = DoctorType.EarDoctor }],
                UpdatedFromServerAt = new DateTime(2024, 5, 1, 8, 30, 0, DateTimeKind.Local),
            });
            await unitOfWork.Repository<MessageEntityV2>().InsertAsync(new MessageEntityV2
            {
                Id = messageId,
                Subject = "Termin",
                Content = "Ihr Hörgerät ist fertig.",
                Attachments = [new MessageAttachment { Id = Guid.NewGuid(), AttachmentId = Guid.NewGuid(), Name = "Rechnung.pdf" }],
            });
            await unitOfWork.Repository<AudiogramEntityV2>().InsertAsync(new AudiogramEntityV2
            {
                Id = audiogramId,
                Measurements = [new Measurement { Id = Guid.NewGuid(), Side = AudiogrammSide.Right, Hz1000 = new Frequency { dB = 35, PointType = PointType.Answered }, Hz12000 = new Frequency { dB = 80, PointType = PointType.NotAnswered } }],
            });
            await unitOfWork.SaveChangesAsync();
        }

        // A new context reads everything back, so the owned address, communication, doctors,
        // attachments and measurements must come from the file.
        using (var unitOfWork = UnitOfWorkV2(path))
        {
            var customer = await unitOfWork.Repository<CustomerEntityV2>().GetAsync(customerId);
            Assert.Equal("Köln", customer.Address.City);
            Assert.Equal("max@muster.de", customer.Communication.Email);
            Assert.Equal(DoctorType.EarDoctor, Assert.Single(customer.Doctors).DoctorType);
            // The value was stored as local time and comes back marked as UTC.
            Assert.Equal(DateTimeKind.Utc, customer.UpdatedFromServerAt.Kind);
            // DateTime equality ignores the kind, so this checks only that the clock value of
            // 08:30 is unchanged.
            Assert.Equal(new DateTime(2024, 5, 1, 8, 30, 0), customer.UpdatedFromServerAt);

            var message = await unitOfWork.Repository<MessageEntityV2>().GetAsync(messageId);
            Assert.Equal("Rechnung.pdf", Assert.Single(message.Attachments).Name);

            // Each measurement holds one Frequency per band; both the 1000 Hz value and the 12000
            // Hz point type must survive the round trip.
            var measurement = Assert.Single((await unitOfWork.Repository<AudiogramEntityV2>().GetAsync(audiogramId)).Measurements);
            Assert.Equal(AudiogrammSide.Right, measurement.Side);
            Assert.Equal(35, measurement.Hz1000.dB);
            Assert.Equal(PointType.NotAnswered, measurement.Hz12000.PointType);
        }
    }

    [Fact]
    public async Task V1_FreshFile_HoldsCustomerAndMessageListAndAudiogram()
    {
        var path = Path.Combine(_folder, "ElvoRoV1.db");
        // The units of work below build their V1 contexts without arguments and depend on this
        // default key and path.
        SqlLiteConnectionManager.SetDefault("1234", path);
        DatabaseContextBase.GetDatabaseContextV1("1234", path).Database.Migrate();
        var customerId = Guid.NewGuid();

        // The V1 schema keeps the message list and the audiogram as their own entities that point
        // to the customer by id.
        using (var unitOfWork = new SqliteUnitOfWorkV1(new DatabaseContextV1()))
        {
            await unitOfWork.Repository<CustomerEntity>().InsertAsync(new CustomerEntity
            {
                Id = customerId,
                LastName = "Muster",
                Address = new V1.Address { City = "Bonn" },
                Communication = new V1.CustomerCommunication { TelephoneMobile = "0170 1234567" },
                Doctors = [new V1.CustomerDoctor { Id = Guid.NewGuid(), DoctorId = Guid.NewGuid(), DoctorType = V1.DoctorType.EyeDoctor }],
            });
            await unitOfWork.Repository<CustomerMessageListEntity>().InsertAsync(new CustomerMessageListEntity
            {
                Id = Guid.NewGuid(),
                CustomerId = customerId,
                EntityList = [new MessageEntity { Id = Guid.NewGuid(), CustomerId = customerId, Subject = "Frage", Content = "Wann ist meine Brille fertig?" }],
            });
            await unitOfWork.Repository<AudiogramEntity>().InsertAsync(new AudiogramEntity
            {
                Id = Guid.NewGuid(),
                CustomerId = customerId,
                Measurements = [new V1.Measurement { Id = Guid.NewGuid(), Hz500 = new V1.Frequency { dB = 20 } }],
            });
            await unitOfWork.SaveChangesAsync();
        }

        using (var unitOfWork = new SqliteUnitOfWorkV1(new DatabaseContextV1()))
        {
            var customer = await unitOfWork.Repository<CustomerEntity>().GetAsync(customerId);
            Assert.Equal("Bonn", customer.Address.City);
            Assert.Equal("0170 1234567", customer.Communication.TelephoneMobile);
            Assert.Equal(V1.DoctorType.EyeDoctor, Assert.Single(customer.Doctors).DoctorType);

            // The message list loads its messages without an explicit include.
            var messages = await unitOfWork.Repository<CustomerMessageListEntity>().GetSingleOrDefaultAsync(x => x.CustomerId == customerId);
            Assert.Equal("Frage", Assert.Single(messages.EntityList).Subject);

            // The audiogram is found by customer id, and its single measurement keeps the 500 Hz
            // value.
            var audiogram = await unitOfWork.Repository<AudiogramEntity>().GetFirstOrDefaultAsync(x => x.CustomerId == customerId);
            Assert.Equal(20, Assert.Single(audiogram.Measurements).Hz500.dB);
        }
    }

    [Fact]
    public async Task DatabaseService_CreatesTheFile_StoresTheFirstPin_AndChecksLaterOnes()
    {
        // The path is inside a subfolder that does not exist yet, so the service must create the
        // file there.
        var path = Path.Combine(_folder, "pin", "ElvoRoV2.db");
        // The service gets a factory rather than a unit of work, so it opens a new one whenever it
        // needs one.
        var service = new ElvoRo.Services.DatabaseServiceV2(() => new SqliteUnitOfWorkV2(new DatabaseContextV2()));

        // The first call creates the file and stores the PIN.
        Assert.True(await service.InitializeDatabaseAsync("1234", path));
        Assert.True(File.Exists(path));
        // A second call with the same PIN succeeds, and a call with a different PIN returns false.
        Assert.True(await service.InitializeDatabaseAsync("1234", path));
        Assert.False(await service.InitializeDatabaseAsync("9999", path));
    }

    [Fact]
    public async Task Repository_FiltersSelectsCountsAndPages()
    {
        var path = NewV2File();
        using (var unitOfWork = UnitOfWorkV2(path))
        {
            // This creates five messages on days 1 to 5: the even ones (2 and 4) go to the branch
            // and the odd ones (1, 3, 5) to the customer.
            for (var i = 1; i <= 5; i++)
            {
                await unitOfWork.Repository<MessageEntityV2>().InsertAsync(new MessageEntityV2
                {
                    Id = Guid.NewGuid(),
                    Subject = $"Nachricht {i}",
                    Content = "Text",
                    CreatedAt = new DateTime(2024, 1, i, 0, 0, 0, DateTimeKind.Utc),
                    RecipientType = i % 2 == 0 ? RecipientType.Branch : RecipientType.Customer,
                });
            }
            await unitOfWork.SaveChangesAsync();
        }

        using var reader = UnitOfWorkV2(path);
        var repository = reader.Repository<MessageEntityV2>();

        // Only days 2 and 4 match the branch filter, which gives a count of 2.
        Assert.Equal(2, await repository.GetCountAsync(x => x.RecipientType == RecipientType.Branch));
        Assert.Equal(["Nachricht 1", "Nachricht 3", "Nachricht 5"],
            (await repository.SelectAsync(x => x.Subject, x => x.RecipientType == RecipientType.Customer)).Order());

        // Range is (skip, take) over the ordered rows.
        var page = await repository.GetAllAsync(orderBy: q => q.OrderByDescending(x => x.CreatedAt), range: Tuple.Create(1, 2));
        // Newest first, the subjects run 5, 4, 3, 2, 1; skipping 1 and taking 2 leaves 4 then 3.
        Assert.Equal(["Nachricht 4", "Nachricht 3"], page.Select(x => x.Subject));

        // Every filter of the list must hold.
        var both = await repository.GetAllWithFilterListAsync(filterList: [x => x.RecipientType == RecipientType.Customer, x => x.CreatedAt > new DateTime(2024, 1, 2, 0, 0, 0, DateTimeKind.Utc)]);
        // The customer filter gives 1, 3 and 5, and the date filter gives 3, 4 and 5; only 3 and 5
        // pass both.
        Assert.Equal(["Nachricht 3", "Nachricht 5"], both.Select(x => x.Subject).Order());

        // DeleteRange only marks the rows; the save removes them, which leaves 3 of the 5.
        repository.DeleteRange(both);
        await reader.SaveChangesAsync();
        Assert.Equal(3, await repository.GetCountAsync());
    }

    [Fact]
    public async Task RolledBackTransaction_LeavesNoRows()
    {
        var path = NewV2File();
        using (var unitOfWork = UnitOfWorkV2(path))
        {
            // The save inside the open transaction writes the row, but the rollback undoes it.
            await unitOfWork.BeginTransactionAsync();
            await unitOfWork.Repository<LoginEntityV2>().InsertAsync(new LoginEntityV2 { Id = Guid.NewGuid(), Pin = "1234" });
            await unitOfWork.SaveChangesAsync();
            await unitOfWork.RollbackTransactionAsync();
        }

        using var reader = UnitOfWorkV2(path);
        // Without a filter, GetSingleOrDefaultAsync returns null on the now empty table.
        Assert.Null(await reader.Repository<LoginEntityV2>().GetSingleOrDefaultAsync());
    }
}
