/*
 * Tells Entity Framework Core at runtime how AudiogramEntityV2 maps to a SQLite table. Create adds
 * the entity type to a RuntimeModel and gives it five properties. Each property gets its reflected
 * property and backing field, the value that marks it as unset, and a SQLite type mapping. Id
 * becomes the primary key. CreateAnnotations takes the entity type that Create returns, so Create
 * has to run first, and then names the table.
 */
using System;
using System.Reflection;
using ElvoRo.Database.V2.Entities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal;
using Microsoft.EntityFrameworkCore.Storage;

#pragma warning disable 219, 612, 618
#nullable disable

namespace ElvoRo.Database
{
    internal class AudiogramEntityV2EntityType
    {
        /// <summary>
        /// The base type is optional; with the default null, the model records no base type. The
        /// properties that AudiogramEntityV2 inherits from EntityBaseV2 are therefore added
        /// directly on this entity type.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.AudiogramEntityV2",
                typeof(AudiogramEntityV2),
                baseEntityType);

            // Because Throw is set as the after-save behavior, changing Id on an entity that is
            // already saved makes EF throw. The property and its backing field are looked up with
            // DeclaredOnly, so they must be declared on EntityBaseV2 itself and not on a further
            // base.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                propertyInfo: typeof(EntityBaseV2).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityBaseV2).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            id.TypeMapping = SqliteGuidTypeMapping.Default;

            var isDeleted = runtimeEntityType.AddProperty(
                "IsDeleted",
                typeof(bool),
                propertyInfo: typeof(EntityBaseV2).GetProperty("IsDeleted", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityBaseV2).GetField("<IsDeleted>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            // The bool is stored in a SQLite INTEGER column. All three comparers compare with ==
            // and snapshot the value as it is, which is enough for a value type.
            isDeleted.TypeMapping = BoolTypeMapping.Default.Clone(
                converter: null,
                comparer: new ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                keyComparer: new ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                providerValueComparer: new ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER",
                    unicode: false));

            // This property is bound to the named field _measuredOn rather than to an
            // auto-property backing field. A value equal to the default DateTime sentinel is
            // treated as not set.
            var measuredOn = runtimeEntityType.AddProperty(
                "MeasuredOn",
                typeof(DateTime),
                propertyInfo: typeof(AudiogramEntityV2).GetProperty("MeasuredOn", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(AudiogramEntityV2).GetField("_measuredOn", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // The default SQLite DateTime mapping decides how the value is written to and read
            // from the column.
            measuredOn.TypeMapping = SqliteDateTimeTypeMapping.Default;

            var shouldSync = runtimeEntityType.AddProperty(
                "ShouldSync",
                typeof(bool),
                propertyInfo: typeof(EntityBaseV2).GetProperty("ShouldSync", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityBaseV2).GetField("<ShouldSync>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: false);
            // ShouldSync gets the same INTEGER mapping and plain equality comparers as IsDeleted.
            shouldSync.TypeMapping = BoolTypeMapping.Default.Clone(
                converter: null,
                comparer: new ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                keyComparer: new ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                providerValueComparer: new ValueComparer<bool>(
                    (v1, v2) => v1 == v2,
                    v => v.GetHashCode(),
                    v => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER",
                    unicode: false));

            // This property is declared on EntityBaseV2 but bound to its named field
            // _updatedFromServerAt. Like MeasuredOn, its sentinel is the default DateTime.
            var updatedFromServerAt = runtimeEntityType.AddProperty(
                "UpdatedFromServerAt",
                typeof(DateTime),
                propertyInfo: typeof(EntityBaseV2).GetProperty("UpdatedFromServerAt", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityBaseV2).GetField("_updatedFromServerAt", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            updatedFromServerAt.TypeMapping = SqliteDateTimeTypeMapping.Default;
            // The key holds only the id property, so rows are identified by Id alone.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Sets the relational annotations for the entity type. The null values mean it is mapped
        /// to no function, schema, SQL query or view. Only the table name carries a value.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Queries and commands for this entity use the Audiograms table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Audiograms");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
