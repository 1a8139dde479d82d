/*
 * Describes the GlassesEntityV2 class to Entity Framework Core at run time for a SQLite store.
 * Create registers the entity type in a RuntimeModel, adds each mapped column with its reflection
 * accessors, save rules and SQLite type mapping, then makes Id the primary key. CreateAnnotations
 * then attaches the relational annotations that map the entity to the Glasses table. Members
 * inherited from EntityBaseV2 (Id, IsDeleted, ShouldSync, UpdatedFromServerAt) are resolved on
 * that base class; the rest are resolved on GlassesEntityV2 itself. The two methods share no
 * state, and the entity type that Create returns is the kind of value CreateAnnotations takes.
 * Warnings CS0219, CS0612 and CS0618 (unused locals and obsolete members) are switched off, and
 * nullable reference annotations are disabled for the file.
 */
using System;
using System.Reflection;
using ElvoRo.Database;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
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
    /// Holds only static methods and no fields, so nothing is shared between calls and no instance
    /// is ever needed. Being internal, it is reachable only from inside this assembly.
    /// </summary>
    internal class GlassesEntityV2EntityType
    {
        /// <summary>
        /// Adds the entity type to the given model and returns it. baseEntityType is handed
        /// straight to AddEntityType, so with the default null the entity is registered with no
        /// EF-level base type, even though its CLR class takes members from EntityBaseV2. Each
        /// property is added first and gets its TypeMapping on the very next statement, so no
        /// property leaves this method without a store mapping. Only columns and the key are set
        /// here; the table name comes from CreateAnnotations.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name string is the full CLR type name, and the typeof argument must be that same
            // class: the string is how the model identifies the entity type, while the CLR type is
            // what tracked instances are checked against.
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.GlassesEntityV2",
                typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2),
                baseEntityType);

            // Id is declared on EntityBaseV2, so both lookups target that class. Type.GetField
            // with NonPublic and Instance does not return private fields declared on a base class,
            // so the backing field <Id>k__BackingField is only found from its declaring type.
            // ValueGenerated.Never means EF supplies no value, so code that creates a row must set
            // Id itself. afterSaveBehavior Throw makes SaveChanges fail if Id is changed on an
            // entity that has already been saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(Guid), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw);
            // Uses the SQLite provider's own Guid mapping as it stands, rather than a cloned
            // generic mapping with custom comparers. The key column's stored form and its
            // comparisons therefore come from the provider.
            id.TypeMapping = SqliteGuidTypeMapping.Default;

            // BoughtAt is backed by a named field, _boughtAt, rather than an auto-property backing
            // field, so its property has hand-written accessors. PreferField makes EF read and
            // write _boughtAt directly when loading and saving, which skips whatever those
            // accessors do. It is a non-nullable DateTime with no nullable flag, so the column is
            // required. Its sentinel is DateTime.MinValue with Unspecified kind.
            var boughtAt = runtimeEntityType.AddProperty(
                "BoughtAt",
                typeof(DateTime),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("BoughtAt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(DateTime), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("_boughtAt", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // SQLite has no native date type, so the provider's DateTime mapping converts values
            // to and from the form kept in the column. Swapping this mapping changes how rows that
            // already exist are read back.
            boughtAt.TypeMapping = SqliteDateTimeTypeMapping.Default;

            // The GetProperty overload used in every lookup passes a return type and an empty
            // parameter array. It therefore matches only a non-indexed property whose type is
            // exactly the one given, here string. If the property is renamed or retyped, the
            // lookup yields null. nullable: true lets the column hold NULL, and reference-typed
            // properties like this one carry no sentinel argument.
            var frameDescription = runtimeEntityType.AddProperty(
                "FrameDescription",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("FrameDescription", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<FrameDescription>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The default SQLite string mapping stores the value as TEXT. No length or size is
            // given here, so nothing at this level limits how long a description can be.
            frameDescription.TypeMapping = SqliteStringTypeMapping.Default;

            // This is a second free-text description, mapped the same way as FrameDescription. The
            // property name and the literal <GlassesDescription>k__BackingField field name are
            // both matched as written, so renaming the CLR property means changing both strings
            // here.
            var glassesDescription = runtimeEntityType.AddProperty(
                "GlassesDescription",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("GlassesDescription", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<GlassesDescription>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Uses the same default string mapping as every other text column in this entity;
            // nothing is set per column.
            glassesDescription.TypeMapping = SqliteStringTypeMapping.Default;

            // IsDeleted is declared on EntityBaseV2 like Id, so both reflection lookups go to the
            // base class. It is a required bool with sentinel false. It is mapped as an ordinary
            // saved column, and nothing in this mapping filters rows by it.
            var isDeleted = runtimeEntityType.AddProperty(
                "IsDeleted",
                typeof(bool),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetProperty("IsDeleted", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(bool), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetField("<IsDeleted>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // bool gets a cloned BoolTypeMapping whose store type is INTEGER, because SQLite has
            // no boolean column type. The comparers serve, in order, change tracking, key
            // comparison and values in provider form. All three compare with == and take a
            // snapshot by returning the value itself, which already is a copy for a value type.
            isDeleted.TypeMapping = BoolTypeMapping.Default.Clone(
                comparer: new ValueComparer<bool>(
                    (bool v1, bool v2) => v1 == v2,
                    (bool v) => v.GetHashCode(),
                    (bool v) => v),
                keyComparer: new ValueComparer<bool>(
                    (bool v1, bool v2) => v1 == v2,
                    (bool v) => v.GetHashCode(),
                    (bool v) => v),
                providerValueComparer: new ValueComparer<bool>(
                    (bool v1, bool v2) => v1 == v2,
                    (bool v) => v.GetHashCode(),
                    (bool v) => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // The left lens is described by four nullable strings: Manufacturer, Name, Options and
            // Type. The right lens has the matching four further down. The mapping does not tie
            // either side's columns together, so any of the eight can be NULL on its own.
            var lensLeftManufacturer = runtimeEntityType.AddProperty(
                "LensLeftManufacturer",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("LensLeftManufacturer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<LensLeftManufacturer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // A NULL here reads back as a null string. Empty and null stay distinct, since no
            // converter turns one into the other.
            lensLeftManufacturer.TypeMapping = SqliteStringTypeMapping.Default;

            // The property lookup passes both Public and NonPublic, so it finds the property
            // whatever its accessibility. The backing-field lookup passes only NonPublic, because
            // auto-property backing fields are private.
            var lensLeftName = runtimeEntityType.AddProperty(
                "LensLeftName",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("LensLeftName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<LensLeftName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The same TEXT mapping as the other lens strings; no comparer override is given, so
            // plain string equality drives change detection.
            lensLeftName.TypeMapping = SqliteStringTypeMapping.Default;

            // Options is a single string column, not a collection or owned type. Any structure
            // inside the text is left to the code that reads and writes the entity.
            var lensLeftOptions = runtimeEntityType.AddProperty(
                "LensLeftOptions",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("LensLeftOptions", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<LensLeftOptions>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Mapped as plain TEXT with no value converter, so the string is written exactly as
            // the entity holds it.
            lensLeftOptions.TypeMapping = SqliteStringTypeMapping.Default;

            // Type is a plain string with no converter, so values are stored verbatim and nothing
            // in the mapping limits them to a fixed set.
            var lensLeftType = runtimeEntityType.AddProperty(
                "LensLeftType",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("LensLeftType", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<LensLeftType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Same default string mapping; a NULL Type and an empty Type are stored differently.
            lensLeftType.TypeMapping = SqliteStringTypeMapping.Default;

            // The right-lens group starts here. It repeats the left group's four nullable string
            // columns in the same order and with identical settings.
            var lensRightManufacturer = runtimeEntityType.AddProperty(
                "LensRightManufacturer",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("LensRightManufacturer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<LensRightManufacturer>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Identical to the left-side manufacturer mapping; the two columns are independent.
            lensRightManufacturer.TypeMapping = SqliteStringTypeMapping.Default;

            // Matched by literal name against LensRightName and its backing field, exactly as on
            // the left side.
            var lensRightName = runtimeEntityType.AddProperty(
                "LensRightName",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("LensRightName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<LensRightName>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Plain TEXT mapping, nullable, with no conversion.
            lensRightName.TypeMapping = SqliteStringTypeMapping.Default;

            // Like its left counterpart, this is free text in one column with no parsing at the
            // model level.
            var lensRightOptions = runtimeEntityType.AddProperty(
                "LensRightOptions",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("LensRightOptions", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<LensRightOptions>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The default string mapping; no per-column store type is given.
            lensRightOptions.TypeMapping = SqliteStringTypeMapping.Default;

            // Last of the right-lens strings, with the same shape as LensLeftType.
            var lensRightType = runtimeEntityType.AddProperty(
                "LensRightType",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("LensRightType", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<LensRightType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Stored verbatim as TEXT; no enum or lookup conversion is applied.
            lensRightType.TypeMapping = SqliteStringTypeMapping.Default;

            // OrderNumber is a string, so in queries its values sort and compare as text. For
            // example, "10" orders before "9", because the first characters '1' and '9' are
            // compared first.
            var orderNumber = runtimeEntityType.AddProperty(
                "OrderNumber",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("OrderNumber", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<OrderNumber>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The default string mapping keeps leading zeros and any non-digit characters exactly
            // as given.
            orderNumber.TypeMapping = SqliteStringTypeMapping.Default;

            // This is the first of the nullable double measurements. Each is mapped to a REAL
            // column and may be NULL, which keeps "no value" apart from 0.0.
            var refBackVertexDistance = runtimeEntityType.AddProperty(
                "RefBackVertexDistance",
                typeof(double?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefBackVertexDistance", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefBackVertexDistance>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Two values count as equal when both are null, or when both have values and
            // double.Equals returns true. double.Equals treats NaN as equal to NaN, unlike ==, so
            // a NaN compared against a NaN snapshot is not reported as changed. Example: snapshot
            // null, current 12.0. The first clause fails because one side has no value, and the
            // second fails because not both are null, so the property is marked modified.
            refBackVertexDistance.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // RefFrameBowAngle is a single value for the entity, not split into left and right
            // like the per-lens Ref values that follow. It has the same nullable REAL mapping.
            var refFrameBowAngle = runtimeEntityType.AddProperty(
                "RefFrameBowAngle",
                typeof(double?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefFrameBowAngle", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefFrameBowAngle>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The hash lambda gives 0 for null and the double's own hash otherwise, so 0.0, whose
            // hash is also 0, shares a hash with null. That only causes a collision, because the
            // equality lambda still tells them apart.
            refFrameBowAngle.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // The left-side Ref values begin here in alphabetical order. The right side later
            // repeats the same names with Right instead of Left and the same CLR types, including
            // which are int? and which are plain double.
            var refLeftAdd = runtimeEntityType.AddProperty(
                "RefLeftAdd",
                typeof(double?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefLeftAdd", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefLeftAdd>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The snapshot lambda rebuilds the nullable from its value, or returns
            // default(double?), which is null. Because double? is a value type this is a plain
            // copy, and later values are compared against it.
            refLeftAdd.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // RefLeftAxis is int?, not double?, so only whole numbers can be held and the column
            // is INTEGER. Fractional axis values cannot be represented without changing the CLR
            // type and this mapping together.
            var refLeftAxis = runtimeEntityType.AddProperty(
                "RefLeftAxis",
                typeof(int?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefLeftAxis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(int?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefLeftAxis>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Two values are equal when both are null or both hold the same int. The hash is the
            // int itself, or 0 for null, so null and 0 hash alike. Equality still separates them:
            // comparing null with 0 fails the first clause because one side has no value, fails
            // the second because one side has a value, and so yields false and the change is
            // tracked.
            refLeftAxis.TypeMapping = IntTypeMapping.Default.Clone(
                comparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : default(int?)),
                keyComparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : default(int?)),
                providerValueComparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : default(int?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // RefLeftCyl is nullable, unlike RefLeftSph further down, which is a required double.
            var refLeftCyl = runtimeEntityType.AddProperty(
                "RefLeftCyl",
                typeof(double?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefLeftCyl", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefLeftCyl>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // mappingInfo sets only the store type name REAL. Precision, scale and size stay
            // unset, since a SQLite REAL is an 8-byte floating-point value regardless.
            refLeftCyl.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // Nullable double with REAL storage; a NULL height reads back as null, not 0.0.
            var refLeftHeight = runtimeEntityType.AddProperty(
                "RefLeftHeight",
                typeof(double?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefLeftHeight", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefLeftHeight>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The same three double? comparers as the other nullable measurements, so NaN and null
            // behave here as described above.
            refLeftHeight.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // The name string, the GetProperty argument and the backing-field name all embed this
            // long name. Each must match the CLR member exactly, or the reflection lookup returns
            // null.
            var refLeftMonocularCentrationDistance = runtimeEntityType.AddProperty(
                "RefLeftMonocularCentrationDistance",
                typeof(double?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefLeftMonocularCentrationDistance", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefLeftMonocularCentrationDistance>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // providerValueComparer compares values in their store form. These doubles have no
            // value converter, so the store form is the same double? and all three comparers use
            // identical lambdas.
            refLeftMonocularCentrationDistance.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // Nullable double mapped to REAL; no unit or range check is applied at the model
            // level.
            var refLeftPantoscopicAngle = runtimeEntityType.AddProperty(
                "RefLeftPantoscopicAngle",
                typeof(double?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefLeftPantoscopicAngle", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefLeftPantoscopicAngle>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The same nullable-double mapping as the other left-side measurements.
            refLeftPantoscopicAngle.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // RefLeftPr is a nullable double while RefLeftPrBa, next, is int?. The two are
            // therefore stored in REAL and INTEGER columns respectively.
            var refLeftPr = runtimeEntityType.AddProperty(
                "RefLeftPr",
                typeof(double?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefLeftPr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefLeftPr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The equality clause checks HasValue on both sides before casting, so the (double)
            // casts never run on a null and cannot throw.
            refLeftPr.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // This is a nullable whole-number value listed next to RefLeftPr. Nothing in this
            // mapping ties the two together, so one can hold a value while the other stays NULL.
            var refLeftPrBa = runtimeEntityType.AddProperty(
                "RefLeftPrBa",
                typeof(int?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefLeftPrBa", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(int?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefLeftPrBa>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // int? mapping on an INTEGER column. The snapshot is a plain copy, and null maps to
            // default(int?).
            refLeftPrBa.TypeMapping = IntTypeMapping.Default.Clone(
                comparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : default(int?)),
                keyComparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : default(int?)),
                providerValueComparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : default(int?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // RefLeftSph is one of only two Ref properties that are non-nullable double; the other
            // is RefRightSph. Its column is required and its sentinel is 0d. An entity whose
            // RefLeftSph was never assigned is saved with 0.0, not NULL, so an unset value cannot
            // be told apart from a real zero.
            var refLeftSph = runtimeEntityType.AddProperty(
                "RefLeftSph",
                typeof(double),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefLeftSph", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefLeftSph>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0d,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // For a plain double the comparers call v1.Equals(v2) directly and take a snapshot by
            // returning v. NaN equals NaN here too, and 0.0 and -0.0 compare equal, so switching
            // between those two is not tracked as a change.
            refLeftSph.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double>(
                    (double v1, double v2) => v1.Equals(v2),
                    (double v) => v.GetHashCode(),
                    (double v) => v),
                keyComparer: new ValueComparer<double>(
                    (double v1, double v2) => v1.Equals(v2),
                    (double v) => v.GetHashCode(),
                    (double v) => v),
                providerValueComparer: new ValueComparer<double>(
                    (double v1, double v2) => v1.Equals(v2),
                    (double v) => v.GetHashCode(),
                    (double v) => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // This is the right-side counterpart of RefLeftAdd, with the same type and mapping.
            // The right group runs Add, Axis, Cyl, Height, MonocularCentrationDistance,
            // PantoscopicAngle, Pr, PrBa and Sph, in the same order as the left.
            var refRightAdd = runtimeEntityType.AddProperty(
                "RefRightAdd",
                typeof(double?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefRightAdd", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefRightAdd>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Identical nullable-double comparers and REAL store type as the left-side Add.
            refRightAdd.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // As on the left, Axis is int? and is stored as INTEGER.
            var refRightAxis = runtimeEntityType.AddProperty(
                "RefRightAxis",
                typeof(int?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefRightAxis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(int?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefRightAxis>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // With the int? comparers, null and 0 share hash 0 but never compare equal.
            refRightAxis.TypeMapping = IntTypeMapping.Default.Clone(
                comparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : default(int?)),
                keyComparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : default(int?)),
                providerValueComparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : default(int?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // Nullable, so a missing cylinder value is stored as NULL rather than 0.0.
            var refRightCyl = runtimeEntityType.AddProperty(
                "RefRightCyl",
                typeof(double?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefRightCyl", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefRightCyl>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The same double? comparer set; both values must have a value, or both be null, to
            // count as unchanged.
            refRightCyl.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // Nullable double, REAL column, mirroring RefLeftHeight.
            var refRightHeight = runtimeEntityType.AddProperty(
                "RefRightHeight",
                typeof(double?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefRightHeight", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefRightHeight>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // No converter is involved, so the model value and the provider value are the same
            // double?.
            refRightHeight.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // As with the left side, the three literal names here must match the CLR member
            // exactly.
            var refRightMonocularCentrationDistance = runtimeEntityType.AddProperty(
                "RefRightMonocularCentrationDistance",
                typeof(double?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefRightMonocularCentrationDistance", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefRightMonocularCentrationDistance>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The same nullable-double mapping as its left counterpart.
            refRightMonocularCentrationDistance.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // Nullable REAL column, mirroring RefLeftPantoscopicAngle.
            var refRightPantoscopicAngle = runtimeEntityType.AddProperty(
                "RefRightPantoscopicAngle",
                typeof(double?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefRightPantoscopicAngle", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefRightPantoscopicAngle>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The double? comparers here also use double.Equals, so NaN stays equal to NaN.
            refRightPantoscopicAngle.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // A nullable double stored as REAL, while RefRightPrBa that follows is int? stored as
            // INTEGER.
            var refRightPr = runtimeEntityType.AddProperty(
                "RefRightPr",
                typeof(double?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefRightPr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefRightPr>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The same comparer and REAL settings as RefLeftPr.
            refRightPr.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : default(double?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // A whole-number nullable value, independent of RefRightPr in this mapping.
            var refRightPrBa = runtimeEntityType.AddProperty(
                "RefRightPrBa",
                typeof(int?),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefRightPrBa", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(int?), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefRightPrBa>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // INTEGER storage with int? comparers; hash 0 is shared by null and 0.
            refRightPrBa.TypeMapping = IntTypeMapping.Default.Clone(
                comparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : default(int?)),
                keyComparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : default(int?)),
                providerValueComparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : default(int?)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // A required double with sentinel 0d, like RefLeftSph. The right sphere value is never
            // NULL in the column, and an unassigned one is saved as 0.0.
            var refRightSph = runtimeEntityType.AddProperty(
                "RefRightSph",
                typeof(double),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("RefRightSph", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(double), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<RefRightSph>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0d,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Plain double comparers using Equals, so 0.0 and -0.0 count as the same value and NaN
            // matches NaN.
            refRightSph.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double>(
                    (double v1, double v2) => v1.Equals(v2),
                    (double v) => v.GetHashCode(),
                    (double v) => v),
                keyComparer: new ValueComparer<double>(
                    (double v1, double v2) => v1.Equals(v2),
                    (double v) => v.GetHashCode(),
                    (double v) => v),
                providerValueComparer: new ValueComparer<double>(
                    (double v1, double v2) => v1.Equals(v2),
                    (double v) => v.GetHashCode(),
                    (double v) => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // A nullable string column with the default TEXT mapping; no length limit is given.
            var seller = runtimeEntityType.AddProperty(
                "Seller",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("Seller", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<Seller>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // The same default string mapping as the other text columns.
            seller.TypeMapping = SqliteStringTypeMapping.Default;

            // ShouldSync is declared on EntityBaseV2, so both lookups target that class. It is a
            // required bool with sentinel false and is saved on both insert and update.
            var shouldSync = runtimeEntityType.AddProperty(
                "ShouldSync",
                typeof(bool),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetProperty("ShouldSync", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(bool), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetField("<ShouldSync>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Stored as INTEGER like IsDeleted, since SQLite has no boolean type. All three
            // comparers use == and return the value itself as the snapshot.
            shouldSync.TypeMapping = BoolTypeMapping.Default.Clone(
                comparer: new ValueComparer<bool>(
                    (bool v1, bool v2) => v1 == v2,
                    (bool v) => v.GetHashCode(),
                    (bool v) => v),
                keyComparer: new ValueComparer<bool>(
                    (bool v1, bool v2) => v1 == v2,
                    (bool v) => v.GetHashCode(),
                    (bool v) => v),
                providerValueComparer: new ValueComparer<bool>(
                    (bool v1, bool v2) => v1 == v2,
                    (bool v) => v.GetHashCode(),
                    (bool v) => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // TrafficSuitability is a nullable string, not a bool or enum, so whatever text the
            // entity holds is stored unchanged.
            var trafficSuitability = runtimeEntityType.AddProperty(
                "TrafficSuitability",
                typeof(string),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetProperty("TrafficSuitability", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(string), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.GlassesEntityV2).GetField("<TrafficSuitability>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // Default TEXT mapping with no converter.
            trafficSuitability.TypeMapping = SqliteStringTypeMapping.Default;

            // UpdatedFromServerAt lives on EntityBaseV2 and is backed by the named field
            // _updatedFromServerAt, so its property has hand-written accessors. PreferField makes
            // EF go through the field and skip them. The column is a required DateTime with
            // sentinel DateTime.MinValue of Unspecified kind.
            var updatedFromServerAt = runtimeEntityType.AddProperty(
                "UpdatedFromServerAt",
                typeof(DateTime),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetProperty("UpdatedFromServerAt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, typeof(DateTime), new Type[0], null),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.EntityBaseV2).GetField("_updatedFromServerAt", BindingFlags.NonPublic | BindingFlags.Instance),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified),
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save);
            // SQLite-specific DateTime mapping, the same as for BoughtAt.
            updatedFromServerAt.TypeMapping = SqliteDateTimeTypeMapping.Default;

            // The key is built from the Id property alone. It can only be created after Id has
            // been added to the entity type, which is why it comes after all AddProperty calls.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Making this key primary makes Id the identity the change tracker uses for
            // GlassesEntityV2. Two tracked objects with the same Id in one context conflict, and
            // attaching the second one raises an error.
            runtimeEntityType.SetPrimaryKey(key);

            // Hands back the fully populated entity type. Table and view annotations are not on it
            // yet; CreateAnnotations adds those.
            return runtimeEntityType;
        }

        /// <summary>
        /// Adds relational metadata to an entity type built by Create. Only the table name is given
        /// a value; the other five annotations are set explicitly to null.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the entity is not read from a table-valued database
            // function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // A null schema means SQL refers to the table without a schema prefix.
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            // A null SQL query means rows come from the table itself, not from a raw SQL
            // statement.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table name Glasses differs from the class name GlassesEntityV2. Queries read and
            // write the Glasses table, so renaming the class does not change the table name.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Glasses");
            // A null view name means the entity is mapped to the Glasses table only, and not also
            // to a database view.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // Null because there is no view name, so there is no view schema to set either.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
