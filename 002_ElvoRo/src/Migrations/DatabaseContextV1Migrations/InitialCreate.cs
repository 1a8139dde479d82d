using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using ElvoRo.Database.V1;

#nullable disable

namespace ElvoRo.Migrations.DatabaseContextV1Migrations
{
    public partial class InitialCreate : Migration
    {
        /// <summary>
        /// Rolling back removes every table listed here and all rows in them. The order matters:
        /// tables that hold foreign keys are dropped before the tables they point to. In SQLite
        /// with foreign keys on, dropping a table still referenced by rows elsewhere fails, so keep
        /// this order when adding or moving a drop.
        /// </summary>
        protected override void Down(MigrationBuilder migrationBuilder)
        {
            migrationBuilder.DropTable(
                name: "Appointments");

            migrationBuilder.DropTable(
                name: "ContactLens");

            migrationBuilder.DropTable(
                name: "CustomerConfigurations");

            migrationBuilder.DropTable(
                name: "CustomerCredentials");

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

            migrationBuilder.DropTable(
                name: "Measurement");

            migrationBuilder.DropTable(
                name: "Messages");

            migrationBuilder.DropTable(
                name: "OpeningHours");

            migrationBuilder.DropTable(
                name: "Orders");

            migrationBuilder.DropTable(
                name: "SyncCredentials");

            // From here the list, customer, message, branch and audiogram tables are dropped,
            // after the tables above that may reference them.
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

            // Dropped last, after every table that might still refer to it.
            migrationBuilder.DropTable(
                name: "AudiogramList");
        }
    }
}
