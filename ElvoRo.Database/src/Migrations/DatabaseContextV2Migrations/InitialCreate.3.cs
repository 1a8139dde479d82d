/*
 * Creates the Measurement table for the SQLite store, where each row belongs to one row of the
 * Audiograms table and holds the readings for a single Frequency. Every reading appears as a
 * nullable value, processor byte and timestamp triple, for left and right sides across the Air,
 * Masking, Bc, BcMasking, Ucb and UcbMasking groups. The table's foreign key needs Audiograms,
 * with its Id column, to exist already when Up runs. Down reverses Up by dropping the table.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ElvoRo.Migrations.DatabaseContextV2Migrations
{
    /// <inheritdoc />
    public partial class InitialCreate : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Only Id, AudiogramEntityV2Id, Frequency, Created and Updated are required, so a row
            // for a frequency can be stored before any of its readings are filled in. The Guid
            // foreign key is kept as TEXT and the byte and long columns as INTEGER, which follow
            // SQLite's storage classes.
            migrationBuilder.CreateTable(
                name: "Measurement",
                columns: table => new
                {
                    AudiogramEntityV2Id = table.Column<Guid>(type: "TEXT", nullable: false),
                    Id = table.Column<long>(type: "INTEGER", nullable: false),
                    AirLeft = table.Column<double>(type: "REAL", nullable: true),
                    AirLeftProcessor = table.Column<byte>(type: "INTEGER", nullable: true),
                    AirLeftTimestamp = table.Column<long>(type: "INTEGER", nullable: true),
                    AirRight = table.Column<double>(type: "REAL", nullable: true),
                    AirRightProcessor = table.Column<byte>(type: "INTEGER", nullable: true),
                    AirRightTimestamp = table.Column<long>(type: "INTEGER", nullable: true),
                    Created = table.Column<long>(type: "INTEGER", nullable: false),
                    CreatedBy = table.Column<byte>(type: "INTEGER", nullable: true),
                    Frequency = table.Column<int>(type: "INTEGER", nullable: false),
                    MaskingLeft = table.Column<double>(type: "REAL", nullable: true),
                    MaskingLeftProcessor = table.Column<byte>(type: "INTEGER", nullable: true),
                    MaskingLeftTimestamp = table.Column<long>(type: "INTEGER", nullable: true),
                    MaskingRight = table.Column<double>(type: "REAL", nullable: true),
                    MaskingRightProcessor = table.Column<byte>(type: "INTEGER", nullable: true),
                    MaskingRightTimestamp = table.Column<long>(type: "INTEGER", nullable: true),
                    Updated = table.Column<long>(type: "INTEGER", nullable: false),
                    UpdatedBy = table.Column<byte>(type: "INTEGER", nullable: true),
                    BcMaskingLeft = table.Column<double>(type: "REAL", nullable: true),
                    BcMaskingLeftProcessor = table.Column<byte>(type: "INTEGER", nullable: true),
                    BcMaskingLeftTimestamp = table.Column<long>(type: "INTEGER", nullable: true),
                    BcMaskingRight = table.Column<double>(type: "REAL", nullable: true),
                    BcMaskingRightProcessor = table.Column<byte>(type: "INTEGER", nullable: true),
                    BcMaskingRightTimestamp = table.Column<long>(type: "INTEGER", nullable: true),
                    BcLeft = table.Column<double>(type: "REAL", nullable: true),
                    BcLeftProcessor = table.Column<byte>(type: "INTEGER", nullable: true),
                    BcLeftTimestamp = table.Column<long>(type: "INTEGER", nullable: true),
                    BcRight = table.Column<double>(type: "REAL", nullable: true),
                    BcRightProcessor = table.Column<byte>(type: "INTEGER", nullable: true),
                    BcRightTimestamp = table.Column<long>(type: "INTEGER", nullable: true),
                    UcbLeft = table.Column<double>(type: "REAL", nullable: true),
                    UcbLeftProcessor = table.Column<byte>(type: "INTEGER", nullable: true),
                    UcbLeftTimestamp = table.Column<long>(type: "INTEGER", nullable: true),
                    UcbRight = table.Column<double>(type: "REAL", nullable: true),
                    UcbRightProcessor = table.Column<byte>(type: "INTEGER", nullable: true),
                    UcbRightTimestamp = table.Column<long>(type: "INTEGER", nullable: true),
                    UcbMaskingLeft = table.Column<double>(type: "REAL", nullable: true),
                    UcbMaskingLeftProcessor = table.Column<byte>(type: "INTEGER", nullable: true),
                    UcbMaskingLeftTimestamp = table.Column<long>(type: "INTEGER", nullable: true),
                    UcbMaskingRight = table.Column<double>(type: "REAL", nullable: true),
                    UcbMaskingRightProcessor = table.Column<byte>(type: "INTEGER", nullable: true),
                    UcbMaskingRightTimestamp = table.Column<long>(type: "INTEGER", nullable: true)
                },
                constraints: table =>
                {
                    // The key is composite, so Id only has to be unique within one audiogram. For
                    // example, Id 1 under audiogram A and Id 1 under audiogram B can both exist,
                    // but a second row with Id 1 under A is rejected. Because Id is the key's
                    // leading column, the key does not serve lookups by audiogram alone.
                    table.PrimaryKey("PK_Measurement", x => new { x.Id, x.AudiogramEntityV2Id });
                    // With Cascade, deleting an audiogram also deletes all of its measurement
                    // rows, so nothing is left pointing at a missing audiogram.
                    table.ForeignKey(
                        name: "FK_Measurement_Audiograms_AudiogramEntityV2Id",
                        column: x => x.AudiogramEntityV2Id,
                        principalTable: "Audiograms",
                        principalColumn: "Id",
                        onDelete: ReferentialAction.Cascade);
                });

            // This index covers queries and joins that filter only on the owning audiogram, such
            // as loading all of an audiogram's measurements or finding the rows the cascade delete
            // removes. The primary key's column order cannot serve these.
            migrationBuilder.CreateIndex(
                name: "IX_Measurement_AudiogramEntityV2Id",
                table: "Measurement",
                column: "AudiogramEntityV2Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Dropping the table discards every stored measurement, and its key, foreign key and
            // index go with it, so none of them needs its own drop step.
            migrationBuilder.DropTable(
                name: "Measurement");
        }
    }
}
