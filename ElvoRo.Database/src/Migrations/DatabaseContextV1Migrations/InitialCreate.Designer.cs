using ElvoRo.Database.V1;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#nullable disable

namespace ElvoRo.Migrations.DatabaseContextV1Migrations
{
    [DbContext(typeof(DatabaseContextV1))]
    [Migration("20220919152302_InitialCreate")]
    public partial class InitialCreate : Migration
    {
    }
}
