/*
 * Updates the V2 database. MessageAttachment gains a required AttachmentId,
 * DocumentMetadata.AvailableUntil becomes optional, and the table's primary key is dropped and
 * re-added under the name PK_DocumentMetadata. Down reverses each of these steps.
 */
using System;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ElvoRo.Migrations.DatabaseContextV2Migrations
{
    /// <inheritdoc />
    public partial class AddAttachmentIdAndRenameDocumentMetadata : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // SQLite refuses a rename that changes only the case of a table's name; rebuilding
            // the table for its new key gives it the name DocumentMetadata instead.
            migrationBuilder.DropPrimaryKey(
                name: "PK_documentMetadata",
                table: "DocumentMetadata");

            // The column is required, so each attachment row already stored gets the default value
            // given here rather than an id of its own.
            migrationBuilder.AddColumn<Guid>(
                name: "AttachmentId",
                table: "MessageAttachment",
                type: "TEXT",
                nullable: false,
                defaultValue: new Guid("00000000-0000-0000-0000-000000000000"));

            // Optional from now on, so a document can be stored without an end date.
            migrationBuilder.AlterColumn<DateTime>(
                name: "AvailableUntil",
                table: "DocumentMetadata",
                type: "TEXT",
                nullable: true,
                oldClrType: typeof(DateTime),
                oldType: "TEXT");

            // Added only after the old key is dropped, since a table holds one primary key; it
            // keys the same Id column as before.
            migrationBuilder.AddPrimaryKey(
                name: "PK_DocumentMetadata",
                table: "DocumentMetadata",
                column: "Id");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropPrimaryKey(
                name: "PK_DocumentMetadata",
                table: "DocumentMetadata");

            migrationBuilder.DropColumn(
                name: "AttachmentId",
                table: "MessageAttachment");

            // Required again; where no value is given, the column takes DateTime.MinValue.
            migrationBuilder.AlterColumn<DateTime>(
                name: "AvailableUntil",
                table: "DocumentMetadata",
                type: "TEXT",
                nullable: false,
                defaultValue: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified),
                oldClrType: typeof(DateTime),
                oldType: "TEXT",
                oldNullable: true);

            // Restores the key under its earlier lowercase name, which again comes only after the
            // other key was dropped at the start of Down.
            migrationBuilder.AddPrimaryKey(
                name: "PK_documentMetadata",
                table: "DocumentMetadata",
                column: "Id");
        }
    }
}
