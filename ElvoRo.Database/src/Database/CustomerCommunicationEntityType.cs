/*
 * Describes the SQLite table layout that Entity Framework Core uses at runtime for
 * CustomerCommunication, an entity owned by CustomerEntityV2 and stored in the same "Customers"
 * table. Create must run first: it registers the entity type, its columns and its key.
 * CreateForeignKey1 then finds the key property by name and links it to the owner's "Id" key.
 * CreateAnnotations fixes the table mapping. All three work on the same RuntimeEntityType object,
 * which the caller passes from one call to the next.
 */
namespace ElvoRo.Database
{
    internal class CustomerCommunicationEntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can later pass it to CreateForeignKey1 and
        /// CreateAnnotations. baseEntityType is null unless the caller supplies one.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.SubEntities.CustomerCommunication",
                typeof(ElvoRo.Database.V2.Entities.SubEntities.CustomerCommunication),
                baseEntityType);

            // No property or field info is passed here, so this key is a shadow property. Its
            // value is held by EF Core's change tracking, not by a member of
            // CustomerCommunication. It carries the owning customer's Id.
            var id = runtimeEntityType.AddProperty(
                "CustomerEntityV2Id",
                typeof(System.Guid),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                sentinel: new System.Guid("00000000-0000-0000-0000-000000000000"));
            // The SQLite Guid mapping decides how the key is written to and read from the database
            // column.
            id.TypeMapping = Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteGuidTypeMapping.Default;

            // PreferField makes EF Core read and write the compiler-named auto-property backing
            // field instead of calling the property accessors. Because of nullable: true, a
            // missing email is stored as NULL.
            var email = runtimeEntityType.AddProperty(
                "Email",
                typeof(string),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.CustomerCommunication).GetProperty("Email", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.CustomerCommunication).GetField("<Email>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            email.TypeMapping = Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;

            // The three telephone columns follow the same pattern as Email: optional text, read
            // and written through their backing fields.
            var telephoneHome = runtimeEntityType.AddProperty(
                "TelephoneHome",
                typeof(string),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.CustomerCommunication).GetProperty("TelephoneHome", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.CustomerCommunication).GetField("<TelephoneHome>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            telephoneHome.TypeMapping = Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;

            var telephoneMobile = runtimeEntityType.AddProperty(
                "TelephoneMobile",
                typeof(string),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.CustomerCommunication).GetProperty("TelephoneMobile", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.CustomerCommunication).GetField("<TelephoneMobile>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            telephoneMobile.TypeMapping = Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;

            var telephoneWork = runtimeEntityType.AddProperty(
                "TelephoneWork",
                typeof(string),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.CustomerCommunication).GetProperty("TelephoneWork", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.CustomerCommunication).GetField("<TelephoneWork>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true);
            telephoneWork.TypeMapping = Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;

            // The key is the owner's Id alone, so each customer can own at most one communication
            // record.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // FindProperty looks the key up by name. Create must therefore already have run on
            // declaringEntityType, and the principal must already have its "Id" property and key.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("CustomerEntityV2Id") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: true,
                required: true,
                requiredDependent: true,
                ownership: true);

            // onDependent false puts the "Communication" navigation on the customer side.
            // eagerLoaded means it is loaded along with the customer without an explicit Include.
            var communication = principalEntityType.AddNavigation("Communication",
                runtimeForeignKey,
                onDependent: false,
                typeof(ElvoRo.Database.V2.Entities.SubEntities.CustomerCommunication),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.CustomerEntityV2).GetProperty("Communication", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.CustomerEntityV2).GetField("<Communication>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: true,
                lazyLoadingEnabled: true);



            // The caller gets the foreign key back. The navigation stays attached to
            // principalEntityType.
            return runtimeForeignKey;
        }

        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Using the same table name as the owner keeps these columns in the "Customers" table
            // rather than a separate one. The null annotations on the other lines state that no
            // function, schema, SQL query or view is used.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Customers");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
