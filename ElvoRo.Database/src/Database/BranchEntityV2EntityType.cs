/*
 * Describes to EF Core at runtime how BranchEntityV2 is stored in SQLite. Create registers the
 * entity type on a RuntimeModel, adds its seven mapped properties with their SQLite type mappings,
 * comparers and sentinels, then makes Id the primary key. Four properties (Id, IsDeleted,
 * ShouldSync, UpdatedFromServerAt) are looked up on EntityBaseV2 and three on BranchEntityV2
 * itself. CreateAnnotations takes the type that Create returned and attaches the relational
 * annotations that map it to the Branches table, so for a given model Create has to run first.
 */
namespace ElvoRo.Database
{
    /// <summary>
    /// Holds no state of its own; everything it builds is stored in the RuntimeModel passed to
    /// Create.
    /// </summary>
    internal class BranchEntityV2EntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can hand it to CreateAnnotations. When
        /// baseEntityType is null, the type is added with no EF base type, and the EntityBaseV2
        /// members are mapped directly on it below.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType? baseEntityType = null)
        {
            // The full name string is the name under which the model holds this entity type, and
            // the CLR type is what EF instantiates when it reads rows.
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.BranchEntityV2",
                typeof(ElvoRo.Database.V2.Entities.BranchEntityV2),
                baseEntityType);

            // Every reflection lookup here uses DeclaredOnly, so it must name the class that
            // declares the member; that is why Id is looked up on EntityBaseV2 and not on
            // BranchEntityV2. A key still equal to its sentinel counts as unset, so OnAdd lets EF
            // Core supply a Guid on insert, and Throw makes any change to an already saved key an
            // error.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(System.Guid),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.EntityBaseV2).GetProperty("Id", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.EntityBaseV2).GetField("<Id>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: new System.Guid("00000000-0000-0000-0000-000000000000"),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.OnAdd,
                beforeSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw);
            // Guid keys use the SQLite provider's own Guid mapping, which decides how the value is
            // written to and read from the column.
            id.TypeMapping = Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteGuidTypeMapping.Default;

            // No nullable argument is passed, unlike the string properties below, and PreferField
            // makes EF read and write the auto-property's backing field rather than going through
            // the property.
            var appointmentType = runtimeEntityType.AddProperty(
                "AppointmentType",
                typeof(ElvoRo.Database.V2.Entities.SubEntities.AppointmentType),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.BranchEntityV2).GetProperty("AppointmentType", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.BranchEntityV2).GetField("<AppointmentType>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // Stored in an INTEGER column by casting to int and back: a value whose int form is 3
            // is written as 3, and a stored 3 is cast back to AppointmentType. The model-side
            // comparers use object.Equals and snapshot the value itself, while the provider
            // comparer compares the ints. The JSON reader/writer wraps the Int32 reader/writer in
            // the same cast pair, so JSON sees the same numbers as the column.
            appointmentType.TypeMapping = Microsoft.EntityFrameworkCore.Storage.IntTypeMapping.Default.Clone(
                mappingInfo: new Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"),
                converter: new Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<ElvoRo.Database.V2.Entities.SubEntities.AppointmentType, int>(
                    value => (int)value,
                    value => (ElvoRo.Database.V2.Entities.SubEntities.AppointmentType)value,
                    null),
                comparer: new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<ElvoRo.Database.V2.Entities.SubEntities.AppointmentType>(
                    (v1, v2) => object.Equals(v1, v2),
                    v => v.GetHashCode(),
                    v => v),
                keyComparer: new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<ElvoRo.Database.V2.Entities.SubEntities.AppointmentType>(
                    (v1, v2) => object.Equals(v1, v2),
                    v => v.GetHashCode(),
                    v => v),
                providerValueComparer: new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                elementMapping: null,
                jsonValueReaderWriter: new Microsoft.EntityFrameworkCore.Storage.Json.JsonConvertedValueReaderWriter<ElvoRo.Database.V2.Entities.SubEntities.AppointmentType, int>(
                    Microsoft.EntityFrameworkCore.Storage.Json.JsonInt32ReaderWriter.Instance,
                    new Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<ElvoRo.Database.V2.Entities.SubEntities.AppointmentType, int>(
                        value => (int)value,
                        value => (ElvoRo.Database.V2.Entities.SubEntities.AppointmentType)value,
                        null)),
                storeTypePostfix: null);
            // The sentinel is given as provider value 0 and turned into an AppointmentType through
            // the converter just assigned, so this call must come after the TypeMapping line. A
            // property holding that value is treated as not set.
            appointmentType.SetSentinelFromProviderValue(0);

            // With sentinel false, an entity whose flag is false is treated as holding the default
            // value for this property.
            var isDeleted = runtimeEntityType.AddProperty(
                "IsDeleted",
                typeof(bool),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.EntityBaseV2).GetProperty("IsDeleted", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.EntityBaseV2).GetField("<IsDeleted>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: false);
            // SQLite has no boolean column type, so the flag is kept in an INTEGER column. All
            // three comparers use == and snapshot by copying the value, which is enough for a
            // bool.
            isDeleted.TypeMapping = Microsoft.EntityFrameworkCore.Storage.BoolTypeMapping.Default.Clone(
                mappingInfo: new Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"),
                comparer: new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                keyComparer: new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                providerValueComparer: new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v));

            // Nullable with a null sentinel, so a missing URL is stored as NULL. The mapping is
            // set on the returned property in the same statement because no local is needed
            // afterwards.
            runtimeEntityType.AddProperty(
                "MakeAppointmentUrl",
                typeof(string),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.BranchEntityV2).GetProperty("MakeAppointmentUrl", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.BranchEntityV2).GetField("<MakeAppointmentUrl>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null).TypeMapping = Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;

            // Same setup as MakeAppointmentUrl: an optional text column read from and written to
            // the auto-property's backing field.
            runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.BranchEntityV2).GetProperty("Name", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.BranchEntityV2).GetField("<Name>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: true,
                sentinel: null).TypeMapping = Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;

            // Repeats the IsDeleted setup for a second flag declared on EntityBaseV2.
            var shouldSync = runtimeEntityType.AddProperty(
                "ShouldSync",
                typeof(bool),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.EntityBaseV2).GetProperty("ShouldSync", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.EntityBaseV2).GetField("<ShouldSync>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: false);
            // Mapped exactly like IsDeleted, so both flags are stored as INTEGER and compared the
            // same way.
            shouldSync.TypeMapping = Microsoft.EntityFrameworkCore.Storage.BoolTypeMapping.Default.Clone(
                mappingInfo: new Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"),
                comparer: new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                keyComparer: new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                providerValueComparer: new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v));

            // Unlike the other base members, this one is backed by the named field
            // _updatedFromServerAt, so PreferField makes EF bypass the property's accessors when
            // loading and saving. ValueGenerated.Never means EF never supplies a value, so the
            // program must set it. The sentinel equals default(DateTime), which is what the field
            // holds until it is assigned.
            var updatedFromServerAt = runtimeEntityType.AddProperty(
                "UpdatedFromServerAt",
                typeof(System.DateTime),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.EntityBaseV2).GetProperty("UpdatedFromServerAt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.EntityBaseV2).GetField("_updatedFromServerAt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                nullable: false,
                sentinel: new System.DateTime(1, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Unspecified),
                valueGenerated: Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never);
            // Uses the SQLite provider's own DateTime mapping for converting values to and from
            // the column.
            updatedFromServerAt.TypeMapping = Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteDateTimeTypeMapping.Default;

            // The key is built from the id property added above, so Id must be registered before
            // this line. The one-element array makes it a single-column key.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Adding a key does not on its own make it primary. SetPrimaryKey marks it as the key
            // EF uses to track entity identity and as the table's primary key.
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Expects the entity type returned by Create and adds only type-level relational
        /// annotations, leaving the properties as Create configured them.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            // The null annotations say the type is mapped to no function, schema, SQL query, view
            // or view schema, so the table below is its only mapping.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The only non-null annotation: BranchEntityV2 rows are read from and written to the
            // Branches table. Changing this name without changing the database would point queries
            // at a table that does not exist.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Branches");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
