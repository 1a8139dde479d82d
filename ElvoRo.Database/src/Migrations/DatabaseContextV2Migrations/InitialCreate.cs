/*
 * Creates the relational schema in one step and can remove it again. Up creates sixteen top-level
 * tables keyed by a Guid Id, then four dependent tables whose rows belong to a parent row through
 * a cascading foreign key. Down drops all twenty tables. Every top-level table has the same three
 * non-nullable bookkeeping columns next to its own data: IsDeleted, ShouldSync and
 * UpdatedFromServerAt. Column types are written as TEXT, INTEGER, REAL and BLOB, so Guid and
 * DateTime values are stored as text and bool values as integers. Both methods depend on order:
 * dependent tables are created after their parents and dropped before them.
 */
using Microsoft.EntityFrameworkCore.Migrations;

namespace ElvoRo.Migrations.DatabaseContextV2Migrations
{
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Creates the tables as they stood before UpdateDocument, with documentMetadata's
        /// availability column still named AvailableTill.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // BranchId is a required Guid, but no foreign key is declared for it, so the database
            // accepts any value, including one that matches no row in Branches. Start and End are
            // both required, and no constraint relates them, so an End earlier than Start is
            // stored as given. AllDay is a bool kept in an INTEGER column.
            migrationBuilder.CreateTable(
                name: "Appointments",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    AllDay = table.Column<bool>(type: "INTEGER", nullable: false),
                    BranchId = table.Column<Guid>(type: "TEXT", nullable: false),
                    End = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    Start = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Title = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Every key in this migration is named PK_ followed by the table name. Any
                    // later operation that alters a key must refer to it by exactly this name.
                    table.PrimaryKey("PK_Appointments", x => x.Id);
                });

            // Holds only the measurement date and the shared bookkeeping columns. The
            // per-frequency values live in Measurement rows that point back here through
            // AudiogramEntityV2Id. An audiogram with no measurements is therefore valid and simply
            // has no child rows.
            migrationBuilder.CreateTable(
                name: "Audiograms",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    MeasuredOn = table.Column<DateTime>(type: "TEXT", nullable: false),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // This key is the principal column referenced by
                    // FK_Measurement_Audiograms_AudiogramEntityV2Id. That is why Audiograms is
                    // created before Measurement and dropped after it.
                    table.PrimaryKey("PK_Audiograms", x => x.Id);
                });

            // Address and contact data are stored inline. The Address_ and Communication_ prefixed
            // columns hold one field each in the same row, and all of them are nullable, so a
            // branch without an address has four null Address_ columns rather than a missing row.
            // AppointmentType is a required integer with no check constraint, so any int value is
            // accepted.
            migrationBuilder.CreateTable(
                name: "Branches",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    AppointmentType = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    MakeAppointmentUrl = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false),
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
                    // OpeningHours.BranchEntityV2Id references this key with cascade delete, so
                    // physically deleting a branch row also removes its opening hours. Setting
                    // IsDeleted does not, because that is an ordinary update.
                    // Appointments.BranchId and Customers.BranchId get no such link.
                    table.PrimaryKey("PK_Branches", x => x.Id);
                });

            migrationBuilder.CreateTable(
                name: "ContactLens",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    BoughtAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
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
                    RefLeftBaseCurve1 = table.Column<double>(type: "REAL", nullable: false),
                    RefLeftBaseCurve2 = table.Column<double>(type: "REAL", nullable: true),
                    RefLeftCyl = table.Column<double>(type: "REAL", nullable: true),
                    RefLeftDiameter = table.Column<double>(type: "REAL", nullable: true),
                    RefLeftSph = table.Column<double>(type: "REAL", nullable: false),
                    RefRightAdd = table.Column<double>(type: "REAL", nullable: true),
                    RefRightAxis = table.Column<int>(type: "INTEGER", nullable: true),
                    RefRightBaseCurve1 = table.Column<double>(type: "REAL", nullable: false),
                    RefRightBaseCurve2 = table.Column<double>(type: "REAL", nullable: true),
                    RefRightCyl = table.Column<double>(type: "REAL", nullable: true),
                    RefRightDiameter = table.Column<double>(type: "REAL", nullable: true),
                    RefRightSph = table.Column<double>(type: "REAL", nullable: false),
                    Seller = table.Column<string>(type: "TEXT", nullable: true),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // No table in this migration has a foreign key to ContactLens, so deleting a
                    // row here affects no other table.
                    table.PrimaryKey("PK_ContactLens", x => x.Id);
                });

            // A configuration is tied to a customer only by the required CustomerId Guid. There is
            // no foreign key and no unique index, so the database allows several configuration
            // rows for one customer, and also values that match no row in Customers. Pin and
            // RegistrationToken are nullable text.
            migrationBuilder.CreateTable(
                name: "CustomerConfigurations",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsPrivacyPolicyAgreed = table.Column<bool>(type: "INTEGER", nullable: false),
                    Pin = table.Column<string>(type: "TEXT", nullable: true),
                    RegistrationToken = table.Column<string>(type: "TEXT", nullable: true),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // Id, not CustomerId, is the key, so this migration gives lookups by
                    // CustomerId no index.
                    table.PrimaryKey("PK_CustomerConfigurations", x => x.Id);
                });

            // Uses the same inline Address_ group as Branches. Its Communication_ group differs:
            // the telephone is split into Home, Mobile and Work columns, and there is no Url
            // column. Birthday and FirstVisit are nullable dates. BranchId is required but not
            // enforced by a foreign key.
            migrationBuilder.CreateTable(
                name: "Customers",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Birthday = table.Column<DateTime>(type: "TEXT", nullable: true),
                    BranchId = table.Column<Guid>(type: "TEXT", nullable: false),
                    ExternalCustomerNumber = table.Column<string>(type: "TEXT", nullable: true),
                    FirstName = table.Column<string>(type: "TEXT", nullable: true),
                    FirstVisit = table.Column<DateTime>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    LastName = table.Column<string>(type: "TEXT", nullable: true),
                    Salutation = table.Column<string>(type: "TEXT", nullable: true),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    Title = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false),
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
                    // CustomerDoctor rows reference this key with cascade delete, so physically
                    // deleting a customer removes that customer's doctor links. The Doctors rows
                    // themselves remain, because CustomerDoctor.DoctorId has no foreign key.
                    table.PrimaryKey("PK_Customers", x => x.Id);
                });

            // Idiom, Platform and Type are required integers without check constraints.
            // Manufacturer, Model, Name, OSVersion and NotificationToken are nullable text, so a
            // device row can be stored before any of those details are known.
            migrationBuilder.CreateTable(
                name: "Devices",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Idiom = table.Column<int>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    Manufacturer = table.Column<string>(type: "TEXT", nullable: true),
                    Model = table.Column<string>(type: "TEXT", nullable: true),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    NotificationToken = table.Column<string>(type: "TEXT", nullable: true),
                    OSVersion = table.Column<string>(type: "TEXT", nullable: true),
                    Platform = table.Column<int>(type: "INTEGER", nullable: false),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Devices", x => x.Id);
                });

            // Uses the same Address_ and Communication_ column sets as Branches: a single
            // Telephone plus Url, not the three telephone columns of Customers.
            migrationBuilder.CreateTable(
                name: "Doctors",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false),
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
                    // CustomerDoctor.DoctorId refers to this key only by value; no foreign key
                    // points here. Deleting a doctor row therefore leaves any CustomerDoctor rows
                    // with a DoctorId that matches nothing.
                    table.PrimaryKey("PK_Doctors", x => x.Id);
                });

            // ReferenceId and ReferenceType are both required, and no foreign key is declared for
            // ReferenceId, so the database checks neither against any other table. AvailableTill
            // is required, while FileDate, UploadAt and Size may be null. Size is a long stored as
            // INTEGER, so it can exceed the 2,147,483,647 ceiling of an int; for example, a
            // 3,000,000,000-byte file fits.
            migrationBuilder.CreateTable(
                name: "documentMetadata",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    AvailableTill = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Category = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    Extension = table.Column<string>(type: "TEXT", nullable: true),
                    FileDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    ReferenceId = table.Column<Guid>(type: "TEXT", nullable: false),
                    ReferenceType = table.Column<int>(type: "INTEGER", nullable: false),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    Size = table.Column<long>(type: "INTEGER", nullable: true),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    UploadAt = table.Column<DateTime>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // The key name keeps the table's lower-camel spelling because it is built from
                    // the table name.
                    table.PrimaryKey("PK_documentMetadata", x => x.Id);
                });

            // Image holds raw bytes in a BLOB column, and ImageType is a separate nullable
            // integer. Nothing ties the two together, so either can be null while the other is
            // set. AvailableFeatures and both colour codes are free text with no format check.
            migrationBuilder.CreateTable(
                name: "Enterprises",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    AvailableFeatures = table.Column<string>(type: "TEXT", nullable: true),
                    ButtonAndIconColorCode = table.Column<string>(type: "TEXT", nullable: true),
                    HeaderTitleBackgroundColorCode = table.Column<string>(type: "TEXT", nullable: true),
                    Image = table.Column<byte[]>(type: "BLOB", nullable: true),
                    ImageType = table.Column<int>(type: "INTEGER", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Enterprises", x => x.Id);
                });

            // Like ContactLens, keeps left and right data in parallel column sets. It adds two
            // frame-wide values, RefBackVertexDistance and RefFrameBowAngle, and per-eye prism
            // columns Pr and PrBa. Only RefLeftSph and RefRightSph are required. Every other
            // refraction value may be null; Axis and PrBa are integers, and the rest are REAL.
            migrationBuilder.CreateTable(
                name: "Glasses",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    BoughtAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    FrameDescription = table.Column<string>(type: "TEXT", nullable: true),
                    GlassesDescription = table.Column<string>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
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
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    TrafficSuitability = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Glasses", x => x.Id);
                });

            // Side is a required integer with no check constraint. BoughtAt is required, while
            // GuaranteeUntil may be null. BatteryType, ProductNumber and SerialNumber are free
            // text, with no uniqueness enforced on SerialNumber.
            migrationBuilder.CreateTable(
                name: "HearingSystems",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    BatteryType = table.Column<string>(type: "TEXT", nullable: true),
                    BoughtAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    GuaranteeUntil = table.Column<DateTime>(type: "TEXT", nullable: true),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    ProductNumber = table.Column<string>(type: "TEXT", nullable: true),
                    SerialNumber = table.Column<string>(type: "TEXT", nullable: true),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    Side = table.Column<int>(type: "INTEGER", nullable: false),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_HearingSystems", x => x.Id);
                });

            // Holds only a nullable Pin beside the bookkeeping columns. No column here links a
            // login to Customers, Devices or CustomerConfigurations.
            migrationBuilder.CreateTable(
                name: "Logins",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    Pin = table.Column<string>(type: "TEXT", nullable: true),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Logins", x => x.Id);
                });

            // Subject and Content are the only non-nullable string columns in this whole
            // migration, so inserting a message with either one null fails at the database.
            // IsDeletedFromCustomer is kept apart from IsDeleted, and the two flags can differ.
            // ReplyOnMessageId and NewsletterId are nullable Guids with no foreign key, so a reply
            // can point at an id that is not present in this table.
            migrationBuilder.CreateTable(
                name: "Messages",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Content = table.Column<string>(type: "TEXT", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDeletedFromCustomer = table.Column<bool>(type: "INTEGER", nullable: false),
                    NewsletterId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ReadFromCustomerAt = table.Column<DateTime>(type: "TEXT", nullable: true),
                    ReceivedFromCustomerAt = table.Column<DateTime>(type: "TEXT", nullable: true),
                    RecipientType = table.Column<int>(type: "INTEGER", nullable: false),
                    ReplyOnMessageId = table.Column<Guid>(type: "TEXT", nullable: true),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    Subject = table.Column<string>(type: "TEXT", nullable: false),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    // MessageAttachment rows reference this key with cascade delete, so physically
                    // deleting a message also removes its attachment rows.
                    table.PrimaryKey("PK_Messages", x => x.Id);
                });

            // IsCompleted and CreatedAt are required. The four Status columns are all nullable and
            // independent of each other, so a row may have status text without a date or icon.
            // StatusIcon is an integer with no check constraint.
            migrationBuilder.CreateTable(
                name: "Orders",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CreatedAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    IsCompleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    OrderNumber = table.Column<string>(type: "TEXT", nullable: true),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    StatusDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    StatusIcon = table.Column<int>(type: "INTEGER", nullable: true),
                    StatusNote = table.Column<string>(type: "TEXT", nullable: true),
                    StatusText = table.Column<string>(type: "TEXT", nullable: true),
                    Title = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Orders", x => x.Id);
                });

            // Start and End are required, while DoneDate may be null. AppointmentId is a nullable
            // Guid without a foreign key, so a plan can exist with no appointment, or with an id
            // that is absent from Appointments. Duration is stored as text, so the database cannot
            // compare or add durations numerically. AppointmentType repeats the integer column
            // also found on Branches.
            migrationBuilder.CreateTable(
                name: "Serviceplans",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    AppointmentId = table.Column<Guid>(type: "TEXT", nullable: true),
                    AppointmentType = table.Column<int>(type: "INTEGER", nullable: false),
                    Category = table.Column<string>(type: "TEXT", nullable: true),
                    Description = table.Column<string>(type: "TEXT", nullable: true),
                    DoneDate = table.Column<DateTime>(type: "TEXT", nullable: true),
                    Duration = table.Column<string>(type: "TEXT", nullable: true),
                    End = table.Column<DateTime>(type: "TEXT", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    MakeAppointmentUrl = table.Column<string>(type: "TEXT", nullable: true),
                    PeriodDescription = table.Column<string>(type: "TEXT", nullable: true),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    Start = table.Column<DateTime>(type: "TEXT", nullable: false),
                    StateColor = table.Column<string>(type: "TEXT", nullable: true),
                    StateComment = table.Column<string>(type: "TEXT", nullable: true),
                    Title = table.Column<string>(type: "TEXT", nullable: true),
                    UpdatedFromServerAt = table.Column<DateTime>(type: "TEXT", nullable: false)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Serviceplans", x => x.Id);
                });

            // Holds the per-frequency values of an audiogram in one row per (AudiogramEntityV2Id,
            // Id) pair, with a required Side and Type. Each of the twelve frequencies from 125 Hz
            // to 12000 Hz has a nullable dB column and a nullable PointType column. That gives 24
            // value columns plus 4 others, 28 in all. A frequency that was not measured leaves
            // both of its columns null. Column names sort as strings, which is why Hz12000 follows
            // Hz1000 and comes before Hz125.
            migrationBuilder.CreateTable(
                name: "Measurement",
                columns: table => new
                {
                    AudiogramEntityV2Id = table.Column<Guid>(type: "TEXT", nullable: false),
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
                    // The composite key makes Id unique only within one audiogram. Two audiograms
                    // can each own a measurement with the same Id, but one audiogram cannot hold
                    // two measurements with the same Id.
                    table.PrimaryKey("PK_Measurement", x => new { x.AudiogramEntityV2Id, x.Id });
                    // Cascade means that physically deleting an Audiograms row removes its
                    // measurements as well. A soft delete through IsDeleted is an update, so it
                    // leaves them in place.
                    table.ForeignKey(
                        name: "FK_Measurement_Audiograms_AudiogramEntityV2Id",
                        column: x => x.AudiogramEntityV2Id,
                        principalTable: "Audiograms",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Each row belongs to one branch through BranchEntityV2Id. DayOfWeek is a required
            // integer. From and To are nullable text, so the database checks neither their format
            // nor that From comes before To.
            migrationBuilder.CreateTable(
                name: "OpeningHours",
                columns: table => new
                {
                    BranchEntityV2Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    DayOfWeek = table.Column<int>(type: "INTEGER", nullable: false),
                    From = table.Column<string>(type: "TEXT", nullable: true),
                    To = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Same composite-key pattern as Measurement: Id must be unique only within one
                    // branch, so the same Id may appear under different BranchEntityV2Id values.
                    table.PrimaryKey("PK_OpeningHours", x => new { x.BranchEntityV2Id, x.Id });
                    // Cascades from Branches. Physically deleting a branch removes all of its
                    // opening-hour rows; marking it IsDeleted leaves them.
                    table.ForeignKey(
                        name: "FK_OpeningHours_Branches_BranchEntityV2Id",
                        column: x => x.BranchEntityV2Id,
                        principalTable: "Branches",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Links a customer to a doctor, with DoctorType as a required integer code. Only the
            // customer side is a foreign key. DoctorId is a plain required Guid, so nothing checks
            // it against Doctors, and the same doctor can be linked to one customer more than once
            // under different Id values.
            migrationBuilder.CreateTable(
                name: "CustomerDoctor",
                columns: table => new
                {
                    CustomerEntityV2Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    DoctorId = table.Column<Guid>(type: "TEXT", nullable: false),
                    DoctorType = table.Column<int>(type: "INTEGER", nullable: false)
                },
                constraints: table =>
                {
                    // Keyed per customer: Id is unique only among the links of a single
                    // CustomerEntityV2Id.
                    table.PrimaryKey("PK_CustomerDoctor", x => new { x.CustomerEntityV2Id, x.Id });
                    // Cascades from Customers, so a customer's links go with the physically
                    // deleted customer row.
                    table.ForeignKey(
                        name: "FK_CustomerDoctor_Customers_CustomerEntityV2Id",
                        column: x => x.CustomerEntityV2Id,
                        principalTable: "Customers",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Keeps only a nullable Name for each attachment, keyed under its message. No column
            // here holds file content.
            migrationBuilder.CreateTable(
                name: "MessageAttachment",
                columns: table => new
                {
                    MessageEntityV2Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    // Id is unique only within one message, following the same parent-plus-Id key
                    // as the other dependent tables.
                    table.PrimaryKey("PK_MessageAttachment", x => new { x.MessageEntityV2Id, x.Id });
                    // Cascades from Messages, so physically deleting a message deletes its
                    // attachment rows.
                    table.ForeignKey(
                        name: "FK_MessageAttachment_Messages_MessageEntityV2Id",
                        column: x => x.MessageEntityV2Id,
                        principalTable: "Messages",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }

        /// <summary>
        /// Reverses Up by dropping every table it created, which discards all stored rows. No data
        /// is copied out first.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Each dependent table is dropped before the table its foreign key references:
            // MessageAttachment before Messages, CustomerDoctor before Customers, Measurement
            // before Audiograms, and OpeningHours before Branches. This way no drop removes a
            // table that a remaining table still references.
            migrationBuilder.DropTable("MessageAttachment");

            // Serviceplans and the other tables dropped up to Orders take part in no foreign key,
            // so their position in this sequence does not affect whether the drops succeed.
            migrationBuilder.DropTable("Serviceplans");

            migrationBuilder.DropTable("documentMetadata");

            migrationBuilder.DropTable("Appointments");

            migrationBuilder.DropTable("ContactLens");

            migrationBuilder.DropTable("CustomerConfigurations");

            // Removing CustomerDoctor here clears the only reference to Customers before Customers
            // is dropped near the end.
            migrationBuilder.DropTable("CustomerDoctor");

            migrationBuilder.DropTable("Devices");

            migrationBuilder.DropTable("Doctors");

            migrationBuilder.DropTable("Enterprises");

            migrationBuilder.DropTable("Glasses");

            migrationBuilder.DropTable("HearingSystems");

            migrationBuilder.DropTable("Logins");

            // Measurement must go before Audiograms, its principal table, which is dropped second
            // to last.
            migrationBuilder.DropTable("Measurement");

            // Messages is safe to drop here because MessageAttachment, its only dependent, was
            // dropped first.
            migrationBuilder.DropTable("Messages");

            // OpeningHours is the only table referencing Branches, so dropping it here lets
            // Branches be removed last.
            migrationBuilder.DropTable("OpeningHours");

            migrationBuilder.DropTable("Orders");

            // Customers is dropped only after CustomerDoctor, which referenced it, is gone.
            migrationBuilder.DropTable("Customers");

            // Audiograms follows Measurement, which held its only incoming foreign key.
            migrationBuilder.DropTable("Audiograms");

            // Branches is dropped last, after OpeningHours, its only dependent.
            migrationBuilder.DropTable("Branches");
        }
    }
}
