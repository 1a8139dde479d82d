/*
 * Migration that renames the documentMetadata column AvailableTill to AvailableUntil, to match the
 * entity's AvailableUntil property; Down reverses it.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ElvoRo.Migrations.DatabaseContextV2Migrations
{
    /// <inheritdoc />
    public partial class UpdateDocument : Migration
    {
        /// <inheritdoc />
        protected override void Up(MigrationBuilder migrationBuilder)
        {
            // Renaming rather than dropping and re-adding the column keeps the stored values.
            migrationBuilder.RenameColumn(
                name: "AvailableTill",
                table: "documentMetadata",
                newName: "AvailableUntil");
        }

        /// <inheritdoc />
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            // Restores the old name, so a rollback keeps the data.
            migrationBuilder.RenameColumn(
                name: "AvailableUntil",
                table: "documentMetadata",
                newName: "AvailableTill");
        }
    }
}
