/*
 * Defines the Entity Framework Core model for a local database. It exposes one DbSet per stored
 * entity and, in OnModelCreating, sets up keys, owned value types and parent-child links. Most
 * data comes in pairs of a list entity and its item entity. Each list reaches its items through
 * EntityList, with cascade delete and automatic loading, while the item types keep Ids supplied by
 * the caller. Password and path are passed on to the base context, which also supplies the
 * database path.
 */
using Common.Interfaces;

using ElvoRo.Entities;
using ElvoRo.Entities.EO;
using ElvoRo.Entities.Entities;

using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using SyncServer.Contracts.Entities;

namespace ElvoRo.Database.V1;

public sealed class DatabaseContextV1 : DatabaseContextBase
{
    #region Public Properties
    /// <summary>
    /// Delegates to the connection manager inherited from the base class; this type stores no path
    /// of its own.
    /// </summary>
    public override string DbPath => _connectionManager.DatabasePath;
    #endregion

    #region Public Constructors
    /// <summary>
    /// Parameterless entry point that passes null for both password and path, leaving their
    /// handling to the base constructor.
    /// </summary>
    public DatabaseContextV1() : this(null, null)
    {
    }
    /// <summary>
    /// Internal, so only this assembly can choose a password and path; both are forwarded unchanged
    /// to the base.
    /// </summary>
    internal DatabaseContextV1(
        string password = null,
        string path = null)
        : base(
              password,
              path){}
    #endregion
    #region DbSets
    /// <summary>
    /// Each DbSet lets EF Core discover the entity type and gives queries a root; list items can
    /// also be reached through their owner's EntityList.
    /// </summary>
    public DbSet<LoginEntity> Logins { get; set; } = null!;
    public DbSet<CustomerConfigurationEntity> CustomerConfigurations { get; set; }
    public DbSet<DeviceEntity> Devices { get; set; }
    public DbSet<AppointmentEntity> Appointments { get; set; }
    public DbSet<AppointmentListEntity> AppointmentList { get; set; }
    public DbSet<AudiogramEntity> Audiograms { get; set; }
    public DbSet<AudiogramListEntity> AudiogramList { get; set; }
    public DbSet<BranchEntity> Branches { get; set; }
    public DbSet<CustomerEntity> Customers { get; set; }
    public DbSet<MessageEntity> Messages { get; set; }
    public DbSet<CustomerMessageListEntity> CustomerMessages { get; set; }
    public DbSet<BranchMessageListEntity> BranchMessages { get; set; }
    public DbSet<DoctorEntity> Doctors { get; set; }
    public DbSet<HearingSystemEntity> HearingSystems { get; set; }
    public DbSet<HearingSystemListEntity> HearingSystemList { get; set; }
    public DbSet<SyncCredentialsEntity> SyncCredentials { get; set; }
    public DbSet<CustomerCredentialsEntity> CustomerCredentials { get; set; }
    public DbSet<GlassesEntity> Glasses { get; set; }
    public DbSet<GlassesListEntity> GlassesList { get; set; }
    public DbSet<ContactLensEntity> ContactLens { get; set; }
    public DbSet<ContactLensListEntity> ContactLensList { get; set; }
    public DbSet<OrderEntity> Orders { get; set; }
    public DbSet<OrderListEntity> OrderList { get; set; }
    public DbSet<EnterpriseEntity> Enterprises { get; set; }
    #endregion

    protected override void OnModelCreating(
        ModelBuilder modelBuilder)
    {
        // Runs the base configuration first, so the entity rules below are layered on top of it
        // and win where both configure the same entity.
        base.OnModelCreating(modelBuilder);
        modelBuilder.Entity<CustomerMessageListEntity>(
           x =>
           {
               // WithOne() without an argument gives the items no back-reference to their list, so
               // EF Core keeps the link in a shadow foreign key; deleting the list deletes its
               // items.
               x.HasMany(e => e.EntityList)
                   .WithOne()
                   .OnDelete(DeleteBehavior.Cascade);
               // AutoInclude loads EntityList on every query for the list unless the query calls
               // IgnoreAutoIncludes, so callers normally get the item collection already filled.
               x.Navigation(e => e.EntityList).AutoInclude();
               // MessagesInfos is owned, so its rows live in their own table keyed by the customer
               // list and exist only through it; the branch list below has no such collection.
               x.OwnsMany(e => e.MessagesInfos);
           });
        modelBuilder.Entity<BranchMessageListEntity>(
           x =>
           {
               x.HasMany(e => e.EntityList)
                   .WithOne()
                   .OnDelete(DeleteBehavior.Cascade);
               x.Navigation(e => e.EntityList).AutoInclude();
           });
        // Message Ids are never generated by EF Core or the database, so every message must carry
        // its Id before it is added, and two messages with the same Id cannot both be tracked.
        modelBuilder.Entity<MessageEntity>().Property(e => e.Id).ValueGeneratedNever();
        modelBuilder.Entity<AudiogramListEntity>(
            x =>
            {
                x.HasMany(e => e.EntityList)
                    .WithOne()
                    .OnDelete(DeleteBehavior.Cascade);
                x.Navigation(e => e.EntityList).AutoInclude();
            });
        modelBuilder.Entity<AudiogramEntity>(
           x =>
           {
               // Each measurement is an owned row under its audiogram, and each frequency value is
               // owned by the measurement, so by default the frequency values are stored as
               // columns of the measurement table rather than in tables of their own.
               x.OwnsMany(e => e.Measurements,
                   b =>
                   {
                       b.OwnsOne(e => e.Hz125);
                       b.OwnsOne(e => e.Hz250);
                       b.OwnsOne(e => e.Hz500);
                       b.OwnsOne(e => e.Hz750);
                       b.OwnsOne(e => e.Hz1500);
                       b.OwnsOne(e => e.Hz2000);
                       b.OwnsOne(e => e.Hz3000);
                       b.OwnsOne(e => e.Hz4000);
                       b.OwnsOne(e => e.Hz6000);
                       b.OwnsOne(e => e.Hz8000);
                       b.OwnsOne(e => e.Hz1000);
                       b.OwnsOne(e => e.Hz12000);
                   });
               x.Property(e => e.Id).ValueGeneratedNever();
           });
        // Same list pattern as the message and audiogram lists: cascade delete and automatic
        // loading of the items.
        modelBuilder.Entity<AppointmentListEntity>(
            x =>
            {
                x.HasMany(e => e.EntityList)
                .WithOne()
                .OnDelete(DeleteBehavior.Cascade);
                x.Navigation(e => e.EntityList).AutoInclude();
            });
        modelBuilder.Entity<AppointmentEntity>().Property(e => e.Id).ValueGeneratedNever();
        modelBuilder.Entity<CustomerEntity>(
            x =>
            {
                // Address and Communication are single owned values mapped into the customer's own
                // columns; Doctors is an owned collection kept in a separate table keyed by the
                // customer.
                x.OwnsOne(e => e.Address);
                x.OwnsOne(e => e.Communication);
                x.OwnsMany(e => e.Doctors);
            });
        modelBuilder.Entity<HearingSystemListEntity>(
            x =>
            {
                x.HasMany(e => e.EntityList)
                .WithOne()
                .OnDelete(DeleteBehavior.Cascade);
                x.Navigation(e => e.EntityList).AutoInclude();
            });
        modelBuilder.Entity<HearingSystemEntity>().Property(e => e.Id).ValueGeneratedNever();
        modelBuilder.Entity<GlassesListEntity>(
            x =>
            {
                x.HasMany(e => e.EntityList)
                .WithOne()
                .OnDelete(DeleteBehavior.Cascade);
                x.Navigation(e => e.EntityList).AutoInclude();
            });
        modelBuilder.Entity<GlassesEntity>().Property(e => e.Id).ValueGeneratedNever();
        modelBuilder.Entity<ContactLensListEntity>(
            x =>
            {
                x.HasMany(e => e.EntityList)
                .WithOne()
                .OnDelete(DeleteBehavior.Cascade);
                x.Navigation(e => e.EntityList).AutoInclude();
            });
        modelBuilder.Entity<ContactLensEntity>().Property(e => e.Id).ValueGeneratedNever();
        modelBuilder.Entity<OrderListEntity>(
            x =>
            {
                x.HasMany(e => e.EntityList)
                .WithOne()
                .OnDelete(DeleteBehavior.Cascade);
                x.Navigation(e => e.EntityList).AutoInclude();
            });
        modelBuilder.Entity<OrderEntity>().Property(e => e.Id).ValueGeneratedNever();
        modelBuilder.Entity<BranchEntity>(
            x =>
            {
                x.OwnsOne(e => e.Address);
                x.OwnsOne(e => e.Communication);
                // Opening hours belong to exactly one branch and are loaded and deleted with it.
                x.OwnsMany(e => e.OpeningHours);
            });
        modelBuilder.Entity<DoctorEntity>(
            x =>
            {
                x.OwnsOne(e => e.Address);
                x.OwnsOne(e => e.Communication);
            });
        modelBuilder.Entity<CustomerConfigurationEntity>(
            x =>
            {
                // Devices hang off the configuration the same way list items hang off their list:
                // there is no back-reference, and devices are deleted and loaded automatically
                // with the configuration.
                x.HasMany(e => e.Devices)
                .WithOne()
                                .OnDelete(DeleteBehavior.Cascade);
                x.Navigation(e => e.Devices).AutoInclude();

            });
        // As with the other item entities, a device's Id must be assigned by the code that creates
        // it.
        modelBuilder.Entity<DeviceEntity>().Property(e => e.Id).ValueGeneratedNever();
    }
}
