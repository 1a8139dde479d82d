/*
 * Builds the local database schema through Entity Framework Core migrations: Up creates every
 * table with its keys and foreign keys, then adds indexes, and Down drops the same tables again.
 * Several list tables hold only an Id, a CustomerId and sync columns. Item tables (appointments,
 * audiograms, contact lenses, glasses, hearing systems, orders, messages) point back to these list
 * tables through a nullable foreign key that cascades on delete. Other child tables are keyed by
 * their owner's id plus their own Id. Column types are SQLite storage classes: Guid and DateTime
 * are stored as TEXT, bool and int as INTEGER, and double as REAL.
 */
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using ElvoRo.Database.V1;

#nullable disable

namespace ElvoRo.Migrations.DatabaseContextV1Migrations
{
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Creates the tables as they stood before UpdateCustomerDoctorList: CustomerDoctor is still
        /// keyed by DoctorId, with its own index on CustomerEntityId.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Parent table for Appointments. CustomerId is a required Guid but has no foreign key,
            // so the database accepts any value there and deleting a Customers row does not
            // cascade here. ShouldSync is a bool stored as INTEGER 0 or 1 and must be set on
            // insert. SynchronizedAt is a plain nullable string, so no date conversion is applied
            // to it and comparing values compares text.
            migrationBuilder.CreateTable(
                name: "AppointmentList",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    SynchronizedAt = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Only Id is the key. Nothing makes CustomerId unique, so one customer id may
                    // appear in any number of list rows.
                    table.PrimaryKey("PK_AppointmentList", x => x.Id);
                });

            // Same four-column shape as AppointmentList. It is the head of a three-level chain:
            // AudiogramList, then Audiograms, then Measurement.
            migrationBuilder.CreateTable(
                name: "AudiogramList",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    SynchronizedAt = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_AudiogramList", x => x.Id);
                });

            // The Address_ and Communication_ columns keep a branch's address and contact data in
            // the branch row itself, so reading them needs no join. Every one of them is nullable,
            // so a branch may have none. Unlike the list tables, there is no SynchronizedAt
            // column. AppointmentType and ServerIndex are required ints. IsDeleted is a stored
            // flag: setting it removes neither the row nor its OpeningHours.
            migrationBuilder.CreateTable(
                name: "Branches",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    AppointmentType = table.Column<int>(type: "INTEGER", nullable: false),
                    EnterpriseId = table.Column<Guid>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    MakeAppointmentUrl = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    ServerIndex = table.Column<int>(type: "INTEGER", nullable: false),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    Address_City = table.Column<string>(type: "TEXT", nullable: true),
                    Address_Country = table.Column<string>(type: "TEXT", nullable: true),
                    Address_StreetAndNo = table.Column<string>(type: "TEXT", nullable: true),
                    Address_Zip = table.Column<string>(type: "TEXT", nullable: true),
                    Communication_Email = table.Column<string>(type: "TEXT", nullable: true),
                    Communication_Telephone = table.Column<string>(type: "TEXT", nullable: true),
                    Communication_Url = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // OpeningHours.BranchEntityId references this key. Deleting a Branches row
                    // therefore deletes all of its opening hours by cascade.
                    table.PrimaryKey("PK_Branches", x => x.Id);
                });

            // Parent table for Messages through BranchMessageListEntityId. It has the same Id,
            // CustomerId and sync shape as the other list tables.
            migrationBuilder.CreateTable(
                name: "BranchMessages",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    SynchronizedAt = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_BranchMessages", x => x.Id);
                });

            // Parent table for ContactLens rows. CustomerId is not checked against Customers.
            migrationBuilder.CreateTable(
                name: "ContactLensList",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    SynchronizedAt = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ContactLensList", x => x.Id);
                });

            // Has the list-table shape, plus IsPrivacyPolicyAgreed (required, 0 or 1) and a
            // nullable Pin. It is the principal for Device rows.
            migrationBuilder.CreateTable(
                name: "CustomerConfigurations",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    IsPrivacyPolicyAgreed = table.Column<bool>(type: "INTEGER", nullable: false),
                    Pin = table.Column<string>(type: "TEXT", nullable: true),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    SynchronizedAt = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Device.CustomerConfigurationEntityId points at this key, so deleting a
                    // configuration deletes its devices as well.
                    table.PrimaryKey("PK_CustomerConfigurations", x => x.Id);
                });

            // Stands alone, with no foreign key in either direction. PublicKeyId and UserId are
            // required Guids. The key and QR columns are nullable text, so a row can be inserted
            // before they are filled.
            migrationBuilder.CreateTable(
                name: "CustomerCredentials",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    PrivateRsaKey = table.Column<string>(type: "TEXT", nullable: true),
                    PublicKeyId = table.Column<Guid>(type: "TEXT", nullable: false),
                    PublicRsaKey = table.Column<string>(type: "TEXT", nullable: true),
                    QrCode = table.Column<string>(type: "TEXT", nullable: true),
                    QrCodePin = table.Column<string>(type: "TEXT", nullable: true),
                    UserId = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CustomerCredentials", x => x.Id);
                });

            // Principal for two child tables: CustomerMessageInfo (required link, in its composite
            // key) and Messages (nullable link). Deleting a row here cascades into both of them.
            migrationBuilder.CreateTable(
                name: "CustomerMessages",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    SynchronizedAt = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_CustomerMessages", x => x.Id);
                });

            // Id is the row key, and CustomerId is a separate required Guid. The CustomerId
            // columns of the other tables carry no constraint tying them to either column.
            // Birthday and FirstVisit are nullable DateTime values stored as TEXT. Address and
            // contact data are inline as in Branches, except that a customer has three telephone
            // columns and no Url.
            migrationBuilder.CreateTable(
                name: "Customers",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Birthday = table.Column<DateTime>(type: "TEXT", nullable: true),
                    BranchId = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    EnterpriseId = table.Column<Guid>(type: "TEXT", nullable: false),
                    FirstName = table.Column<string>(type: "TEXT", nullable: true),
                    FirstVisit = table.Column<DateTime>(type: "TEXT", nullable: true),
                    LastName = table.Column<string>(type: "TEXT", nullable: true),
                    Salutation = table.Column<string>(type: "TEXT", nullable: true),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    SynchronizedAt = table.Column<string>(type: "TEXT", nullable: true),
                    Title = table.Column<string>(type: "TEXT", nullable: true),
                    Address_City = table.Column<string>(type: "TEXT", nullable: true),
                    Address_Country = table.Column<string>(type: "TEXT", nullable: true),
                    Address_StreetAndNo = table.Column<string>(type: "TEXT", nullable: true),
                    Address_Zip = table.Column<string>(type: "TEXT", nullable: true),
                    Communication_Email = table.Column<string>(type: "TEXT", nullable: true),
                    Communication_TelephoneHome = table.Column<string>(type: "TEXT", nullable: true),
                    Communication_TelephoneMobile = table.Column<string>(type: "TEXT", nullable: true),
                    Communication_TelephoneWork = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // CustomerDoctor.CustomerEntityId references this key, so deleting a customer
                    // row removes its CustomerDoctor rows.
                    table.PrimaryKey("PK_Customers", x => x.Id);
                });

            // Carries the same inline address and contact columns as Branches, without
            // AppointmentType or MakeAppointmentUrl. CustomerDoctor.DoctorId has no foreign key to
            // this table, so deleting a doctor leaves CustomerDoctor rows untouched.
            migrationBuilder.CreateTable(
                name: "Doctors",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    EnterpriseId = table.Column<Guid>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    ServerIndex = table.Column<int>(type: "INTEGER", nullable: false),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    Address_City = table.Column<string>(type: "TEXT", nullable: true),
                    Address_Country = table.Column<string>(type: "TEXT", nullable: true),
                    Address_StreetAndNo = table.Column<string>(type: "TEXT", nullable: true),
                    Address_Zip = table.Column<string>(type: "TEXT", nullable: true),
                    Communication_Email = table.Column<string>(type: "TEXT", nullable: true),
                    Communication_Telephone = table.Column<string>(type: "TEXT", nullable: true),
                    Communication_Url = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Doctors", x => x.Id);
                });

            // Parent table for Glasses through GlassesListEntityId.
            migrationBuilder.CreateTable(
                name: "GlassesList",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    SynchronizedAt = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_GlassesList", x => x.Id);
                });

            // Parent table for HearingSystems through HearingSystemListEntityId.
            migrationBuilder.CreateTable(
                name: "HearingSystemList",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    SynchronizedAt = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_HearingSystemList", x => x.Id);
                });

            // Holds only a key and a nullable Pin, and has no relation to any other table.
            migrationBuilder.CreateTable(
                name: "Logins",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Pin = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Logins", x => x.Id);
                });

            // Parent table for Orders through OrderListEntityId.
            migrationBuilder.CreateTable(
                name: "OrderList",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    SynchronizedAt = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_OrderList", x => x.Id);
                });

            // Stands alone like CustomerCredentials, but it has DeviceId and RegistrationToken
            // where that table has its QR columns. DeviceId, PublicKeyId and UserId must all be
            // set.
            migrationBuilder.CreateTable(
                name: "SyncCredentials",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    DeviceId = table.Column<Guid>(type: "TEXT", nullable: false),
                    PrivateRsaKey = table.Column<string>(type: "TEXT", nullable: true),
                    PublicKeyId = table.Column<Guid>(type: "TEXT", nullable: false),
                    PublicRsaKey = table.Column<string>(type: "TEXT", nullable: true),
                    RegistrationToken = table.Column<string>(type: "TEXT", nullable: true),
                    UserId = table.Column<Guid>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_SyncCredentials", x => x.Id);
                });

            // AppointmentListEntityId is nullable, so an appointment can exist without a list.
            // BranchId and CustomerId are required Guids with no foreign keys, so neither is
            // checked against Branches or Customers. Start and End are required DateTime values
            // stored as TEXT.
            migrationBuilder.CreateTable(
                name: "Appointments",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    AllDay = table.Column<bool>(type: "INTEGER", nullable: false),
                    AppointmentListEntityId = table.Column<Guid>(type: "TEXT", nullable: true),
                    BranchId = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    End = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Start = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Title = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Appointments", x => x.Id);
                    // Deleting an AppointmentList row deletes every appointment whose
                    // AppointmentListEntityId equals its Id. Rows with a null list id are never
                    // reached by this cascade. The lookup is backed by
                    // IX_Appointments_AppointmentListEntityId, which is created at the end of Up.
                    table.ForeignKey(
                        name: "FK_Appointments_AppointmentList_AppointmentListEntityId",
                        column: x => x.AppointmentListEntityId,
                        principalTable: "AppointmentList",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Middle level of the audiogram chain. The list link is nullable, and MeasuredOn must
            // be set. Measurement rows point at this table's Id.
            migrationBuilder.CreateTable(
                name: "Audiograms",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    AudiogramListEntityId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    MeasuredOn = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Audiograms", x => x.Id);
                    // This cascade chains with the one from Measurement. Deleting one
                    // AudiogramList row removes its audiograms, and through them every measurement
                    // of those audiograms.
                    table.ForeignKey(
                        name: "FK_Audiograms_AudiogramList_AudiogramListEntityId",
                        column: x => x.AudiogramListEntityId,
                        principalTable: "AudiogramList",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // BranchEntityId is required, so every opening-hours row belongs to a branch, unlike
            // the nullable list links of the item tables. DayOfWeek is an int. From and To are
            // full DateTime values stored as TEXT, and nothing requires From to come before To.
            migrationBuilder.CreateTable(
                name: "OpeningHours",
                columns: table => new
                {
                    BranchEntityId = table.Column<Guid>(type: "TEXT", nullable: false),
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    DayOfWeek = table.Column<int>(type: "INTEGER", nullable: false),
                    From = table.Column<DateTime>(type: "TEXT", nullable: false),
                    To = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The key is (BranchEntityId, Id), so Id only has to be unique within one
                    // branch. Two branches may each hold a row with the same Id. Because
                    // BranchEntityId is the leading key column, the key's own index serves the
                    // foreign key, and Up creates no separate index for it.
                    table.PrimaryKey("PK_OpeningHours", x => new { x.BranchEntityId, x.Id });
                    table.ForeignKey(
                        name: "FK_OpeningHours_Branches_BranchEntityId",
                        column: x => x.BranchEntityId,
                        principalTable: "Branches",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Per-eye data is kept in parallel Left and Right column sets. Among the refraction
            // values, only RefLeftSph and RefRightSph are required doubles; Add, Cyl and Diamter
            // are nullable REAL, and Axis is a nullable int. BoughtAt and both LastReplacement
            // dates must be set. All text columns may be null.
            migrationBuilder.CreateTable(
                name: "ContactLens",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    BoughtAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ContactLensListEntityId = table.Column<Guid>(type: "TEXT", nullable: true),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    LensLeftLastReplacement = table.Column<DateTime>(type: "TEXT", nullable: false),
                    LensLeftLotNumber = table.Column<string>(type: "TEXT", nullable: true),
                    LensLeftManufacturer = table.Column<string>(type: "TEXT", nullable: true),
                    LensLeftMaterial = table.Column<string>(type: "TEXT", nullable: true),
                    LensLeftName = table.Column<string>(type: "TEXT", nullable: true),
                    LensLeftReplacementInterval = table.Column<string>(type: "TEXT", nullable: true),
                    LensRightLastReplacement = table.Column<DateTime>(type: "TEXT", nullable: false),
                    LensRightLotNumber = table.Column<string>(type: "TEXT", nullable: true),
                    LensRightManufacturer = table.Column<string>(type: "TEXT", nullable: true),
                    LensRightMaterial = table.Column<string>(type: "TEXT", nullable: true),
                    LensRightName = table.Column<string>(type: "TEXT", nullable: true),
                    LensRightReplacementInterval = table.Column<string>(type: "TEXT", nullable: true),
                    OrderNumber = table.Column<string>(type: "TEXT", nullable: true),
                    RefLeftAdd = table.Column<double>(type: "REAL", nullable: true),
                    RefLeftAxis = table.Column<int>(type: "INTEGER", nullable: true),
                    RefLeftCyl = table.Column<double>(type: "REAL", nullable: true),
                    RefLeftDiamter = table.Column<double>(type: "REAL", nullable: true),
                    RefLeftSph = table.Column<double>(type: "REAL", nullable: false),
                    RefRightAdd = table.Column<double>(type: "REAL", nullable: true),
                    RefRightAxis = table.Column<int>(type: "INTEGER", nullable: true),
                    RefRightCyl = table.Column<double>(type: "REAL", nullable: true),
                    RefRightDiamter = table.Column<double>(type: "REAL", nullable: true),
                    RefRightSph = table.Column<double>(type: "REAL", nullable: false),
                    Seller = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_ContactLens", x => x.Id);
                    // Deleting a ContactLensList row deletes the contact lenses linked to it. Rows
                    // with a null ContactLensListEntityId stay.
                    table.ForeignKey(
                        name: "FK_ContactLens_ContactLensList_ContactLensListEntityId",
                        column: x => x.ContactLensListEntityId,
                        principalTable: "ContactLensList",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // A child of CustomerConfigurations that needs a configuration to exist. Idiom,
            // Platform and Type are required ints. The descriptive and token columns are nullable
            // text.
            migrationBuilder.CreateTable(
                name: "Device",
                columns: table => new
                {
                    CustomerConfigurationEntityId = table.Column<Guid>(type: "TEXT", nullable: false),
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Idiom = table.Column<int>(type: "INTEGER", nullable: false),
                    Manufacturer = table.Column<string>(type: "TEXT", nullable: true),
                    Model = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    NotificationToken = table.Column<string>(type: "TEXT", nullable: true),
                    OSVersion = table.Column<string>(type: "TEXT", nullable: true),
                    Platform = table.Column<int>(type: "INTEGER", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is (CustomerConfigurationEntityId, Id). The same device Id can
                    // therefore sit under two configurations as two separate rows. The leading key
                    // column also indexes the foreign key.
                    table.PrimaryKey("PK_Device", x => new { x.CustomerConfigurationEntityId, x.Id });
                    table.ForeignKey(
                        name: "FK_Device_CustomerConfigurations_CustomerConfigurationEntityId",
                        column: x => x.CustomerConfigurationEntityId,
                        principalTable: "CustomerConfigurations",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // A child of CustomerMessages through a required link. MessageId is a required Guid
            // but has no foreign key to Messages, so a row may name a message id that has no
            // Messages row. ReceiveAt must be set; IsReadAt stays null until it is set.
            migrationBuilder.CreateTable(
                name: "CustomerMessageInfo",
                columns: table => new
                {
                    CustomerMessageListEntityId = table.Column<Guid>(type: "TEXT", nullable: false),
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsReadAt = table.Column<DateTime>(type: "TEXT", nullable: true),
                    MessageId = table.Column<Guid>(type: "TEXT", nullable: false),
                    ReceiveAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // The composite key starts with the parent id. This keeps Id unique only
                    // within one CustomerMessages row and gives the foreign key an index without a
                    // separate CreateIndex.
                    table.PrimaryKey("PK_CustomerMessageInfo", x => new { x.CustomerMessageListEntityId, x.Id });
                    table.ForeignKey(
                        name: "FK_CustomerMessageInfo_CustomerMessages_CustomerMessageListEntityId",
                        column: x => x.CustomerMessageListEntityId,
                        principalTable: "CustomerMessages",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Both link columns are nullable, so a message may belong to a BranchMessages row, a
            // CustomerMessages row, both, or neither. CustomerId is required. ReplyOnMessageId is
            // a nullable Guid with no self-referencing foreign key, so it is not checked against
            // Messages.Id.
            migrationBuilder.CreateTable(
                name: "Messages",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    BranchMessageListEntityId = table.Column<Guid>(type: "TEXT", nullable: true),
                    Content = table.Column<string>(type: "TEXT", nullable: true),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerMessageListEntityId = table.Column<Guid>(type: "TEXT", nullable: true),
                    DeletedAt = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ReadAt = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ReceivedAt = table.Column<DateTime>(type: "TEXT", nullable: true),
                    RecipientType = table.Column<int>(type: "INTEGER", nullable: false),
                    ReplyOnMessageId = table.Column<Guid>(type: "TEXT", nullable: true),
                    Subject = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Messages", x => x.Id);
                    // The two cascades work independently. Deleting a BranchMessages row deletes
                    // its messages even when they are also linked to a CustomerMessages row.
                    // Example: a message with both links set disappears from the customer's list
                    // as soon as its branch list row is deleted.
                    table.ForeignKey(
                        name: "FK_Messages_BranchMessages_BranchMessageListEntityId",
                        column: x => x.BranchMessageListEntityId,
                        principalTable: "BranchMessages",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                    // This is the second cascade on Messages. Deleting a CustomerMessages row
                    // removes both its Messages rows and, through the composite-key foreign key,
                    // its CustomerMessageInfo rows.
                    table.ForeignKey(
                        name: "FK_Messages_CustomerMessages_CustomerMessageListEntityId",
                        column: x => x.CustomerMessageListEntityId,
                        principalTable: "CustomerMessages",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Links a customer row, through the required CustomerEntityId, to a DoctorId with an
            // int DoctorType. DoctorId has no foreign key to Doctors.
            migrationBuilder.CreateTable(
                name: "CustomerDoctor",
                columns: table => new
                {
                    CustomerEntityId = table.Column<Guid>(type: "TEXT", nullable: false),
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    DoctorId = table.Column<Guid>(type: "TEXT", nullable: false),
                    DoctorType = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // The key is DoctorId alone, so a given DoctorId can occur in only one row of
                    // the whole table. Inserting the same DoctorId for a second customer violates
                    // the key. Id and CustomerEntityId are stored but are not part of any key.
                    table.PrimaryKey("PK_CustomerDoctor", x => x.DoctorId);
                    // CustomerEntityId is not a key column here, so it gets its own index,
                    // IX_CustomerDoctor_CustomerEntityId, at the end of Up.
                    table.ForeignKey(
                        name: "FK_CustomerDoctor_Customers_CustomerEntityId",
                        column: x => x.CustomerEntityId,
                        principalTable: "Customers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Lens and refraction data are kept as parallel Left and Right column sets.
            // RefBackVertexDistance and RefFrameBowAngle appear once, not once per eye. Only
            // RefLeftSph, RefRightSph and BoughtAt are required. Axis and PrBa are nullable ints,
            // and the other Ref values are nullable REAL.
            migrationBuilder.CreateTable(
                name: "Glasses",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    BoughtAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    FrameDescription = table.Column<string>(type: "TEXT", nullable: true),
                    GlassesDescription = table.Column<string>(type: "TEXT", nullable: true),
                    GlassesListEntityId = table.Column<Guid>(type: "TEXT", nullable: true),
                    LensLeftManufacturer = table.Column<string>(type: "TEXT", nullable: true),
                    LensLeftName = table.Column<string>(type: "TEXT", nullable: true),
                    LensLeftOptions = table.Column<string>(type: "TEXT", nullable: true),
                    LensLeftType = table.Column<string>(type: "TEXT", nullable: true),
                    LensRightManufacturer = table.Column<string>(type: "TEXT", nullable: true),
                    LensRightName = table.Column<string>(type: "TEXT", nullable: true),
                    LensRightOptions = table.Column<string>(type: "TEXT", nullable: true),
                    LensRightType = table.Column<string>(type: "TEXT", nullable: true),
                    OrderNumber = table.Column<string>(type: "TEXT", nullable: true),
                    RefBackVertexDistance = table.Column<double>(type: "REAL", nullable: true),
                    RefFrameBowAngle = table.Column<double>(type: "REAL", nullable: true),
                    RefLeftAdd = table.Column<double>(type: "REAL", nullable: true),
                    RefLeftAxis = table.Column<int>(type: "INTEGER", nullable: true),
                    RefLeftCyl = table.Column<double>(type: "REAL", nullable: true),
                    RefLeftHeight = table.Column<double>(type: "REAL", nullable: true),
                    RefLeftMonocularCentrationDistance = table.Column<double>(type: "REAL", nullable: true),
                    RefLeftPantoscopicAngle = table.Column<double>(type: "REAL", nullable: true),
                    RefLeftPr = table.Column<double>(type: "REAL", nullable: true),
                    RefLeftPrBa = table.Column<int>(type: "INTEGER", nullable: true),
                    RefLeftSph = table.Column<double>(type: "REAL", nullable: false),
                    RefRightAdd = table.Column<double>(type: "REAL", nullable: true),
                    RefRightAxis = table.Column<int>(type: "INTEGER", nullable: true),
                    RefRightCyl = table.Column<double>(type: "REAL", nullable: true),
                    RefRightHeight = table.Column<double>(type: "REAL", nullable: true),
                    RefRightMonocularCentrationDistance = table.Column<double>(type: "REAL", nullable: true),
                    RefRightPantoscopicAngle = table.Column<double>(type: "REAL", nullable: true),
                    RefRightPr = table.Column<double>(type: "REAL", nullable: true),
                    RefRightPrBa = table.Column<int>(type: "INTEGER", nullable: true),
                    RefRightSph = table.Column<double>(type: "REAL", nullable: false),
                    Seller = table.Column<string>(type: "TEXT", nullable: true),
                    TrafficSuitability = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Glasses", x => x.Id);
                    // Deleting a GlassesList row deletes the glasses linked to it. Rows with a
                    // null link stay.
                    table.ForeignKey(
                        name: "FK_Glasses_GlassesList_GlassesListEntityId",
                        column: x => x.GlassesListEntityId,
                        principalTable: "GlassesList",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Side is a required int. BoughtAt must be set, while GuaranteeUntil may be null. The
            // name, product, serial and battery columns are all nullable text.
            migrationBuilder.CreateTable(
                name: "HearingSystems",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    BatteryType = table.Column<string>(type: "TEXT", nullable: true),
                    BoughtAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    GuaranteeUntil = table.Column<DateTime>(type: "TEXT", nullable: true),
                    HearingSystemListEntityId = table.Column<Guid>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    ProductNumber = table.Column<string>(type: "TEXT", nullable: true),
                    SerialNumber = table.Column<string>(type: "TEXT", nullable: true),
                    Side = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_HearingSystems", x => x.Id);
                    // The cascade from HearingSystemList matches the other item tables: rows with
                    // a null link survive the deletion of any list row.
                    table.ForeignKey(
                        name: "FK_HearingSystems_HearingSystemList_HearingSystemListEntityId",
                        column: x => x.HearingSystemListEntityId,
                        principalTable: "HearingSystemList",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // ProductId is a nullable Guid with no foreign key, so it is not checked against any
            // table. ProductType and State are required ints. CreatedAt must be set.
            migrationBuilder.CreateTable(
                name: "Orders",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    OrderListEntityId = table.Column<Guid>(type: "TEXT", nullable: true),
                    OrderNumber = table.Column<string>(type: "TEXT", nullable: true),
                    ProductId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ProductType = table.Column<int>(type: "INTEGER", nullable: false),
                    State = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Orders", x => x.Id);
                    table.ForeignKey(
                        name: "FK_Orders_OrderList_OrderListEntityId",
                        column: x => x.OrderListEntityId,
                        principalTable: "OrderList",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each row belongs to one audiogram and has a required Side and Type. It then holds a
            // PointType and dB pair for each of the twelve frequency columns, from Hz125 to
            // Hz12000. Both columns of every pair are nullable, so a frequency with no value is
            // stored as two nulls. The columns are listed by text order of their names (Hz1000
            // before Hz125), which does not change what is stored.
            migrationBuilder.CreateTable(
                name: "Measurement",
                columns: table => new
                {
                    AudiogramEntityId = table.Column<Guid>(type: "TEXT", nullable: false),
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Side = table.Column<int>(type: "INTEGER", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    Hz1000_PointType = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz1000_dB = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz12000_PointType = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz12000_dB = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz125_PointType = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz125_dB = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz1500_PointType = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz1500_dB = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz2000_PointType = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz2000_dB = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz250_PointType = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz250_dB = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz3000_PointType = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz3000_dB = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz4000_PointType = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz4000_dB = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz500_PointType = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz500_dB = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz6000_PointType = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz6000_dB = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz750_PointType = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz750_dB = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz8000_PointType = table.Column<int>(type: "INTEGER", nullable: true),
                    Hz8000_dB = table.Column<int>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The key is (AudiogramEntityId, Id), so Id only has to be unique within one
                    // audiogram. The leading column also indexes the cascading foreign key, so no
                    // separate index is needed.
                    table.PrimaryKey("PK_Measurement", x => new { x.AudiogramEntityId, x.Id });
                    table.ForeignKey(
                        name: "FK_Measurement_Audiograms_AudiogramEntityId",
                        column: x => x.AudiogramEntityId,
                        principalTable: "Audiograms",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Up creates these indexes after all tables exist, and each one needs only its own
            // table. Together they cover all eight nullable list-link columns plus
            // CustomerDoctor.CustomerEntityId, so finding the children of a parent row can use an
            // index.
            migrationBuilder.CreateIndex(
                name: "IX_Appointments_AppointmentListEntityId",
                table: "Appointments",
                column: "AppointmentListEntityId");

            migrationBuilder.CreateIndex(
                name: "IX_Audiograms_AudiogramListEntityId",
                table: "Audiograms",
                column: "AudiogramListEntityId");

            migrationBuilder.CreateIndex(
                name: "IX_ContactLens_ContactLensListEntityId",
                table: "ContactLens",
                column: "ContactLensListEntityId");

            migrationBuilder.CreateIndex(
                name: "IX_CustomerDoctor_CustomerEntityId",
                table: "CustomerDoctor",
                column: "CustomerEntityId");

            migrationBuilder.CreateIndex(
                name: "IX_Glasses_GlassesListEntityId",
                table: "Glasses",
                column: "GlassesListEntityId");

            migrationBuilder.CreateIndex(
                name: "IX_HearingSystems_HearingSystemListEntityId",
                table: "HearingSystems",
                column: "HearingSystemListEntityId");

            // Messages has two link columns and gets one index for each. A lookup or cascade from
            // either parent can then use its own index.
            migrationBuilder.CreateIndex(
                name: "IX_Messages_BranchMessageListEntityId",
                table: "Messages",
                column: "BranchMessageListEntityId");

            migrationBuilder.CreateIndex(
                name: "IX_Messages_CustomerMessageListEntityId",
                table: "Messages",
                column: "CustomerMessageListEntityId");

            migrationBuilder.CreateIndex(
                name: "IX_Orders_OrderListEntityId",
                table: "Orders",
                column: "OrderListEntityId");
        }

        /// <summary>
        /// Drops every table created by Up, each dependent before its principal. For example,
        /// Device goes before CustomerConfigurations; Measurement before Audiograms, which goes
        /// before AudiogramList; and Messages and CustomerMessageInfo before CustomerMessages.
        /// Dropping a principal first would leave foreign keys pointing at a missing table. Indexes
        /// are not dropped separately because they go with their tables.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Device references CustomerConfigurations, so it must go before that table, which is
            // dropped later.
            migrationBuilder.DropTable(
                name: "Device");

            // Logins has no foreign keys, so its place in this sequence does not matter.
            migrationBuilder.DropTable(
                name: "Logins");

            migrationBuilder.DropTable(
                name: "Appointments");

            migrationBuilder.DropTable(
                name: "ContactLens");

            migrationBuilder.DropTable(
                name: "CustomerConfigurations");

            migrationBuilder.DropTable(
                name: "CustomerCredentials");

            // CustomerDoctor is dropped here, before Customers further down, because its foreign
            // key points at Customers.
            migrationBuilder.DropTable(
                name: "CustomerDoctor");

            migrationBuilder.DropTable(
                name: "CustomerMessageInfo");

            migrationBuilder.DropTable(
                name: "Doctors");

            migrationBuilder.DropTable(
                name: "Glasses");

            migrationBuilder.DropTable(
                name: "HearingSystems");

            // Measurement is dropped before Audiograms because each Measurement row references an
            // audiogram through AudiogramEntityId.
            migrationBuilder.DropTable(
                name: "Measurement");

            // Messages references both BranchMessages and CustomerMessages, so it must be gone
            // before either of them is dropped.
            migrationBuilder.DropTable(
                name: "Messages");

            // OpeningHours goes before Branches, which is dropped near the end.
            migrationBuilder.DropTable(
                name: "OpeningHours");

            migrationBuilder.DropTable(
                name: "Orders");

            migrationBuilder.DropTable(
                name: "SyncCredentials");

            // The list tables can be dropped from here on, because the item tables that referenced
            // them (Appointments, ContactLens, Glasses, HearingSystems, Orders) are already gone.
            migrationBuilder.DropTable(
                name: "AppointmentList");

            migrationBuilder.DropTable(
                name: "ContactLensList");

            migrationBuilder.DropTable(
                name: "Customers");

            migrationBuilder.DropTable(
                name: "GlassesList");

            migrationBuilder.DropTable(
                name: "HearingSystemList");

            // Audiograms can go now because Measurement, its only dependent, was dropped earlier.
            // Audiograms must in turn go before AudiogramList.
            migrationBuilder.DropTable(
                name: "Audiograms");

            migrationBuilder.DropTable(
                name: "BranchMessages");

            migrationBuilder.DropTable(
                name: "CustomerMessages");

            migrationBuilder.DropTable(
                name: "Branches");

            migrationBuilder.DropTable(
                name: "OrderList");

            // AudiogramList is the last table dropped. Audiograms, the only table referencing it,
            // is already gone.
            migrationBuilder.DropTable(
                name: "AudiogramList");
        }
    }
}
