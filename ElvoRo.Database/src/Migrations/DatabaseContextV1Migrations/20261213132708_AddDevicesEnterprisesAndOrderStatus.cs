/*
 * Moves the V1 database schema forward in Up and back in Down, each as an ordered list of
 * MigrationBuilder steps. Up replaces the Device table, which is keyed by configuration and device
 * id, with Devices, which is keyed by Id alone. It also adds the Enterprises table, reshapes
 * Orders around a title and status fields, and changes columns of ContactLens and Messages. Down
 * undoes each step, but columns and tables that Up dropped come back empty or holding only their
 * defaults, because their data is not kept anywhere.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ElvoRo.Migrations.DatabaseContextV1Migrations
{
    /// <inheritdoc />
    public partial class AddDevicesEnterprisesAndOrderStatus : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // The old Device table and its rows are dropped outright; Devices, created further
            // down, starts empty, so no device rows are carried across.
            migrationBuilder.DropTable(
                name: "Device");

            // ProductType and ProductId leave Orders together with their values; Down re-adds both
            // columns with defaults only.
            migrationBuilder.DropColumn(
                name: "ProductType",
                table: "Orders");

            // A rename keeps the stored values, so each order's former State value now stands
            // under IsCompleted.
            migrationBuilder.RenameColumn(
                name: "State",
                table: "Orders",
                newName: "IsCompleted");

            migrationBuilder.DropColumn(
                name: "ProductId",
                table: "Orders");

            // Title and the four Status columns are nullable, so existing orders get NULL in them
            // and no default is needed.
            migrationBuilder.AddColumn<string>(
                name: "Title",
                table: "Orders",
                type: "TEXT",
                nullable: true);

            // The renamed diameter columns keep their values; Down renames them back.
            migrationBuilder.RenameColumn(
                name: "RefRightDiamter",
                table: "ContactLens",
                newName: "RefRightDiameter");

            migrationBuilder.RenameColumn(
                name: "RefLeftDiamter",
                table: "ContactLens",
                newName: "RefLeftDiameter");

            migrationBuilder.AddColumn<DateTime>(
                name: "StatusDate",
                table: "Orders",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<int>(
                name: "StatusIcon",
                table: "Orders",
                type: "INTEGER",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "StatusNote",
                table: "Orders",
                type: "TEXT",
                nullable: true);

            migrationBuilder.AddColumn<string>(
                name: "StatusText",
                table: "Orders",
                type: "TEXT",
                nullable: true);

            // Subject becomes required, and the empty-string default is what the column takes
            // where no value is given; EF Core applies such a column change on SQLite by
            // rebuilding the table.
            migrationBuilder.AlterColumn<string>(
                name: "Subject",
                table: "Messages",
                type: "TEXT",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "TEXT",
                oldNullable: true);

            // Content goes through the same change as Subject.
            migrationBuilder.AlterColumn<string>(
                name: "Content",
                table: "Messages",
                type: "TEXT",
                nullable: false,
                defaultValue: "",
                oldClrType: typeof(string),
                oldType: "TEXT",
                oldNullable: true);

            // ExternalCustomerNumber is nullable, so existing customers get NULL.
            migrationBuilder.AddColumn<string>(
                name: "ExternalCustomerNumber",
                table: "Customers",
                type: "TEXT",
                nullable: true);

            // Both last-replacement dates become optional, so a lens can be stored without one;
            // Down makes them required again.
            migrationBuilder.AlterColumn<DateTime>(
                name: "LensRightLastReplacement",
                table: "ContactLens",
                type: "TEXT",
                nullable: true,
                oldClrType: typeof(DateTime),
                oldType: "TEXT");

            migrationBuilder.AlterColumn<DateTime>(
                name: "LensLeftLastReplacement",
                table: "ContactLens",
                type: "TEXT",
                nullable: true,
                oldClrType: typeof(DateTime),
                oldType: "TEXT");

            // BaseCurve1 is required on each side, so existing ContactLens rows get 0.0, while
            // BaseCurve2 on each side is optional and stays NULL.
            migrationBuilder.AddColumn<double>(
                name: "RefLeftBaseCurve1",
                table: "ContactLens",
                type: "REAL",
                nullable: false,
                defaultValue: 0.0);

            migrationBuilder.AddColumn<double>(
                name: "RefLeftBaseCurve2",
                table: "ContactLens",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "RefRightBaseCurve2",
                table: "ContactLens",
                type: "REAL",
                nullable: true);

            migrationBuilder.AddColumn<double>(
                name: "RefRightBaseCurve1",
                table: "ContactLens",
                type: "REAL",
                nullable: false,
                defaultValue: 0.0);

            // Devices holds one row per device, keyed by Id alone. CustomerId is a plain required
            // column without a foreign key, and the link to CustomerConfigurations is the optional
            // CustomerConfigurationEntityId.
            migrationBuilder.CreateTable(
                name: "Devices",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerId = table.Column<Guid>(type: "TEXT", nullable: false),
                    RegistrationAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    LastAccessAt = table.Column<DateTime>(type: "TEXT", nullable: false),
                    Name = table.Column<string>(type: "TEXT", nullable: true),
                    Manufacturer = table.Column<string>(type: "TEXT", nullable: true),
                    Model = table.Column<string>(type: "TEXT", nullable: true),
                    OSVersion = table.Column<string>(type: "TEXT", nullable: true),
                    Platform = table.Column<int>(type: "INTEGER", nullable: false),
                    Idiom = table.Column<int>(type: "INTEGER", nullable: false),
                    Type = table.Column<int>(type: "INTEGER", nullable: false),
                    NotificationToken = table.Column<string>(type: "TEXT", nullable: true),
                    CustomerConfigurationEntityId = table.Column<Guid>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Devices", x => x.Id);
                    // With Cascade, deleting a customer configuration deletes the devices that
                    // point to it; devices whose CustomerConfigurationEntityId is NULL are not
                    // affected.
                    table.ForeignKey(
                        name: "FK_Devices_CustomerConfigurations_CustomerConfigurationEntityId",
                        column: x => x.CustomerConfigurationEntityId,
                        principalTable: "CustomerConfigurations",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // Enterprises has no foreign key. Its bool columns are stored as INTEGER, and
            // ShouldSync, IsDeleted and ServerIndex are required, so every row needs values for
            // them.
            migrationBuilder.CreateTable(
                name: "Enterprises",
                columns: table => new
                {
                    Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    CustomerNumber = table.Column<string>(type: "TEXT", nullable: true),
                    Image = table.Column<byte[]>(type: "BLOB", nullable: true),
                    ImageType = table.Column<int>(type: "INTEGER", nullable: true),
                    ShouldSync = table.Column<bool>(type: "INTEGER", nullable: false),
                    IsDeleted = table.Column<bool>(type: "INTEGER", nullable: false),
                    ServerIndex = table.Column<int>(type: "INTEGER", nullable: false),
                    ButtonAndIconColorCode = table.Column<string>(type: "TEXT", nullable: true),
                    HeaderTitleBackgroundColorCode = table.Column<string>(type: "TEXT", nullable: true)
                },
                constraints: table =>
                {
                    table.PrimaryKey("PK_Enterprises", x => x.Id);
                });

            // The index on the foreign key column is created after Devices, because it needs that
            // table to exist; dropping Devices in Down removes the index along with the table.
            migrationBuilder.CreateIndex(
                name: "IX_Devices_CustomerConfigurationEntityId",
                table: "Devices",
                column: "CustomerConfigurationEntityId");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Down drops the two new tables first, and all their rows are lost.
            migrationBuilder.DropTable(
                name: "Devices");

            migrationBuilder.DropTable(
                name: "Enterprises");

            // Each column that Up added is dropped again, together with its values.
            migrationBuilder.DropColumn(
                name: "StatusDate",
                table: "Orders");

            migrationBuilder.DropColumn(
                name: "StatusIcon",
                table: "Orders");

            migrationBuilder.DropColumn(
                name: "StatusNote",
                table: "Orders");

            migrationBuilder.DropColumn(
                name: "StatusText",
                table: "Orders");

            migrationBuilder.DropColumn(
                name: "ExternalCustomerNumber",
                table: "Customers");

            migrationBuilder.DropColumn(
                name: "RefLeftBaseCurve1",
                table: "ContactLens");

            migrationBuilder.DropColumn(
                name: "RefLeftBaseCurve2",
                table: "ContactLens");

            migrationBuilder.DropColumn(
                name: "RefRightBaseCurve2",
                table: "ContactLens");

            migrationBuilder.DropColumn(
                name: "RefRightBaseCurve1",
                table: "ContactLens");

            migrationBuilder.DropColumn(
                name: "Title",
                table: "Orders");

            // ProductId comes back as a nullable Guid column, so existing orders get NULL rather
            // than the values Up dropped.
            migrationBuilder.AddColumn<Guid>(
                name: "ProductId",
                table: "Orders",
                type: "TEXT",
                nullable: true);

            // Renaming back keeps the values, so the values held under IsCompleted return under
            // State.
            migrationBuilder.RenameColumn(
                name: "IsCompleted",
                table: "Orders",
                newName: "State");

            migrationBuilder.RenameColumn(
                name: "RefRightDiameter",
                table: "ContactLens",
                newName: "RefRightDiamter");

            migrationBuilder.RenameColumn(
                name: "RefLeftDiameter",
                table: "ContactLens",
                newName: "RefLeftDiamter");

            // ProductType comes back as a required column, with 0 in every existing order.
            migrationBuilder.AddColumn<int>(
                name: "ProductType",
                table: "Orders",
                type: "INTEGER",
                nullable: false,
                defaultValue: 0);

            // Subject and Content become optional again; values stored while they were required
            // stay as they are.
            migrationBuilder.AlterColumn<string>(
                name: "Subject",
                table: "Messages",
                type: "TEXT",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "TEXT");

            migrationBuilder.AlterColumn<string>(
                name: "Content",
                table: "Messages",
                type: "TEXT",
                nullable: true,
                oldClrType: typeof(string),
                oldType: "TEXT");

            // The replacement dates become required again, with DateTime.MinValue as the default
            // where no value is given.
            migrationBuilder.AlterColumn<DateTime>(
                name: "LensRightLastReplacement",
                table: "ContactLens",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified),
                oldClrType: typeof(DateTime),
                oldType: "TEXT",
                oldNullable: true);

            migrationBuilder.AlterColumn<DateTime>(
                name: "LensLeftLastReplacement",
                table: "ContactLens",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified),
                oldClrType: typeof(DateTime),
                oldType: "TEXT",
                oldNullable: true);

            // The old Device table is recreated empty; the rows that were in Devices are not
            // copied back.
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
                    // The composite key lets the same device Id appear once under each
                    // configuration.
                    table.PrimaryKey("PK_Device", x => new { x.CustomerConfigurationEntityId, x.Id });
                    // Here the configuration link is required and part of the key, so each device
                    // row belongs to exactly one configuration and is deleted with it.
                    table.ForeignKey(
                        name: "FK_Device_CustomerConfigurations_CustomerConfigurationEntityId",
                        column: x => x.CustomerConfigurationEntityId,
                        principalTable: "CustomerConfigurations",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });
        }
    }
}
