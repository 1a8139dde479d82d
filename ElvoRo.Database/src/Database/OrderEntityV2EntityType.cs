/*
 * Describes the order entity to Entity Framework Core's runtime model for SQLite. Create registers
 * the entity type, then each persisted property with the CLR property and backing field that reach
 * it, its SQLite type mapping and its null rules, and finally makes Id the primary key.
 * CreateAnnotations takes the entity type that Create returns and maps it to the Orders table, so
 * it can only run after Create. Columns from the shared base class are resolved on EntityBaseV2,
 * and the rest on OrderEntityV2.
 */
using System;
using System.Reflection;
using ElvoRo.Database.V2.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

#pragma warning disable 219, 612, 618
#nullable disable

namespace ElvoRo.Database
{
    /// <summary>
    /// Holds no state; both methods are static and act only on the model and entity type passed in.
    /// </summary>
    internal class OrderEntityV2EntityType
    {
        /// <summary>
        /// Returns the new entity type so the caller can pass it to CreateAnnotations;
        /// baseEntityType stays null unless a parent type in the model is given.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name string matches the full name of typeof(OrderEntityV2), so the runtime type
            // and the model entry refer to the same class.
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.OrderEntityV2",
                typeof(OrderEntityV2),
                baseEntityType);

            // Looked up on EntityBaseV2 because DeclaredOnly finds only members declared on the
            // type searched, so inherited members cannot be found through OrderEntityV2.
            // FieldDuringConstruction makes EF write the backing field when it builds entities
            // from rows and use the property at other times. Throw means changing Id on an already
            // saved entity raises an exception, and the sentinel is the value EF reads as "not
            // set".
            var Id = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                typeof(EntityBaseV2).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(EntityBaseV2).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));

            // SQLite has no native Guid type, so this mapping decides how Id is written to and
            // read from its column.
            Id.TypeMapping = SqliteGuidTypeMapping.Default;

            // Reads and writes the named field _createdAt rather than an auto-property backing
            // field, so loading a row fills that field directly and skips any logic in the setter.
            // The sentinel equals default(DateTime).
            var CreatedAt = runtimeEntityType.AddProperty(
                "CreatedAt",
                typeof(DateTime),
                typeof(OrderEntityV2).GetProperty("CreatedAt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(OrderEntityV2).GetField("_createdAt", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            CreatedAt.TypeMapping = SqliteDateTimeTypeMapping.Default;

            // Reference-type columns are marked nullable, so a null Description is stored as NULL
            // and is not rejected.
            var Description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                typeof(OrderEntityV2).GetProperty("Description", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(OrderEntityV2).GetField("<Description>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction,
                nullable: true);

            Description.TypeMapping = SqliteStringTypeMapping.Default;

            // Non-nullable value types pass no nullable flag, and false is the sentinel for the
            // unset state.
            var IsCompleted = runtimeEntityType.AddProperty(
                "IsCompleted",
                typeof(bool),
                typeof(OrderEntityV2).GetProperty("IsCompleted", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(OrderEntityV2).GetField("<IsCompleted>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction,
                sentinel: false);

            // Bool columns use a copy of the default bool mapping with store type INTEGER, so true
            // and false go to SQLite as integers. All three comparers use plain equality, and the
            // snapshot is the value itself because a bool is copied by value.
            IsCompleted.TypeMapping = BoolTypeMapping.Default.Clone(
                comparer: new ValueComparer<bool>((v1, v2) => v1 == v2, v => v.GetHashCode(), v => v),
                keyComparer: new ValueComparer<bool>((v1, v2) => v1 == v2, v => v.GetHashCode(), v => v),
                providerValueComparer: new ValueComparer<bool>((v1, v2) => v1 == v2, v => v.GetHashCode(), v => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // Unlike Id, the property lookup here omits NonPublic, so only a public IsDeleted
            // property on EntityBaseV2 is found.
            var IsDeleted = runtimeEntityType.AddProperty(
                "IsDeleted",
                typeof(bool),
                typeof(EntityBaseV2).GetProperty("IsDeleted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(EntityBaseV2).GetField("<IsDeleted>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction,
                sentinel: false);

            IsDeleted.TypeMapping = BoolTypeMapping.Default.Clone(
                comparer: new ValueComparer<bool>((v1, v2) => v1 == v2, v => v.GetHashCode(), v => v),
                keyComparer: new ValueComparer<bool>((v1, v2) => v1 == v2, v => v.GetHashCode(), v => v),
                providerValueComparer: new ValueComparer<bool>((v1, v2) => v1 == v2, v => v.GetHashCode(), v => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // If the auto-property is renamed in the entity class, GetField returns null for this
            // name, so the two must change together.
            var OrderNumber = runtimeEntityType.AddProperty(
                "OrderNumber",
                typeof(string),
                typeof(OrderEntityV2).GetProperty("OrderNumber", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(OrderEntityV2).GetField("<OrderNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction,
                nullable: true);

            OrderNumber.TypeMapping = SqliteStringTypeMapping.Default;

            // Comes from the base class like IsDeleted and gets the same INTEGER bool mapping.
            var ShouldSync = runtimeEntityType.AddProperty(
                "ShouldSync",
                typeof(bool),
                typeof(EntityBaseV2).GetProperty("ShouldSync", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(EntityBaseV2).GetField("<ShouldSync>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction,
                sentinel: false);

            ShouldSync.TypeMapping = BoolTypeMapping.Default.Clone(
                comparer: new ValueComparer<bool>((v1, v2) => v1 == v2, v => v.GetHashCode(), v => v),
                keyComparer: new ValueComparer<bool>((v1, v2) => v1 == v2, v => v.GetHashCode(), v => v),
                providerValueComparer: new ValueComparer<bool>((v1, v2) => v1 == v2, v => v.GetHashCode(), v => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // A nullable DateTime kept in the named field _statusDate; like CreatedAt, loading a
            // row sets the field and not the property.
            var StatusDate = runtimeEntityType.AddProperty(
                "StatusDate",
                typeof(DateTime?),
                typeof(OrderEntityV2).GetProperty("StatusDate", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(OrderEntityV2).GetField("_statusDate", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction,
                nullable: true);

            StatusDate.TypeMapping = SqliteDateTimeTypeMapping.Default;

            // A nullable int with no sentinel; null here means no icon value is stored.
            var StatusIcon = runtimeEntityType.AddProperty(
                "StatusIcon",
                typeof(int?),
                typeof(OrderEntityV2).GetProperty("StatusIcon", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(OrderEntityV2).GetField("<StatusIcon>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction,
                nullable: true);

            // The comparer counts two values as equal when both are null or both hold the same
            // int, so null against null is true and 3 against null is false. The hash of null is
            // 0, so null shares a hash with 0 and the equality check tells them apart. The
            // snapshot copies the value or keeps null.
            StatusIcon.TypeMapping = IntTypeMapping.Default.Clone(
                comparer: new ValueComparer<int?>((v1, v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue, v => v.HasValue ? (int)v : 0, v => v.HasValue ? (int?)(int)v : null),
                keyComparer: new ValueComparer<int?>((v1, v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue, v => v.HasValue ? (int)v : 0, v => v.HasValue ? (int?)(int)v : null),
                providerValueComparer: new ValueComparer<int?>((v1, v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue, v => v.HasValue ? (int)v : 0, v => v.HasValue ? (int?)(int)v : null),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // StatusNote, StatusText and Title all follow the same nullable string pattern as
            // Description.
            var StatusNote = runtimeEntityType.AddProperty(
                "StatusNote",
                typeof(string),
                typeof(OrderEntityV2).GetProperty("StatusNote", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(OrderEntityV2).GetField("<StatusNote>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction,
                nullable: true);

            StatusNote.TypeMapping = SqliteStringTypeMapping.Default;

            var StatusText = runtimeEntityType.AddProperty(
                "StatusText",
                typeof(string),
                typeof(OrderEntityV2).GetProperty("StatusText", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(OrderEntityV2).GetField("<StatusText>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction,
                nullable: true);

            StatusText.TypeMapping = SqliteStringTypeMapping.Default;

            var Title = runtimeEntityType.AddProperty(
                "Title",
                typeof(string),
                typeof(OrderEntityV2).GetProperty("Title", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(OrderEntityV2).GetField("<Title>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction,
                nullable: true);

            Title.TypeMapping = SqliteStringTypeMapping.Default;

            // Inherited from EntityBaseV2 and backed by its _updatedFromServerAt field, so the
            // lookup for that field must be made on the base class.
            var UpdatedFromServerAt = runtimeEntityType.AddProperty(
                "UpdatedFromServerAt",
                typeof(DateTime),
                typeof(EntityBaseV2).GetProperty("UpdatedFromServerAt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(EntityBaseV2).GetField("_updatedFromServerAt", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                PropertyAccessMode.FieldDuringConstruction,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            UpdatedFromServerAt.TypeMapping = SqliteDateTimeTypeMapping.Default;

            // A key that holds only Id, so each row is identified by this one Guid column.
            var key = runtimeEntityType.AddKey(
                new[] { Id });
            // Registering the key is not enough; it becomes the primary key only through this
            // call.
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Sets the relational metadata for the entity type that Create returned; called on any
        /// other entity type, it would map that type to Orders instead.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null function, query, view and view schema mean the entity is read from and written
            // to a table, not a function, raw SQL query or view.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // Schema is left null, so no schema name is added before the table name.
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The one non-null name here: rows of OrderEntityV2 live in the Orders table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Orders");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
