/*
 * Describes the EF Core runtime metadata for MessageEntityV2 stored in SQLite. Create registers
 * the entity type on a RuntimeModel and adds thirteen scalar properties. Each property is tied by
 * reflection to its CLR property and backing field, and each gets a SQLite-oriented type mapping.
 * Create then makes Id the sole primary key and returns the entity type. CreateAnnotations takes a
 * RuntimeEntityType, such as the one Create returns, and adds relational annotations that map it
 * to the "Messages" table with no schema, view, function or raw SQL query. Four properties (Id,
 * IsDeleted, ShouldSync, UpdatedFromServerAt) are resolved on EntityBaseV2 rather than on
 * MessageEntityV2.
 */
namespace ElvoRo.Database {
    /// <summary>
    /// Holds only static members: one builds the entity type and its properties, the other attaches
    /// table-level annotations to it.
    /// </summary>
    internal class MessageEntityV2EntityType {
        /// <summary>
        /// Passing a null baseEntityType registers the message entity without an EF inheritance
        /// parent. In that case every property, including those inherited in C# from EntityBaseV2,
        /// is added directly to this entity type.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null) {
            // Registers the entity under the full name of the CLR type it is given. The property
            // definitions below are attached to the RuntimeEntityType this call returns.
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.MessageEntityV2",
                typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2),
                baseEntityType);

            // Id is looked up on EntityBaseV2 with DeclaredOnly, because that flag ignores
            // inherited members and would miss it on MessageEntityV2. If the property or its
            // auto-property backing field is renamed or moved, this lookup finds nothing. With
            // ValueGenerated.Never the application must assign the Guid itself before insert. With
            // afterSaveBehavior Throw, EF raises an error if the key is modified after the row has
            // been saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(global::System.Guid),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetProperty("Id", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetField("<Id>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                sentinel: new global::System.Guid("00000000-0000-0000-0000-000000000000"),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw);
            // Uses the SQLite provider's stock Guid mapping unchanged, with no custom comparer or
            // converter.
            id.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteGuidTypeMapping.Default;

            // Content is declared without nullable: true, so the model treats it as a required
            // string even though string is a reference type. It is read and written through the
            // compiler-named auto-property backing field on MessageEntityV2.
            var content = runtimeEntityType.AddProperty(
                "Content",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetProperty("Content", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetField("<Content>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Plain SQLite string mapping; no length or unicode facets are configured here.
            content.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;

            // CreatedAt is bound to the explicitly named field _createdAt rather than an
            // auto-property backing field, so renaming that field breaks this lookup. The sentinel
            // is year 1, January 1, midnight with Unspecified kind, which equals
            // default(DateTime). A value equal to it is what EF treats as "not set" for this
            // property.
            var createdAt = runtimeEntityType.AddProperty(
                "CreatedAt",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetProperty("CreatedAt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetField("_createdAt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Stock SQLite DateTime mapping; no kind normalisation or value converter is attached
            // here.
            createdAt.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteDateTimeTypeMapping.Default;

            // IsDeleted belongs to EntityBaseV2 and is resolved there, like Id. Its sentinel of
            // false matches default(bool), so an unset flag and an explicit false look the same to
            // EF.
            var isDeleted = runtimeEntityType.AddProperty(
                "IsDeleted",
                typeof(bool),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetProperty("IsDeleted", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetField("<IsDeleted>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                sentinel: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Clones the default bool mapping with three comparers. Each compares with ==, hashes
            // with GetHashCode and snapshots by returning the value itself, which copies because
            // bool is a value type. The store type is INTEGER, so SQLite holds the flag as a
            // number, 0 or 1, rather than a boolean column type.
            isDeleted.TypeMapping = global::Microsoft.EntityFrameworkCore.Storage.BoolTypeMapping.Default.Clone(
                comparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                keyComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                providerValueComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                mappingInfo: new global::Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // A second deletion flag declared on MessageEntityV2 itself, separate from the
            // inherited IsDeleted. Both are stored independently, so setting one does not change
            // the other.
            var isDeletedFromCustomer = runtimeEntityType.AddProperty(
                "IsDeletedFromCustomer",
                typeof(bool),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetProperty("IsDeletedFromCustomer", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetField("<IsDeletedFromCustomer>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                sentinel: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Same bool-to-INTEGER mapping as IsDeleted, built with its own comparer instances;
            // the two mappings share no objects.
            isDeletedFromCustomer.TypeMapping = global::Microsoft.EntityFrameworkCore.Storage.BoolTypeMapping.Default.Clone(
                comparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                keyComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                providerValueComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                mappingInfo: new global::Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // NewsletterId is nullable, so a null value is stored as NULL. Create adds no foreign
            // key or navigation for it, so in this metadata it is a plain column, not a
            // relationship.
            var newsletterId = runtimeEntityType.AddProperty(
                "NewsletterId",
                typeof(global::System.Guid?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetProperty("NewsletterId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetField("<NewsletterId>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Same Guid mapping as Id; nullability comes from the property definition above, not
            // from the mapping.
            newsletterId.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteGuidTypeMapping.Default;

            // Bound to the named field _readFromCustomerAt on MessageEntityV2. It is nullable, so
            // no sentinel is given and null means the column holds NULL.
            var readFromCustomerAt = runtimeEntityType.AddProperty(
                "ReadFromCustomerAt",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetProperty("ReadFromCustomerAt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetField("_readFromCustomerAt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Uses the same DateTime mapping as CreatedAt; only the property's nullability
            // differs.
            readFromCustomerAt.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteDateTimeTypeMapping.Default;

            // Follows the same pattern as ReadFromCustomerAt, backed by the field
            // _receivedFromCustomerAt; renaming that field breaks the lookup.
            var receivedFromCustomerAt = runtimeEntityType.AddProperty(
                "ReceivedFromCustomerAt",
                typeof(global::System.DateTime?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetProperty("ReceivedFromCustomerAt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetField("_receivedFromCustomerAt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Stock SQLite DateTime mapping for the nullable timestamp.
            receivedFromCustomerAt.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteDateTimeTypeMapping.Default;

            // RecipientType is an enum property and is stored through an int conversion configured
            // in the mapping that follows.
            var recipientType = runtimeEntityType.AddProperty(
                "RecipientType",
                typeof(global::ElvoRo.Database.V2.Entities.SubEntities.RecipientType),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetProperty("RecipientType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetField("<RecipientType>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Clones the int mapping with a converter that casts the enum to int on write and back
            // on read. For example, a member whose underlying value is 2 is stored as 2. A stored
            // integer with no matching member still casts to the enum without error, because a C#
            // enum cast does not check membership. The model comparers use object.Equals, while
            // the provider comparer compares the raw ints with == and uses the int itself as its
            // hash. The JSON reader/writer applies the same conversion over Int32 JSON values, and
            // the column type is INTEGER.
            recipientType.TypeMapping = global::Microsoft.EntityFrameworkCore.Storage.IntTypeMapping.Default.Clone(
                converter: new global::Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<global::ElvoRo.Database.V2.Entities.SubEntities.RecipientType, int>(
                    value => (int)value,
                    value => (global::ElvoRo.Database.V2.Entities.SubEntities.RecipientType)value),
                comparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<global::ElvoRo.Database.V2.Entities.SubEntities.RecipientType>(
                    (v1, v2) => object.Equals(v1, v2),
                    v => v.GetHashCode(),
                    v => v),
                keyComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<global::ElvoRo.Database.V2.Entities.SubEntities.RecipientType>(
                    (v1, v2) => object.Equals(v1, v2),
                    v => v.GetHashCode(),
                    v => v),
                providerValueComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                jsonValueReaderWriter: new global::Microsoft.EntityFrameworkCore.Storage.Json.JsonConvertedValueReaderWriter<global::ElvoRo.Database.V2.Entities.SubEntities.RecipientType, int>(
                    global::Microsoft.EntityFrameworkCore.Storage.Json.JsonInt32ReaderWriter.Instance,
                    new global::Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<global::ElvoRo.Database.V2.Entities.SubEntities.RecipientType, int>(
                        value => (int)value,
                        value => (global::ElvoRo.Database.V2.Entities.SubEntities.RecipientType)value)),
                mappingInfo: new global::Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));
            // Defines the sentinel by its provider value, the integer 0, which the converter set
            // just above turns into the enum value whose underlying number is 0. It therefore
            // relies on the type mapping already being in place.
            recipientType.SetSentinelFromProviderValue(0);

            // A nullable Guid on MessageEntityV2. As with NewsletterId, Create adds no
            // self-referencing key or navigation, so EF sees only a column.
            var replyOnMessageId = runtimeEntityType.AddProperty(
                "ReplyOnMessageId",
                typeof(global::System.Guid?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetProperty("ReplyOnMessageId", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetField("<ReplyOnMessageId>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                nullable: true,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Same Guid mapping as Id and NewsletterId.
            replyOnMessageId.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteGuidTypeMapping.Default;

            // ShouldSync is inherited from EntityBaseV2 and resolved there with DeclaredOnly; its
            // sentinel of false equals default(bool).
            var shouldSync = runtimeEntityType.AddProperty(
                "ShouldSync",
                typeof(bool),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetProperty("ShouldSync", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetField("<ShouldSync>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                sentinel: false,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Identical in shape to the other bool mappings: comparers based on ==, and an INTEGER
            // store type.
            shouldSync.TypeMapping = global::Microsoft.EntityFrameworkCore.Storage.BoolTypeMapping.Default.Clone(
                comparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                keyComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                providerValueComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                mappingInfo: new global::Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // Like Content, Subject is added without nullable: true, so the model marks it as
            // required.
            var subject = runtimeEntityType.AddProperty(
                "Subject",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetProperty("Subject", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.MessageEntityV2).GetField("<Subject>k__BackingField", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Plain SQLite string mapping for Subject.
            subject.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteStringTypeMapping.Default;

            // Resolved on EntityBaseV2 through its private field _updatedFromServerAt. The
            // sentinel equals default(DateTime), as it does for CreatedAt.
            var updatedFromServerAt = runtimeEntityType.AddProperty(
                "UpdatedFromServerAt",
                typeof(global::System.DateTime),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetProperty("UpdatedFromServerAt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetField("_updatedFromServerAt", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly)!,
                sentinel: new global::System.DateTime(1, 1, 1, 0, 0, 0, 0, global::System.DateTimeKind.Unspecified),
                valueGenerated: global::Microsoft.EntityFrameworkCore.Metadata.ValueGenerated.Never,
                beforeSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                afterSaveBehavior: global::Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save);
            // Same DateTime mapping as the other timestamps.
            updatedFromServerAt.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteDateTimeTypeMapping.Default;

            // The key consists only of the Id property defined above, so its identity rules
            // (assigned by the app, immutable after save) are the key's rules.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Promotes that key to primary key; the entity has no other keys, indexes or foreign
            // keys in this metadata.
            runtimeEntityType.SetPrimaryKey(key);

            // The returned entity type has properties and a key but no table name yet; table
            // mapping is added by CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds relational annotations to the entity type it is given.
        /// </summary>
        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType) {
            // Storing null for function, schema, SQL query, view and view schema records that none
            // of these apply, leaving only the table mapping below.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Maps the entity to the table "Messages"; the column names are not set here, so each
            // column takes its name from its property.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Messages");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
