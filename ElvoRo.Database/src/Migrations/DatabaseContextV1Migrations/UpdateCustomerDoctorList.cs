/*
 * Changes the primary key of the CustomerDoctor table from DoctorId alone to the pair
 * (CustomerEntityId, Id), and records the entity model that results. Up drops the old key and the
 * separate CustomerEntityId index, then adds the composite key; Down undoes these steps in mirror
 * order, restoring the DoctorId key and the index. BuildTargetModel describes every entity, owned
 * type and relationship as they stand once Up has run, using string type names and the column
 * types TEXT, INTEGER and REAL. Neither Up nor Down moves or rewrites data, so the rows already in
 * CustomerDoctor must satisfy whichever key is being added.
 */
using System;
using ElvoRo.Database.V1;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ElvoRo.Migrations.DatabaseContextV1Migrations
{
    /// <summary>
    /// DbContext ties this migration to DatabaseContextV1, so it only takes part in that context's
    /// migration history. The Migration attribute gives the identifier under which the applied step
    /// is recorded. Migrations are ordered by comparing these identifier strings, so the numeric
    /// prefix decides where this step runs relative to the others.
    /// </summary>
    [DbContext(typeof(DatabaseContextV1))]
    [Migration("20221123112010_UpdateCustomerDoctorList")]
    public class UpdateCustomerDoctorList : Migration
    {
        /// <summary>
        /// The three steps must run in this order. A table holds only one primary key, and the new
        /// key reuses the name PK_CustomerDoctor, so the old key has to be gone before
        /// AddPrimaryKey runs. The index is dropped in between so that the table ends up with only
        /// the indexes the target model declares.
        /// </summary>
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Removes the key on DoctorId alone. Under that key a DoctorId value could occur in
            // only one row of the whole table, so two customers could not both list the same
            // doctor.
            migrationBuilder.DropPrimaryKey(
                name: "PK_CustomerDoctor",
                table: "CustomerDoctor");

            // The new composite key starts with CustomerEntityId, so the key's own index already
            // serves lookups of all doctor rows of one customer. That makes this separate
            // single-column index redundant, and the target model no longer declares it.
            migrationBuilder.DropIndex(
                name: "IX_CustomerDoctor_CustomerEntityId",
                table: "CustomerDoctor");

            // Each row is now identified by its owning customer plus its own Id, matching
            // HasKey("CustomerEntityId", "Id") on the Doctors collection in BuildTargetModel.
            // Adding the key fails if existing rows repeat a (CustomerEntityId, Id) pair.
            migrationBuilder.AddPrimaryKey(
                name: "PK_CustomerDoctor",
                table: "CustomerDoctor",
                columns: new[] { "CustomerEntityId", "Id" });
        }

        /// <summary>
        /// Restores the earlier shape: a key on DoctorId and a plain index on CustomerEntityId. The
        /// steps run in reverse of Up, so the composite key is dropped before a key with the same
        /// name is added again.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropped first; otherwise AddPrimaryKey below would clash with the existing key of
            // the same name, because a table can carry only one primary key.
            migrationBuilder.DropPrimaryKey(
                name: "PK_CustomerDoctor",
                table: "CustomerDoctor");

            // Re-adds the single-column key. Rows written while the composite key was in force may
            // repeat a DoctorId, for example one doctor linked to two customers. In that case
            // adding this key fails.
            migrationBuilder.AddPrimaryKey(
                name: "PK_CustomerDoctor",
                table: "CustomerDoctor",
                column: "DoctorId");

            // Recreated after the key because, with the key on DoctorId, nothing else indexes
            // CustomerEntityId. That is the owner link used to find all doctor rows of one
            // customer.
            migrationBuilder.CreateIndex(
                name: "IX_CustomerDoctor_CustomerEntityId",
                table: "CustomerDoctor",
                column: "CustomerEntityId");
        }

        /// <summary>
        /// Describes the whole model as it stands after Up. Entity types are named by strings, not
        /// CLR types, so this description stays fixed even if the entity classes change. Up touches
        /// only CustomerDoctor; every other entry here describes tables this migration leaves as
        /// they are.
        /// </summary>
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            // Stores the EF Core version as a model annotation. It creates no table or column.
            modelBuilder
                .HasAnnotation("ProductVersion", "5.0.17");

            // Appointments table. Its Id has no ValueGeneratedOnAdd, unlike the list entities
            // below, so EF does not create the Guid. A caller that leaves Id at Guid.Empty saves
            // that value, and a second such row collides on the key. Guid and DateTime values are
            // stored as TEXT, and bool values as INTEGER.
            modelBuilder.Entity("ElvoRo.Entities.AppointmentEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<bool>("AllDay")
                        .HasColumnType("INTEGER");

                    // Nullable foreign key to AppointmentListEntity; the relationship itself is
                    // declared further down. A null value leaves the appointment outside any list.
                    b.Property<Guid?>("AppointmentListEntityId")
                        .HasColumnType("TEXT");

                    // BranchId here, and CustomerId below, are plain Guid columns. The model
                    // declares no relationship for them, so the database does not check that they
                    // point at existing rows.
                    b.Property<Guid>("BranchId")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    // End and Start are both required DateTime values. Nothing in the model checks
                    // that End comes after Start.
                    b.Property<DateTime>("End")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("Start")
                        .HasColumnType("TEXT");

                    b.Property<string>("Title")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // Indexes the nullable list key, which serves loading the appointments of one
                    // list and the cascade delete declared later.
                    b.HasIndex("AppointmentListEntityId");

                    b.ToTable("Appointments");
                });

            // Principal side of the appointment relationship. Because Id is ValueGeneratedOnAdd,
            // EF creates a new Guid on insert when the key is still Guid.Empty. The same four
            // columns (Id, CustomerId, ShouldSync, SynchronizedAt) recur on every list entity
            // below.
            modelBuilder.Entity("ElvoRo.Entities.AppointmentListEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    // SynchronizedAt is a string, not a DateTime, so whatever text is written is
                    // stored as is, with no date conversion or ordering by time.
                    b.Property<string>("SynchronizedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AppointmentList");
                });

            // Audiograms table. Its measurements are not columns here; they live in the owned
            // Measurements collection in its own table, configured further down. As with
            // appointments, Id is not generated by EF.
            modelBuilder.Entity("ElvoRo.Entities.AudiogramEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    // Nullable link to the audiogram list; null keeps the audiogram outside any
                    // list.
                    b.Property<Guid?>("AudiogramListEntityId")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("MeasuredOn")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("AudiogramListEntityId");

                    b.ToTable("Audiograms");
                });

            // Same four-column list shape as AppointmentList: a generated Id, CustomerId,
            // ShouldSync and SynchronizedAt as text.
            modelBuilder.Entity("ElvoRo.Entities.AudiogramListEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SynchronizedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("AudiogramList");
                });

            // Branches table. Its Address and Communication owned types are mapped into this same
            // table later in the model, so their columns also live in Branches, while OpeningHours
            // goes to a table of its own.
            modelBuilder.Entity("ElvoRo.Entities.BranchEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // AppointmentType and ServerIndex are plain int columns; the model attaches no
                    // meaning or range to them.
                    b.Property<int>("AppointmentType")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("EnterpriseId")
                        .HasColumnType("TEXT");

                    // IsDeleted is an ordinary bool column. No query filter is declared for it in
                    // this model, so reads return rows whatever its value.
                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<string>("MakeAppointmentUrl")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<int>("ServerIndex")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("Branches");
                });

            // Although the table is named BranchMessages, it holds the list rows. The messages
            // themselves live in Messages and point back through BranchMessageListEntityId.
            modelBuilder.Entity("ElvoRo.Entities.BranchMessageListEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SynchronizedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("BranchMessages");
                });

            // CustomerConfigurations table with the usual list columns plus IsPrivacyPolicyAgreed
            // and Pin. The devices of a configuration go to the separate Device table through the
            // owned collection configured below.
            modelBuilder.Entity("ElvoRo.Entities.CustomerConfigurationEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsPrivacyPolicyAgreed")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Pin")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SynchronizedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("CustomerConfigurations");
                });

            // Customers table. It has both a generated Id and a separate required CustomerId Guid.
            // Other tables refer to customers by a CustomerId column, and the model does not say
            // which of the two values they hold.
            modelBuilder.Entity("ElvoRo.Entities.CustomerEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    // Birthday and FirstVisit are nullable, so a customer row can exist without
                    // either date.
                    b.Property<DateTime?>("Birthday")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("BranchId")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("EnterpriseId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FirstName")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("FirstVisit")
                        .HasColumnType("TEXT");

                    b.Property<string>("LastName")
                        .HasColumnType("TEXT");

                    b.Property<string>("Salutation")
                        .HasColumnType("TEXT");

                    // ShouldSync and SynchronizedAt appear here as on the list entities, so
                    // customers carry the same sync columns.
                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SynchronizedAt")
                        .HasColumnType("TEXT");

                    b.Property<string>("Title")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Customers");
                });

            // Same four-column list shape. Besides its EntityList of messages, this list owns a
            // MessagesInfos collection stored in CustomerMessageInfo, configured further down.
            modelBuilder.Entity("ElvoRo.Entities.CustomerMessageListEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SynchronizedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("CustomerMessages");
                });

            // Doctors table; its Address and Communication owned types share this table.
            // CustomerDoctor.DoctorId is not declared as a foreign key to this table, so deleting
            // a doctor leaves CustomerDoctor rows as they are.
            modelBuilder.Entity("ElvoRo.Entities.DoctorEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("EnterpriseId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<int>("ServerIndex")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.ToTable("Doctors");
                });

            // ContactLens table, grouped under ContactLensList by a nullable key. Id is not
            // generated by EF. Left and right lens data are flat columns here, not owned types.
            modelBuilder.Entity("ElvoRo.Entities.EO.ContactLensEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("BoughtAt")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("ContactLensListEntityId")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    // Both LastReplacement dates are required, so every row carries a date for
                    // each lens. The ReplacementInterval columns are free text with no numeric
                    // type.
                    b.Property<DateTime>("LensLeftLastReplacement")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensLeftLotNumber")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensLeftManufacturer")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensLeftMaterial")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensLeftName")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensLeftReplacementInterval")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("LensRightLastReplacement")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensRightLotNumber")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensRightManufacturer")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensRightMaterial")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensRightName")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensRightReplacementInterval")
                        .HasColumnType("TEXT");

                    b.Property<string>("OrderNumber")
                        .HasColumnType("TEXT");

                    // Refraction values use REAL for doubles and INTEGER for the axis. RefLeftSph
                    // and RefRightSph are the only required doubles in this entity; the other Ref
                    // values may be NULL rather than 0.
                    b.Property<double?>("RefLeftAdd")
                        .HasColumnType("REAL");

                    b.Property<int?>("RefLeftAxis")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("RefLeftCyl")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefLeftDiamter")
                        .HasColumnType("REAL");

                    b.Property<double>("RefLeftSph")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefRightAdd")
                        .HasColumnType("REAL");

                    b.Property<int?>("RefRightAxis")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("RefRightCyl")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefRightDiamter")
                        .HasColumnType("REAL");

                    b.Property<double>("RefRightSph")
                        .HasColumnType("REAL");

                    b.Property<string>("Seller")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("ContactLensListEntityId");

                    b.ToTable("ContactLens");
                });

            // Same four-column list shape as the other lists; it is the principal for
            // ContactLensEntity rows.
            modelBuilder.Entity("ElvoRo.Entities.EO.ContactLensListEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SynchronizedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("ContactLensList");
                });

            // Glasses table, grouped under GlassesList by the nullable GlassesListEntityId.
            // Compared with ContactLens it adds frame, height, centration distance, angle and
            // Pr/PrBa columns. As there, only the two Sph values are required.
            modelBuilder.Entity("ElvoRo.Entities.EO.GlassesEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("BoughtAt")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<string>("FrameDescription")
                        .HasColumnType("TEXT");

                    b.Property<string>("GlassesDescription")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("GlassesListEntityId")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensLeftManufacturer")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensLeftName")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensLeftOptions")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensLeftType")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensRightManufacturer")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensRightName")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensRightOptions")
                        .HasColumnType("TEXT");

                    b.Property<string>("LensRightType")
                        .HasColumnType("TEXT");

                    b.Property<string>("OrderNumber")
                        .HasColumnType("TEXT");

                    // RefBackVertexDistance and RefFrameBowAngle apply to the whole pair, so they
                    // carry no Left or Right prefix, and both are nullable.
                    b.Property<double?>("RefBackVertexDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefFrameBowAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefLeftAdd")
                        .HasColumnType("REAL");

                    b.Property<int?>("RefLeftAxis")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("RefLeftCyl")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefLeftHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefLeftMonocularCentrationDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefLeftPantoscopicAngle")
                        .HasColumnType("REAL");

                    // RefLeftPr is a nullable double, while RefLeftPrBa next to it is a nullable
                    // int; the right-side pair below has the same types.
                    b.Property<double?>("RefLeftPr")
                        .HasColumnType("REAL");

                    b.Property<int?>("RefLeftPrBa")
                        .HasColumnType("INTEGER");

                    b.Property<double>("RefLeftSph")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefRightAdd")
                        .HasColumnType("REAL");

                    b.Property<int?>("RefRightAxis")
                        .HasColumnType("INTEGER");

                    b.Property<double?>("RefRightCyl")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefRightHeight")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefRightMonocularCentrationDistance")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefRightPantoscopicAngle")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefRightPr")
                        .HasColumnType("REAL");

                    b.Property<int?>("RefRightPrBa")
                        .HasColumnType("INTEGER");

                    b.Property<double>("RefRightSph")
                        .HasColumnType("REAL");

                    b.Property<string>("Seller")
                        .HasColumnType("TEXT");

                    b.Property<string>("TrafficSuitability")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.HasIndex("GlassesListEntityId");

                    b.ToTable("Glasses");
                });

            // Same four-column list shape; principal for GlassesEntity rows.
            modelBuilder.Entity("ElvoRo.Entities.EO.GlassesListEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SynchronizedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("GlassesList");
                });

            // The type name keeps the ElvoRo.Entities.Entities namespace exactly as written. The
            // string is the model's identity for this type, so a different string would describe a
            // different entity.
            modelBuilder.Entity("ElvoRo.Entities.Entities.OrderEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("OrderListEntityId")
                        .HasColumnType("TEXT");

                    b.Property<string>("OrderNumber")
                        .HasColumnType("TEXT");

                    // ProductId is a nullable Guid with no declared relationship, so the model
                    // does not tie it to any product table. ProductType and State below are plain
                    // ints.
                    b.Property<Guid?>("ProductId")
                        .HasColumnType("TEXT");

                    b.Property<int>("ProductType")
                        .HasColumnType("INTEGER");

                    b.Property<int>("State")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("OrderListEntityId");

                    b.ToTable("Orders");
                });

            // Same four-column list shape; principal for OrderEntity rows.
            modelBuilder.Entity("ElvoRo.Entities.Entities.OrderListEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SynchronizedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("OrderList");
                });

            // HearingSystems table with a caller-supplied Id. BoughtAt is required while
            // GuaranteeUntil is nullable, and Side is a plain int.
            modelBuilder.Entity("ElvoRo.Entities.HearingSystemEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<string>("BatteryType")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("BoughtAt")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("GuaranteeUntil")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("HearingSystemListEntityId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<string>("ProductNumber")
                        .HasColumnType("TEXT");

                    b.Property<string>("SerialNumber")
                        .HasColumnType("TEXT");

                    b.Property<int>("Side")
                        .HasColumnType("INTEGER");

                    b.HasKey("Id");

                    b.HasIndex("HearingSystemListEntityId");

                    b.ToTable("HearingSystems");
                });

            // Same four-column list shape; principal for HearingSystemEntity rows.
            modelBuilder.Entity("ElvoRo.Entities.HearingSystemListEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<string>("SynchronizedAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("HearingSystemList");
                });

            // Messages table, reachable from two list types. Both BranchMessageListEntityId and
            // CustomerMessageListEntityId are nullable, and nothing in the model stops a message
            // from having both, one or neither set.
            modelBuilder.Entity("ElvoRo.Entities.MessageEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("BranchMessageListEntityId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Content")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("CustomerMessageListEntityId")
                        .HasColumnType("TEXT");

                    // DeletedAt, ReadAt and ReceivedAt are nullable timestamps, so each stays NULL
                    // until a value is written, while CreatedAt is required.
                    b.Property<DateTime?>("DeletedAt")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("ReadAt")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("ReceivedAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("RecipientType")
                        .HasColumnType("INTEGER");

                    // ReplyOnMessageId is a plain nullable Guid. No self-relationship is declared,
                    // so the referenced message is not checked and is not deleted along with this
                    // one.
                    b.Property<Guid?>("ReplyOnMessageId")
                        .HasColumnType("TEXT");

                    b.Property<string>("Subject")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    // One index per list foreign key, so each list type can find its messages by
                    // its own key column.
                    b.HasIndex("BranchMessageListEntityId");

                    b.HasIndex("CustomerMessageListEntityId");

                    b.ToTable("Messages");
                });

            // Logins table holding only a generated Id and a Pin text column.
            modelBuilder.Entity("ElvoRo.Models.LoginEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("Pin")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Logins");
                });

            // Entity from the SyncServer.Contracts namespace mapped into this same context. UserId
            // and PublicKeyId are required Guids with no relationship declared; the RSA and QR
            // fields are plain TEXT columns.
            modelBuilder.Entity("SyncServer.Contracts.Entities.CustomerCredentialsEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("PrivateRsaKey")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("PublicKeyId")
                        .HasColumnType("TEXT");

                    b.Property<string>("PublicRsaKey")
                        .HasColumnType("TEXT");

                    b.Property<string>("QrCode")
                        .HasColumnType("TEXT");

                    b.Property<string>("QrCodePin")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("UserId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("CustomerCredentials");
                });

            // Same layout as CustomerCredentials, except that DeviceId and RegistrationToken
            // replace the two QR fields.
            modelBuilder.Entity("SyncServer.Contracts.Entities.SyncCredentialsEntity", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("DeviceId")
                        .HasColumnType("TEXT");

                    b.Property<string>("PrivateRsaKey")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("PublicKeyId")
                        .HasColumnType("TEXT");

                    b.Property<string>("PublicRsaKey")
                        .HasColumnType("TEXT");

                    b.Property<string>("RegistrationToken")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("UserId")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("SyncCredentials");
                });

            // Relationships and owned types follow in a later section, after the properties of
            // every entity above. Passing null as the navigation name means an appointment has no
            // navigation back to its list; the list reaches its appointments through EntityList.
            // Deleting a list deletes its appointments.
            modelBuilder.Entity("ElvoRo.Entities.AppointmentEntity", b =>
                {
                    b.HasOne("ElvoRo.Entities.AppointmentListEntity", null)
                        .WithMany("EntityList")
                        .HasForeignKey("AppointmentListEntityId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // Same cascade link from audiograms to their list; this block also declares the owned
            // measurements.
            modelBuilder.Entity("ElvoRo.Entities.AudiogramEntity", b =>
                {
                    b.HasOne("ElvoRo.Entities.AudiogramListEntity", null)
                        .WithMany("EntityList")
                        .HasForeignKey("AudiogramListEntityId")
                        .OnDelete(DeleteBehavior.Cascade);

                    // Each audiogram owns a collection of Measurement rows, keyed by
                    // (AudiogramEntityId, Id). Owned rows are loaded with their audiogram and
                    // cannot exist without it. Id is generated on add, so new measurements need no
                    // caller-set key.
                    b.OwnsMany("ElvoRo.Entities.SubEntities.Measurement", "Measurements", b1 =>
                        {
                            b1.Property<Guid>("AudiogramEntityId")
                                .HasColumnType("TEXT");

                            b1.Property<Guid>("Id")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("TEXT");

                            b1.Property<int>("Side")
                                .HasColumnType("INTEGER");

                            b1.Property<int>("Type")
                                .HasColumnType("INTEGER");

                            b1.HasKey("AudiogramEntityId", "Id");

                            b1.ToTable("Measurement");

                            // The owner link reuses the first key column, which is why the key is
                            // composite. Two audiograms may then hold measurements with the same
                            // Id without colliding.
                            b1.WithOwner()
                                .HasForeignKey("AudiogramEntityId");

                            // Each Frequency is a single owned value mapped into the same
                            // Measurement table, so one Measurement row carries all twelve
                            // frequencies side by side. Under EF Core's default naming the columns
                            // take the navigation name as prefix, for example Hz1000_PointType and
                            // Hz1000_dB.
                            b1.OwnsOne("ElvoRo.Entities.SubEntities.Frequency", "Hz1000", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityId")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    // The key reuses both columns of the owning measurement, so
                                    // there is exactly one Hz1000 value per measurement row.
                                    b2.HasKey("MeasurementAudiogramEntityId", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    // The foreign key to the owner is the same pair as the key.
                                    // That shared key is what lets the frequency live inside the
                                    // Measurement row instead of its own table.
                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityId", "MeasurementId");
                                });

                            // Hz12000 has the same shape as Hz1000; only the navigation name, and
                            // so the column prefix, differs. The same holds for each frequency
                            // block that follows.
                            b1.OwnsOne("ElvoRo.Entities.SubEntities.Frequency", "Hz12000", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityId")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityId", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityId", "MeasurementId");
                                });

                            // Hz125, the lowest frequency in the set, is still configured here in
                            // name order, not in order of frequency.
                            b1.OwnsOne("ElvoRo.Entities.SubEntities.Frequency", "Hz125", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityId")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityId", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityId", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Entities.SubEntities.Frequency", "Hz1500", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityId")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityId", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityId", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Entities.SubEntities.Frequency", "Hz2000", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityId")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityId", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityId", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Entities.SubEntities.Frequency", "Hz250", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityId")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityId", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityId", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Entities.SubEntities.Frequency", "Hz3000", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityId")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityId", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityId", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Entities.SubEntities.Frequency", "Hz4000", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityId")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityId", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityId", "MeasurementId");
                                });

                            // Hz500 follows Hz4000 because the names are compared as strings: '4'
                            // sorts before '5'.
                            b1.OwnsOne("ElvoRo.Entities.SubEntities.Frequency", "Hz500", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityId")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityId", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityId", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Entities.SubEntities.Frequency", "Hz6000", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityId")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityId", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityId", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Entities.SubEntities.Frequency", "Hz750", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityId")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityId", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityId", "MeasurementId");
                                });

                            // Hz8000 is the last block. Twelve Frequency navigations in total
                            // share the Measurement table: 125, 250, 500, 750, 1000, 1500, 2000,
                            // 3000, 4000, 6000, 8000 and 12000.
                            b1.OwnsOne("ElvoRo.Entities.SubEntities.Frequency", "Hz8000", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityId")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityId", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityId", "MeasurementId");
                                });

                            // Navigations are listed in string order of their names, not by
                            // frequency: Hz1000 comes before Hz12000, and Hz12000 before Hz125,
                            // because '0' sorts before '2' and '0' before '5'. None of the twelve
                            // is marked IsRequired, so a frequency whose columns are all NULL is
                            // read back as null.
                            b1.Navigation("Hz1000");

                            b1.Navigation("Hz12000");

                            b1.Navigation("Hz125");

                            b1.Navigation("Hz1500");

                            b1.Navigation("Hz2000");

                            b1.Navigation("Hz250");

                            b1.Navigation("Hz3000");

                            b1.Navigation("Hz4000");

                            b1.Navigation("Hz500");

                            b1.Navigation("Hz6000");

                            b1.Navigation("Hz750");

                            b1.Navigation("Hz8000");
                        });

                    // Declares the audiogram's Measurements collection navigation, through which
                    // the owned rows above are reached.
                    b.Navigation("Measurements");
                });

            modelBuilder.Entity("ElvoRo.Entities.BranchEntity", b =>
                {
                    // The address is stored in Branches itself, keyed by the branch's Id through
                    // BranchEntityId. That allows one address per branch and needs no join to read
                    // it.
                    b.OwnsOne("ElvoRo.Entities.SubEntities.Address", "Address", b1 =>
                        {
                            b1.Property<Guid>("BranchEntityId")
                                .HasColumnType("TEXT");

                            b1.Property<string>("City")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Country")
                                .HasColumnType("TEXT");

                            b1.Property<string>("StreetAndNo")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Zip")
                                .HasColumnType("TEXT");

                            b1.HasKey("BranchEntityId");

                            b1.ToTable("Branches");

                            b1.WithOwner()
                                .HasForeignKey("BranchEntityId");
                        });

                    // Branch communication uses the EnterpriseCommunication type, with a single
                    // Telephone and a Url. Customers use a different type with three phone fields.
                    b.OwnsOne("ElvoRo.Entities.SubEntities.EnterpriseCommunication", "Communication", b1 =>
                        {
                            b1.Property<Guid>("BranchEntityId")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Email")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Telephone")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Url")
                                .HasColumnType("TEXT");

                            b1.HasKey("BranchEntityId");

                            b1.ToTable("Branches");

                            b1.WithOwner()
                                .HasForeignKey("BranchEntityId");
                        });

                    // Opening hours are a collection, so they need their own table keyed by
                    // (BranchEntityId, Id). From and To are full DateTime values, so a date part
                    // is stored along with the time. DayOfWeek is a plain int.
                    b.OwnsMany("ElvoRo.Entities.SubEntities.OpeningHours", "OpeningHours", b1 =>
                        {
                            b1.Property<Guid>("BranchEntityId")
                                .HasColumnType("TEXT");

                            b1.Property<Guid>("Id")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("TEXT");

                            b1.Property<int>("DayOfWeek")
                                .HasColumnType("INTEGER");

                            b1.Property<DateTime>("From")
                                .HasColumnType("TEXT");

                            b1.Property<DateTime>("To")
                                .HasColumnType("TEXT");

                            b1.HasKey("BranchEntityId", "Id");

                            b1.ToTable("OpeningHours");

                            b1.WithOwner()
                                .HasForeignKey("BranchEntityId");
                        });

                    // Required: EF creates an Address for every branch it loads, even when all
                    // address columns are NULL, instead of leaving the navigation null.
                    // Communication below is marked the same way.
                    b.Navigation("Address")
                        .IsRequired();

                    b.Navigation("Communication")
                        .IsRequired();

                    // OpeningHours is not marked required; a branch may have no rows in the
                    // OpeningHours table.
                    b.Navigation("OpeningHours");
                });

            modelBuilder.Entity("ElvoRo.Entities.CustomerConfigurationEntity", b =>
                {
                    // Each configuration owns its devices in the Device table, keyed by
                    // (CustomerConfigurationEntityId, Id). Idiom, Platform and Type are plain
                    // ints, and the remaining fields are text.
                    b.OwnsMany("ElvoRo.Entities.SubEntities.Device", "Devices", b1 =>
                        {
                            b1.Property<Guid>("CustomerConfigurationEntityId")
                                .HasColumnType("TEXT");

                            b1.Property<Guid>("Id")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("TEXT");

                            b1.Property<int>("Idiom")
                                .HasColumnType("INTEGER");

                            b1.Property<string>("Manufacturer")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Model")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Name")
                                .HasColumnType("TEXT");

                            b1.Property<string>("NotificationToken")
                                .HasColumnType("TEXT");

                            b1.Property<string>("OSVersion")
                                .HasColumnType("TEXT");

                            b1.Property<int>("Platform")
                                .HasColumnType("INTEGER");

                            b1.Property<int>("Type")
                                .HasColumnType("INTEGER");

                            b1.HasKey("CustomerConfigurationEntityId", "Id");

                            b1.ToTable("Device");

                            b1.WithOwner()
                                .HasForeignKey("CustomerConfigurationEntityId");
                        });

                    b.Navigation("Devices");
                });

            modelBuilder.Entity("ElvoRo.Entities.CustomerEntity", b =>
                {
                    // Customer address shares the Customers table, keyed by the customer's Id,
                    // with the same four text fields as the branch and doctor addresses.
                    b.OwnsOne("ElvoRo.Entities.SubEntities.Address", "Address", b1 =>
                        {
                            b1.Property<Guid>("CustomerEntityId")
                                .HasColumnType("TEXT");

                            b1.Property<string>("City")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Country")
                                .HasColumnType("TEXT");

                            b1.Property<string>("StreetAndNo")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Zip")
                                .HasColumnType("TEXT");

                            b1.HasKey("CustomerEntityId");

                            b1.ToTable("Customers");

                            b1.WithOwner()
                                .HasForeignKey("CustomerEntityId");
                        });

                    // CustomerCommunication holds Email and three phone numbers (home, mobile,
                    // work), all optional text, stored in Customers.
                    b.OwnsOne("ElvoRo.Entities.SubEntities.CustomerCommunication", "Communication", b1 =>
                        {
                            b1.Property<Guid>("CustomerEntityId")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Email")
                                .HasColumnType("TEXT");

                            b1.Property<string>("TelephoneHome")
                                .HasColumnType("TEXT");

                            b1.Property<string>("TelephoneMobile")
                                .HasColumnType("TEXT");

                            b1.Property<string>("TelephoneWork")
                                .HasColumnType("TEXT");

                            b1.HasKey("CustomerEntityId");

                            b1.ToTable("Customers");

                            b1.WithOwner()
                                .HasForeignKey("CustomerEntityId");
                        });

                    // This is the collection whose key Up changes. Rows in CustomerDoctor are
                    // keyed by (CustomerEntityId, Id), matching the key Up adds. Nothing prevents
                    // the same DoctorId from appearing in several rows, for one customer or for
                    // different ones.
                    b.OwnsMany("ElvoRo.Entities.SubEntities.CustomerDoctor", "Doctors", b1 =>
                        {
                            b1.Property<Guid>("CustomerEntityId")
                                .HasColumnType("TEXT");

                            b1.Property<Guid>("Id")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("TEXT");

                            // DoctorId is a plain Guid. No relationship to DoctorEntity is
                            // declared, so the database does not check that the doctor exists.
                            b1.Property<Guid>("DoctorId")
                                .HasColumnType("TEXT");

                            b1.Property<int>("DoctorType")
                                .HasColumnType("INTEGER");

                            b1.HasKey("CustomerEntityId", "Id");

                            b1.ToTable("CustomerDoctor");

                            // As an owned collection, these rows belong to their customer:
                            // deleting a customer through EF also removes its CustomerDoctor rows.
                            b1.WithOwner()
                                .HasForeignKey("CustomerEntityId");
                        });

                    // Address and Communication are required, as for branches, so a loaded
                    // customer always has both objects even when their columns are NULL.
                    b.Navigation("Address")
                        .IsRequired();

                    b.Navigation("Communication")
                        .IsRequired();

                    // Doctors is not marked required; a customer may have no rows in
                    // CustomerDoctor.
                    b.Navigation("Doctors");
                });

            modelBuilder.Entity("ElvoRo.Entities.CustomerMessageListEntity", b =>
                {
                    // The owned type's namespace is ElvoRo.SubEntities, unlike the
                    // ElvoRo.Entities.SubEntities used elsewhere, and it is kept exactly as
                    // written. Each info row is keyed by (CustomerMessageListEntityId, Id).
                    // MessageId is a plain Guid with no declared relationship to Messages.
                    b.OwnsMany("ElvoRo.SubEntities.CustomerMessageInfo", "MessagesInfos", b1 =>
                        {
                            b1.Property<Guid>("CustomerMessageListEntityId")
                                .HasColumnType("TEXT");

                            b1.Property<Guid>("Id")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("TEXT");

                            b1.Property<bool>("IsDeleted")
                                .HasColumnType("INTEGER");

                            // IsReadAt is a nullable DateTime despite its name, while ReceiveAt is
                            // required and IsDeleted is a bool.
                            b1.Property<DateTime?>("IsReadAt")
                                .HasColumnType("TEXT");

                            b1.Property<Guid>("MessageId")
                                .HasColumnType("TEXT");

                            b1.Property<DateTime>("ReceiveAt")
                                .HasColumnType("TEXT");

                            b1.HasKey("CustomerMessageListEntityId", "Id");

                            b1.ToTable("CustomerMessageInfo");

                            b1.WithOwner()
                                .HasForeignKey("CustomerMessageListEntityId");
                        });

                    b.Navigation("MessagesInfos");
                });

            modelBuilder.Entity("ElvoRo.Entities.DoctorEntity", b =>
                {
                    // Doctor address and communication mirror the branch mapping: both are stored
                    // in Doctors and keyed by DoctorEntityId.
                    b.OwnsOne("ElvoRo.Entities.SubEntities.Address", "Address", b1 =>
                        {
                            b1.Property<Guid>("DoctorEntityId")
                                .HasColumnType("TEXT");

                            b1.Property<string>("City")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Country")
                                .HasColumnType("TEXT");

                            b1.Property<string>("StreetAndNo")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Zip")
                                .HasColumnType("TEXT");

                            b1.HasKey("DoctorEntityId");

                            b1.ToTable("Doctors");

                            b1.WithOwner()
                                .HasForeignKey("DoctorEntityId");
                        });

                    b.OwnsOne("ElvoRo.Entities.SubEntities.EnterpriseCommunication", "Communication", b1 =>
                        {
                            b1.Property<Guid>("DoctorEntityId")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Email")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Telephone")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Url")
                                .HasColumnType("TEXT");

                            b1.HasKey("DoctorEntityId");

                            b1.ToTable("Doctors");

                            b1.WithOwner()
                                .HasForeignKey("DoctorEntityId");
                        });

                    // Both owned values are required, so a loaded doctor always has an Address and
                    // a Communication object. Unlike branches and customers, no owned collection
                    // is declared for doctors.
                    b.Navigation("Address")
                        .IsRequired();

                    b.Navigation("Communication")
                        .IsRequired();
                });

            modelBuilder.Entity("ElvoRo.Entities.EO.ContactLensEntity", b =>
                {
                    // ContactLens rows cascade with their list: deleting a ContactLensList deletes
                    // the lenses whose ContactLensListEntityId points to it.
                    b.HasOne("ElvoRo.Entities.EO.ContactLensListEntity", null)
                        .WithMany("EntityList")
                        .HasForeignKey("ContactLensListEntityId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ElvoRo.Entities.EO.GlassesEntity", b =>
                {
                    // Same cascade pattern for glasses and their list.
                    b.HasOne("ElvoRo.Entities.EO.GlassesListEntity", null)
                        .WithMany("EntityList")
                        .HasForeignKey("GlassesListEntityId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ElvoRo.Entities.Entities.OrderEntity", b =>
                {
                    // Same cascade pattern for orders and their list.
                    b.HasOne("ElvoRo.Entities.Entities.OrderListEntity", null)
                        .WithMany("EntityList")
                        .HasForeignKey("OrderListEntityId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ElvoRo.Entities.HearingSystemEntity", b =>
                {
                    // Same cascade pattern for hearing systems and their list.
                    b.HasOne("ElvoRo.Entities.HearingSystemListEntity", null)
                        .WithMany("EntityList")
                        .HasForeignKey("HearingSystemListEntityId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            modelBuilder.Entity("ElvoRo.Entities.MessageEntity", b =>
                {
                    // A message can be deleted through either list: removing its branch list or
                    // its customer list deletes it, whichever of its two keys is set.
                    b.HasOne("ElvoRo.Entities.BranchMessageListEntity", null)
                        .WithMany("EntityList")
                        .HasForeignKey("BranchMessageListEntityId")
                        .OnDelete(DeleteBehavior.Cascade);

                    b.HasOne("ElvoRo.Entities.CustomerMessageListEntity", null)
                        .WithMany("EntityList")
                        .HasForeignKey("CustomerMessageListEntityId")
                        .OnDelete(DeleteBehavior.Cascade);
                });

            // These closing entries declare the EntityList collection on each list type, the
            // principal side of the relationships above, so a list can reach its rows through that
            // navigation.
            modelBuilder.Entity("ElvoRo.Entities.AppointmentListEntity", b =>
                {
                    b.Navigation("EntityList");
                });

            modelBuilder.Entity("ElvoRo.Entities.AudiogramListEntity", b =>
                {
                    b.Navigation("EntityList");
                });

            modelBuilder.Entity("ElvoRo.Entities.BranchMessageListEntity", b =>
                {
                    b.Navigation("EntityList");
                });

            // CustomerMessageListEntity ends up with two collections: MessagesInfos, an owned
            // collection, and EntityList, which holds the Messages rows linked by
            // CustomerMessageListEntityId.
            modelBuilder.Entity("ElvoRo.Entities.CustomerMessageListEntity", b =>
                {
                    b.Navigation("EntityList");
                });

            modelBuilder.Entity("ElvoRo.Entities.EO.ContactLensListEntity", b =>
                {
                    b.Navigation("EntityList");
                });

            modelBuilder.Entity("ElvoRo.Entities.EO.GlassesListEntity", b =>
                {
                    b.Navigation("EntityList");
                });

            modelBuilder.Entity("ElvoRo.Entities.Entities.OrderListEntity", b =>
                {
                    b.Navigation("EntityList");
                });

            // HearingSystemListEntity is the last list. Every list type named in a HasOne
            // relationship above gets its EntityList navigation in this section.
            modelBuilder.Entity("ElvoRo.Entities.HearingSystemListEntity", b =>
                {
                    b.Navigation("EntityList");
                });
#pragma warning restore 612, 618
        }
    }
}
