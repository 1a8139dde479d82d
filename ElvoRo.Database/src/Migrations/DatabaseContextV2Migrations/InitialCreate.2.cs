using ElvoRo.Database.V2;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ElvoRo.Migrations.DatabaseContextV2Migrations
{
    /// <inheritdoc />
    [DbContext(typeof(DatabaseContextV2))]
    [Migration("20230811123243_InitialCreate")]
    public partial class InitialCreate : Migration
    {
    }
}
