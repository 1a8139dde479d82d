using Microsoft.EntityFrameworkCore.Migrations;

namespace ElvoRo.Migrations.DatabaseContextV2Migrations
{
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Reverses the initial schema by dropping every table it created, which deletes all stored
        /// rows; tables are dropped one at a time in the order listed.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable("Appointments");

            migrationBuilder.DropTable("ContactLens");

            migrationBuilder.DropTable("CustomerConfigurations");

            migrationBuilder.DropTable("CustomerDoctor");

            migrationBuilder.DropTable("Devices");

            migrationBuilder.DropTable("Doctors");

            migrationBuilder.DropTable("Enterprises");

            migrationBuilder.DropTable("Glasses");

            migrationBuilder.DropTable("HearingSystems");

            migrationBuilder.DropTable("Logins");

            migrationBuilder.DropTable("Measurement");

            migrationBuilder.DropTable("Messages");

            migrationBuilder.DropTable("OpeningHours");

            migrationBuilder.DropTable("Orders");

            // Customers, Audiograms and Branches are dropped after all other tables, so any table
            // still referencing them is gone first; dropping them earlier can fail on foreign
            // keys.
            migrationBuilder.DropTable("Customers");

            migrationBuilder.DropTable("Audiograms");

            migrationBuilder.DropTable("Branches");
        }
    }
}
