/*
 * Registers the HearingSystemEntityV2 class with an Entity Framework Core RuntimeModel for SQLite.
 * Create adds the entity type and its eleven scalar properties, binding each to a CLR property and
 * backing field found by reflection and to a SQLite type mapping, then makes Id the primary key.
 * Four of the properties live on EntityBaseV2 and the rest on HearingSystemEntityV2 itself.
 * CreateAnnotations then adds the relational metadata that maps the type to the HearingSystems
 * table. It needs the RuntimeEntityType that Create returns, so Create must run first.
 */
using System;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using ElvoRo.Database.V2.Entities;
using ElvoRo.Database.V2.Entities.SubEntities;

#pragma warning disable 219, 612, 618

namespace ElvoRo.Database
{
    /// <summary>
    /// Holds no state; both static methods only write into the RuntimeModel and RuntimeEntityType
    /// passed in. Any change to the entity class's properties or backing fields has to be mirrored
    /// here.
    /// </summary>
    internal class HearingSystemEntityV2EntityType
    {
        /// <summary>
        /// Each property uses the same pattern: a property name, a CLR type, the PropertyInfo and
        /// FieldInfo to access it, a save behavior, a type mapping and nullability. The locals
        /// returned by AddProperty stay in scope so that later steps, such as the key definition
        /// and the Side sentinel, can refer to them.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The string name must match the CLR type's full name. When the caller passes no
            // baseEntityType, the type gets no EF base type. The EntityBaseV2 members below are
            // then mapped as ordinary columns of this type.
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.HearingSystemEntityV2",
                typeof(HearingSystemEntityV2),
                baseEntityType);

            // Id is reflected on EntityBaseV2 with DeclaredOnly, so it is found only while the
            // property is declared on that class itself. The "!" only silences the nullable
            // warning and does not guard against null. PropertySaveBehavior.Throw makes EF throw
            // on save if the key of an already saved entity has been changed.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                propertyInfo: typeof(EntityBaseV2).GetProperty("Id", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(EntityBaseV2).GetField("<Id>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: SqliteGuidTypeMapping.Default,
                nullable: false,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));

            // BatteryType is an optional text column. Because the save behavior is Save, later
            // changes are written on update.
            var batteryType = runtimeEntityType.AddProperty(
                "BatteryType",
                typeof(string),
                propertyInfo: typeof(HearingSystemEntityV2).GetProperty("BatteryType", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HearingSystemEntityV2).GetField("<BatteryType>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: SqliteStringTypeMapping.Default,
                nullable: true);

            // BoughtAt is bound to the explicit field _boughtAt rather than to an auto-property
            // backing field. EF Core can read and write the value through that field instead of
            // through the property's accessors. The sentinel is the default DateTime, year 1 with
            // Unspecified kind, which EF treats as the property's "not set" value.
            var boughtAt = runtimeEntityType.AddProperty(
                "BoughtAt",
                typeof(DateTime),
                propertyInfo: typeof(HearingSystemEntityV2).GetProperty("BoughtAt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HearingSystemEntityV2).GetField("_boughtAt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: SqliteDateTimeTypeMapping.Default,
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            // GuaranteeUntil is a nullable DateTime and maps to a nullable column. Null already
            // serves as its unset value, so no sentinel is given.
            var guaranteeUntil = runtimeEntityType.AddProperty(
                "GuaranteeUntil",
                typeof(DateTime?),
                propertyInfo: typeof(HearingSystemEntityV2).GetProperty("GuaranteeUntil", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HearingSystemEntityV2).GetField("_guaranteeUntil", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: SqliteDateTimeTypeMapping.Default,
                nullable: true);

            // IsDeleted is another EntityBaseV2 member. Its bool is stored with the SQLite store
            // type INTEGER. All three comparers use plain equality and hash, and their snapshot
            // function returns the value itself because bool is a value type. With a sentinel of
            // false, a false value counts as unset.
            var isDeleted = runtimeEntityType.AddProperty(
                "IsDeleted",
                typeof(bool),
                propertyInfo: typeof(EntityBaseV2).GetProperty("IsDeleted", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(EntityBaseV2).GetField("<IsDeleted>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: BoolTypeMapping.Default.Clone(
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
                        storeTypeName: "INTEGER")),
                nullable: false,
                sentinel: false);

            // Name is mapped like BatteryType: a nullable string with the default SQLite string
            // mapping.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(HearingSystemEntityV2).GetProperty("Name", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HearingSystemEntityV2).GetField("<Name>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: SqliteStringTypeMapping.Default,
                nullable: true);

            // ProductNumber is a nullable string column, stored as given with no length limit or
            // converter.
            var productNumber = runtimeEntityType.AddProperty(
                "ProductNumber",
                typeof(string),
                propertyInfo: typeof(HearingSystemEntityV2).GetProperty("ProductNumber", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HearingSystemEntityV2).GetField("<ProductNumber>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: SqliteStringTypeMapping.Default,
                nullable: true);

            // SerialNumber is also a nullable string. The only key is Id, so nothing here makes
            // serial numbers unique.
            var serialNumber = runtimeEntityType.AddProperty(
                "SerialNumber",
                typeof(string),
                propertyInfo: typeof(HearingSystemEntityV2).GetProperty("SerialNumber", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HearingSystemEntityV2).GetField("<SerialNumber>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: SqliteStringTypeMapping.Default,
                nullable: true);

            // ShouldSync is the second bool from EntityBaseV2. It is set up exactly like
            // IsDeleted: INTEGER store type, equality comparers and a false sentinel.
            var shouldSync = runtimeEntityType.AddProperty(
                "ShouldSync",
                typeof(bool),
                propertyInfo: typeof(EntityBaseV2).GetProperty("ShouldSync", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(EntityBaseV2).GetField("<ShouldSync>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: BoolTypeMapping.Default.Clone(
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
                        storeTypeName: "INTEGER")),
                nullable: false,
                sentinel: false);

            // Side is a ProductSide enum stored as an INTEGER column. The converter casts to int
            // on write and back to ProductSide on read, and the JSON reader/writer uses the same
            // casts over a 32-bit integer. For example, a member whose underlying value is 2 is
            // stored as 2 and read back as that member. The C# cast does not check the number, so
            // any integer in the column still loads as a ProductSide. The int-side comparer hashes
            // a value as itself.
            var side = runtimeEntityType.AddProperty(
                "Side",
                typeof(ProductSide),
                propertyInfo: typeof(HearingSystemEntityV2).GetProperty("Side", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(HearingSystemEntityV2).GetField("<Side>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: IntTypeMapping.Default.Clone(
                    comparer: new ValueComparer<ProductSide>(
                        (v1, v2) => object.Equals(v1, v2),
                        v => v.GetHashCode(),
                        v => v),
                    keyComparer: new ValueComparer<ProductSide>(
                        (v1, v2) => object.Equals(v1, v2),
                        v => v.GetHashCode(),
                        v => v),
                    providerValueComparer: new ValueComparer<int>(
                        (v1, v2) => v1 == v2,
                        v => v,
                        v => v),
                    converter: new ValueConverter<ProductSide, int>(
                                (v) => (int)v,
                                (v) => (ProductSide)v),
                    jsonValueReaderWriter: new JsonConvertedValueReaderWriter<ProductSide, int>(
                        JsonInt32ReaderWriter.Instance,
                        new ValueConverter<ProductSide, int>(
                            value => (int)value,
                            value => (ProductSide)value)),
                    mappingInfo: new RelationalTypeMappingInfo(
                        storeTypeName: "INTEGER")),
                nullable: false);
            // The sentinel is given as a provider value, so EF runs 0 back through the converter
            // above. The ProductSide whose underlying value is 0 then becomes the unset value.
            // This call has to come after AddProperty because it needs that converter.
            side.SetSentinelFromProviderValue(0);

            // UpdatedFromServerAt is bound to the field _updatedFromServerAt on EntityBaseV2. It
            // is non-nullable and, like BoughtAt, uses the default DateTime as its sentinel.
            var updatedFromServerAt = runtimeEntityType.AddProperty(
                "UpdatedFromServerAt",
                typeof(DateTime),
                propertyInfo: typeof(EntityBaseV2).GetProperty("UpdatedFromServerAt", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly)!,
                fieldInfo: typeof(EntityBaseV2).GetField("_updatedFromServerAt", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                maxLength: null,
                unicode: null,
                precision: null,
                scale: null,
                providerPropertyType: null,
                valueGeneratorFactory: null,
                valueConverter: null,
                valueComparer: null,
                keyValueComparer: null,
                providerValueComparer: null,
                jsonValueReaderWriter: null,
                typeMapping: SqliteDateTimeTypeMapping.Default,
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));

            // The key has a single column, Id, taken from the local created above. A composite key
            // would list more properties in this array.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Adding a key does not by itself make it primary. This call makes Id the value EF
            // uses to tell entities of this type apart in the change tracker and in the table.
            runtimeEntityType.SetPrimaryKey(key);

            // This is the instance CreateAnnotations takes as its argument. The properties and
            // primary key are already in place on it.
            return runtimeEntityType;
        }

        /// <summary>
        /// Each annotation here is set explicitly, including the null ones. A null function,
        /// schema, SQL query, view or view schema means the type maps only to a plain table in the
        /// default schema.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the type is not backed by a database function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // With a null schema the table is addressed by its name alone, which suits SQLite.
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            // A null SQL query means rows come straight from the table rather than from a defining
            // query.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Every property above becomes a column of this table. Renaming it here without
            // changing the actual SQLite schema would point queries at a table that does not
            // exist.
            runtimeEntityType.AddAnnotation("Relational:TableName", "HearingSystems");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // With a null view name and view schema, reads use the HearingSystems table rather
            // than a view.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
