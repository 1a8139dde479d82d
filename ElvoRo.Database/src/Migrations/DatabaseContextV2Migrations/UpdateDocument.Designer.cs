using ElvoRo.Database.V2;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace ElvoRo.Migrations.DatabaseContextV2Migrations
{
    [DbContext(typeof(DatabaseContextV2))]
    [Migration("20240902150528_UpdateDocument")]
    partial class UpdateDocument
    {
        /// <inheritdoc />
        protected override void BuildTargetModel(ModelBuilder modelBuilder)
        {
#pragma warning disable 612, 618
            modelBuilder.HasAnnotation("ProductVersion", "8.0.8");

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.AppointmentEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<bool>("AllDay")
                        .HasColumnType("INTEGER");

                    b.Property<Guid>("BranchId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("End")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Start")
                        .HasColumnType("TEXT");

                    b.Property<string>("Title")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Appointments");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.AudiogramEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("MeasuredOn")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Audiograms");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.BranchEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<int>("AppointmentType")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<string>("MakeAppointmentUrl")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Branches");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.ContactLensEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("BoughtAt")
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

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

                    b.Property<double?>("RefLeftAdd")
                        .HasColumnType("REAL");

                    b.Property<int?>("RefLeftAxis")
                        .HasColumnType("INTEGER");

                    b.Property<double>("RefLeftBaseCurve1")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefLeftBaseCurve2")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefLeftCyl")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefLeftDiameter")
                        .HasColumnType("REAL");

                    b.Property<double>("RefLeftSph")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefRightAdd")
                        .HasColumnType("REAL");

                    b.Property<int?>("RefRightAxis")
                        .HasColumnType("INTEGER");

                    b.Property<double>("RefRightBaseCurve1")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefRightBaseCurve2")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefRightCyl")
                        .HasColumnType("REAL");

                    b.Property<double?>("RefRightDiameter")
                        .HasColumnType("REAL");

                    b.Property<double>("RefRightSph")
                        .HasColumnType("REAL");

                    b.Property<string>("Seller")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("ContactLens");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.CustomerConfigurationEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid>("CustomerId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsPrivacyPolicyAgreed")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Pin")
                        .HasColumnType("TEXT");

                    b.Property<string>("RegistrationToken")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("CustomerConfigurations");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.CustomerEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("Birthday")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("BranchId")
                        .HasColumnType("TEXT");

                    b.Property<string>("ExternalCustomerNumber")
                        .HasColumnType("TEXT");

                    b.Property<string>("FirstName")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("FirstVisit")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<string>("LastName")
                        .HasColumnType("TEXT");

                    b.Property<string>("Salutation")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Title")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Customers");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.DeviceEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<int>("Idiom")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Manufacturer")
                        .HasColumnType("TEXT");

                    b.Property<string>("Model")
                        .HasColumnType("TEXT");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<string>("NotificationToken")
                        .HasColumnType("TEXT");

                    b.Property<string>("OSVersion")
                        .HasColumnType("TEXT");

                    b.Property<int>("Platform")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Type")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Devices");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.DoctorEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Doctors");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.DocumentMetadataEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("AvailableUntil")
                        .HasColumnType("TEXT");

                    b.Property<string>("Category")
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<string>("Extension")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("FileDate")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<Guid>("ReferenceId")
                        .HasColumnType("TEXT");

                    b.Property<int>("ReferenceType")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<long?>("Size")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("UploadAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("documentMetadata");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.EnterpriseEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<string>("AvailableFeatures")
                        .HasColumnType("TEXT");

                    b.Property<string>("ButtonAndIconColorCode")
                        .HasColumnType("TEXT");

                    b.Property<string>("HeaderTitleBackgroundColorCode")
                        .HasColumnType("TEXT");

                    b.Property<byte[]>("Image")
                        .HasColumnType("BLOB");

                    b.Property<int?>("ImageType")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Enterprises");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.GlassesEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("BoughtAt")
                        .HasColumnType("TEXT");

                    b.Property<string>("FrameDescription")
                        .HasColumnType("TEXT");

                    b.Property<string>("GlassesDescription")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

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

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<string>("TrafficSuitability")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Glasses");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.HearingSystemEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<string>("BatteryType")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("BoughtAt")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("GuaranteeUntil")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Name")
                        .HasColumnType("TEXT");

                    b.Property<string>("ProductNumber")
                        .HasColumnType("TEXT");

                    b.Property<string>("SerialNumber")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<int>("Side")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("HearingSystems");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.LoginEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Pin")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Logins");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.MessageEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<string>("Content")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDeletedFromCustomer")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("NewsletterId")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("ReadFromCustomerAt")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("ReceivedFromCustomerAt")
                        .HasColumnType("TEXT");

                    b.Property<int>("RecipientType")
                        .HasColumnType("INTEGER");

                    b.Property<Guid?>("ReplyOnMessageId")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Subject")
                        .IsRequired()
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Messages");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.OrderEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("CreatedAt")
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsCompleted")
                        .HasColumnType("INTEGER");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<string>("OrderNumber")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime?>("StatusDate")
                        .HasColumnType("TEXT");

                    b.Property<int?>("StatusIcon")
                        .HasColumnType("INTEGER");

                    b.Property<string>("StatusNote")
                        .HasColumnType("TEXT");

                    b.Property<string>("StatusText")
                        .HasColumnType("TEXT");

                    b.Property<string>("Title")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Orders");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.ServiceplanEntityV2", b =>
                {
                    b.Property<Guid>("Id")
                        .ValueGeneratedOnAdd()
                        .HasColumnType("TEXT");

                    b.Property<Guid?>("AppointmentId")
                        .HasColumnType("TEXT");

                    b.Property<int>("AppointmentType")
                        .HasColumnType("INTEGER");

                    b.Property<string>("Category")
                        .HasColumnType("TEXT");

                    b.Property<string>("Description")
                        .HasColumnType("TEXT");

                    b.Property<DateTime?>("DoneDate")
                        .HasColumnType("TEXT");

                    b.Property<string>("Duration")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("End")
                        .HasColumnType("TEXT");

                    b.Property<bool>("IsDeleted")
                        .HasColumnType("INTEGER");

                    b.Property<string>("MakeAppointmentUrl")
                        .HasColumnType("TEXT");

                    b.Property<string>("PeriodDescription")
                        .HasColumnType("TEXT");

                    b.Property<bool>("ShouldSync")
                        .HasColumnType("INTEGER");

                    b.Property<DateTime>("Start")
                        .HasColumnType("TEXT");

                    b.Property<string>("StateColor")
                        .HasColumnType("TEXT");

                    b.Property<string>("StateComment")
                        .HasColumnType("TEXT");

                    b.Property<string>("Title")
                        .HasColumnType("TEXT");

                    b.Property<DateTime>("UpdatedFromServerAt")
                        .HasColumnType("TEXT");

                    b.HasKey("Id");

                    b.ToTable("Serviceplans");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.AudiogramEntityV2", b =>
                {
                    b.OwnsMany("ElvoRo.Database.V2.Entities.SubEntities.Measurement", "Measurements", b1 =>
                        {
                            b1.Property<Guid>("AudiogramEntityV2Id")
                                .HasColumnType("TEXT");

                            b1.Property<Guid>("Id")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("TEXT");

                            b1.Property<int>("Side")
                                .HasColumnType("INTEGER");

                            b1.Property<int>("Type")
                                .HasColumnType("INTEGER");

                            b1.HasKey("AudiogramEntityV2Id", "Id");

                            b1.ToTable("Measurement");

                            b1.WithOwner()
                                .HasForeignKey("AudiogramEntityV2Id");

                            b1.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.Frequency", "Hz1000", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityV2Id")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityV2Id", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityV2Id", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.Frequency", "Hz12000", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityV2Id")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityV2Id", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityV2Id", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.Frequency", "Hz125", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityV2Id")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityV2Id", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityV2Id", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.Frequency", "Hz1500", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityV2Id")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityV2Id", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityV2Id", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.Frequency", "Hz2000", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityV2Id")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityV2Id", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityV2Id", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.Frequency", "Hz250", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityV2Id")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityV2Id", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityV2Id", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.Frequency", "Hz3000", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityV2Id")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityV2Id", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityV2Id", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.Frequency", "Hz4000", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityV2Id")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityV2Id", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityV2Id", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.Frequency", "Hz500", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityV2Id")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityV2Id", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityV2Id", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.Frequency", "Hz6000", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityV2Id")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityV2Id", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityV2Id", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.Frequency", "Hz750", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityV2Id")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityV2Id", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityV2Id", "MeasurementId");
                                });

                            b1.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.Frequency", "Hz8000", b2 =>
                                {
                                    b2.Property<Guid>("MeasurementAudiogramEntityV2Id")
                                        .HasColumnType("TEXT");

                                    b2.Property<Guid>("MeasurementId")
                                        .HasColumnType("TEXT");

                                    b2.Property<int>("PointType")
                                        .HasColumnType("INTEGER");

                                    b2.Property<int>("dB")
                                        .HasColumnType("INTEGER");

                                    b2.HasKey("MeasurementAudiogramEntityV2Id", "MeasurementId");

                                    b2.ToTable("Measurement");

                                    b2.WithOwner()
                                        .HasForeignKey("MeasurementAudiogramEntityV2Id", "MeasurementId");
                                });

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

                    b.Navigation("Measurements");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.BranchEntityV2", b =>
                {
                    b.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.Address", "Address", b1 =>
                        {
                            b1.Property<Guid>("BranchEntityV2Id")
                                .HasColumnType("TEXT");

                            b1.Property<string>("City")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Country")
                                .HasColumnType("TEXT");

                            b1.Property<string>("StreetAndNo")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Zip")
                                .HasColumnType("TEXT");

                            b1.HasKey("BranchEntityV2Id");

                            b1.ToTable("Branches");

                            b1.WithOwner()
                                .HasForeignKey("BranchEntityV2Id");
                        });

                    b.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.EnterpriseCommunication", "Communication", b1 =>
                        {
                            b1.Property<Guid>("BranchEntityV2Id")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Email")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Telephone")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Url")
                                .HasColumnType("TEXT");

                            b1.HasKey("BranchEntityV2Id");

                            b1.ToTable("Branches");

                            b1.WithOwner()
                                .HasForeignKey("BranchEntityV2Id");
                        });

                    b.OwnsMany("ElvoRo.Database.V2.Entities.SubEntities.OpeningHours", "OpeningHours", b1 =>
                        {
                            b1.Property<Guid>("BranchEntityV2Id")
                                .HasColumnType("TEXT");

                            b1.Property<Guid>("Id")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("TEXT");

                            b1.Property<int>("DayOfWeek")
                                .HasColumnType("INTEGER");

                            b1.Property<string>("From")
                                .HasColumnType("TEXT");

                            b1.Property<string>("To")
                                .HasColumnType("TEXT");

                            b1.HasKey("BranchEntityV2Id", "Id");

                            b1.ToTable("OpeningHours");

                            b1.WithOwner()
                                .HasForeignKey("BranchEntityV2Id");
                        });

                    b.Navigation("Address")
                        .IsRequired();

                    b.Navigation("Communication")
                        .IsRequired();

                    b.Navigation("OpeningHours");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.CustomerEntityV2", b =>
                {
                    b.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.Address", "Address", b1 =>
                        {
                            b1.Property<Guid>("CustomerEntityV2Id")
                                .HasColumnType("TEXT");

                            b1.Property<string>("City")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Country")
                                .HasColumnType("TEXT");

                            b1.Property<string>("StreetAndNo")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Zip")
                                .HasColumnType("TEXT");

                            b1.HasKey("CustomerEntityV2Id");

                            b1.ToTable("Customers");

                            b1.WithOwner()
                                .HasForeignKey("CustomerEntityV2Id");
                        });

                    b.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.CustomerCommunication", "Communication", b1 =>
                        {
                            b1.Property<Guid>("CustomerEntityV2Id")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Email")
                                .HasColumnType("TEXT");

                            b1.Property<string>("TelephoneHome")
                                .HasColumnType("TEXT");

                            b1.Property<string>("TelephoneMobile")
                                .HasColumnType("TEXT");

                            b1.Property<string>("TelephoneWork")
                                .HasColumnType("TEXT");

                            b1.HasKey("CustomerEntityV2Id");

                            b1.ToTable("Customers");

                            b1.WithOwner()
                                .HasForeignKey("CustomerEntityV2Id");
                        });

                    b.OwnsMany("ElvoRo.Database.V2.Entities.SubEntities.CustomerDoctor", "Doctors", b1 =>
                        {
                            b1.Property<Guid>("CustomerEntityV2Id")
                                .HasColumnType("TEXT");

                            b1.Property<Guid>("Id")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("TEXT");

                            b1.Property<Guid>("DoctorId")
                                .HasColumnType("TEXT");

                            b1.Property<int>("DoctorType")
                                .HasColumnType("INTEGER");

                            b1.HasKey("CustomerEntityV2Id", "Id");

                            b1.ToTable("CustomerDoctor");

                            b1.WithOwner()
                                .HasForeignKey("CustomerEntityV2Id");
                        });

                    b.Navigation("Address")
                        .IsRequired();

                    b.Navigation("Communication")
                        .IsRequired();

                    b.Navigation("Doctors");
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.DoctorEntityV2", b =>
                {
                    b.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.Address", "Address", b1 =>
                        {
                            b1.Property<Guid>("DoctorEntityV2Id")
                                .HasColumnType("TEXT");

                            b1.Property<string>("City")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Country")
                                .HasColumnType("TEXT");

                            b1.Property<string>("StreetAndNo")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Zip")
                                .HasColumnType("TEXT");

                            b1.HasKey("DoctorEntityV2Id");

                            b1.ToTable("Doctors");

                            b1.WithOwner()
                                .HasForeignKey("DoctorEntityV2Id");
                        });

                    b.OwnsOne("ElvoRo.Database.V2.Entities.SubEntities.EnterpriseCommunication", "Communication", b1 =>
                        {
                            b1.Property<Guid>("DoctorEntityV2Id")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Email")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Telephone")
                                .HasColumnType("TEXT");

                            b1.Property<string>("Url")
                                .HasColumnType("TEXT");

                            b1.HasKey("DoctorEntityV2Id");

                            b1.ToTable("Doctors");

                            b1.WithOwner()
                                .HasForeignKey("DoctorEntityV2Id");
                        });

                    b.Navigation("Address")
                        .IsRequired();

                    b.Navigation("Communication")
                        .IsRequired();
                });

            modelBuilder.Entity("ElvoRo.Database.V2.Entities.MessageEntityV2", b =>
                {
                    b.OwnsMany("ElvoRo.Database.V2.Entities.SubEntities.MessageAttachment", "Attachments", b1 =>
                        {
                            b1.Property<Guid>("MessageEntityV2Id")
                                .HasColumnType("TEXT");

                            b1.Property<Guid>("Id")
                                .ValueGeneratedOnAdd()
                                .HasColumnType("TEXT");

                            b1.Property<string>("Name")
                                .HasColumnType("TEXT");

                            b1.HasKey("MessageEntityV2Id", "Id");

                            b1.ToTable("MessageAttachment");

                            b1.WithOwner()
                                .HasForeignKey("MessageEntityV2Id");
                        });

                    b.Navigation("Attachments");
                });
#pragma warning restore 612, 618
        }
    }
}
