/*
 * Declares an empty public parameterless constructor for the InitialCreate migration, which
 * derives from Entity Framework Core's Migration.
 */
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ElvoRo.Migrations.DatabaseContextV1Migrations
{
    public partial class InitialCreate : Migration
    {
        public InitialCreate() { }
    }
}
