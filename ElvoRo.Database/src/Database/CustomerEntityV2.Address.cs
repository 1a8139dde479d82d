/*
 * Builds the runtime model entry for a customer's address, stored in the Customers table and keyed
 * by its customer's id. Create registers the entity with a Guid key and four nullable string
 * columns, each given a SQLite type mapping. CreateForeignKey1 then links that key to the
 * principal's Id as a required one-to-one ownership with cascade delete, and adds an eager-loaded
 * Address navigation on the customer. It finds CustomerEntityV2Id by name, so Create must have run
 * on the declaring type first. CreateAnnotations sets the table and leaves schema, view, function
 * and SQL query unset.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal;

#pragma warning disable 219, 612, 618

namespace ElvoRo.Database
{
    internal class Address0EntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name joins the owner type and navigation. It is needed because sharedClrType
            // lets the same Address CLR type back more than one entity type, so the CLR type alone
            // cannot identify this one.
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.CustomerEntityV2.Address#Address",
                typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Address),
                baseEntityType,
                sharedClrType: true);

            // No property or field info is given, so this is a shadow property that exists only in
            // the model, not on the Address class. PropertySaveBehavior.Throw makes changing it
            // after the row is saved raise an exception.
            var customerEntityV2Id = runtimeEntityType.AddProperty(
                "CustomerEntityV2Id",
                typeof(Guid),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            customerEntityV2Id.TypeMapping = SqliteGuidTypeMapping.Default;

            // Binds to the public auto-property and its backing field. nullable: true lets the
            // column hold null, and the same pattern repeats for Country, StreetAndNo and Zip.
            var city = runtimeEntityType.AddProperty(
                "City",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Address).GetProperty("City", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Address).GetField("<City>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            city.TypeMapping = SqliteStringTypeMapping.Default;

            var country = runtimeEntityType.AddProperty(
                "Country",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Address).GetProperty("Country", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Address).GetField("<Country>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            country.TypeMapping = SqliteStringTypeMapping.Default;

            var streetAndNo = runtimeEntityType.AddProperty(
                "StreetAndNo",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Address).GetProperty("StreetAndNo", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Address).GetField("<StreetAndNo>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            streetAndNo.TypeMapping = SqliteStringTypeMapping.Default;

            var zip = runtimeEntityType.AddProperty(
                "Zip",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Address).GetProperty("Zip", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Address).GetField("<Zip>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            zip.TypeMapping = SqliteStringTypeMapping.Default;

            // The primary key is the customer's id itself, so at most one address row can exist
            // per customer.
            var key = runtimeEntityType.AddKey(
                new[] { customerEntityV2Id });
            runtimeEntityType.SetPrimaryKey(key);
            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // unique and requiredDependent make this a strict one-to-one: each customer has
            // exactly one address. With Cascade, deleting the customer deletes its address.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[]
                {
                    declaringEntityType.FindProperty("CustomerEntityV2Id")
                },
                principalEntityType.FindKey(new[]
                {
                    principalEntityType.FindProperty("Id")
                }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // onDependent: false puts the navigation on the principal, as
            // CustomerEntityV2.Address. eagerLoaded makes queries for the customer load the
            // address with it, without an explicit Include.
            var address = principalEntityType.AddNavigation(
                "Address",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Address),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.CustomerEntityV2).GetProperty("Address", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.CustomerEntityV2).GetField("<Address>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);
            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Maps the address columns into the Customers table rather than a table of their own.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Customers");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
