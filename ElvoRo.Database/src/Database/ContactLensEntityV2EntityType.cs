/*
 * Describes to EF Core how the ContactLensEntityV2 class maps onto a SQLite table, by building its
 * entry in a RuntimeModel directly in code. Create registers the entity type on the model it is
 * given and adds every persisted property with the reflected property and field EF should use. It
 * gives each property a SQLite type mapping, and for the number and flag columns also the
 * comparers used to detect changes; it then makes Id the primary key. CreateAnnotations takes the
 * entity type that Create returned and records the relational settings, chiefly the table name, so
 * Create must run first. Columns shared by all V2 entities are read from EntityBaseV2 and the rest
 * from ContactLensEntityV2 itself.
 */
namespace ElvoRo.Database
{
    using System;
    using System.Reflection;
    using ElvoRo.Database.V2.Entities;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal;
    using Microsoft.EntityFrameworkCore.Storage;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

    /// <summary>
    /// Has no fields and only static methods, so nothing is kept between calls; all state lives in
    /// the RuntimeModel and RuntimeEntityType objects the caller passes in.
    /// </summary>
    internal class ContactLensEntityV2EntityType
    {
        /// <summary>
        /// Builds the complete property list and primary key of the entity type and returns it, so
        /// the caller can pass it on to CreateAnnotations. There are 34 properties: the key, the
        /// other three EntityBaseV2 columns, and 30 columns declared on ContactLensEntityV2.
        /// baseEntityType defaults to null, which adds the type with no base type in the model
        /// unless a caller supplies one.
        /// </summary>
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name string is the one EF uses to look this type up in the model, and it matches
            // the full CLR name of the typeof argument next to it; if the class is renamed or
            // moved, both must change together.
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.ContactLensEntityV2",
                typeof(ContactLensEntityV2),
                baseEntityType);

            // Id is read from EntityBaseV2 with DeclaredOnly, so reflection finds it only on the
            // class that declares it; if the member moves to another class, these lookups return
            // null. Because afterSaveBehavior is Throw, changing Id on an entity that is already
            // saved makes the save fail. ValueGenerated.Never means neither EF nor the database
            // fills in a value, so new entities must have an Id assigned before they are added.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                propertyInfo: typeof(EntityBaseV2).GetProperty("Id", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityBaseV2).GetField("<Id>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            // Uses the SQLite provider's own Guid mapping instead of a cloned general mapping with
            // custom comparers, so Guid equality and the provider's default storage format apply.
            id.TypeMapping = SqliteGuidTypeMapping.Default;

            // BoughtAt is bound to the explicitly declared field _boughtAt rather than to an
            // auto-property backing field. EF by default reads and writes mapped members through
            // the field when one is given, so any logic in the BoughtAt accessors is not run when
            // rows are loaded. The sentinel is default(DateTime), the value EF treats as "not
            // assigned" for this non-nullable column.
            var boughtAt = runtimeEntityType.AddProperty(
                "BoughtAt",
                typeof(DateTime),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("BoughtAt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("_boughtAt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // The SQLite provider stores DateTime values as TEXT, so ordering and comparing them
            // in SQL follows the string format the mapping writes.
            boughtAt.TypeMapping = SqliteDateTimeTypeMapping.Default;

            // Only the name, the CLR type, the reflection members and nullability are given; the
            // save behaviour and value generation keep their defaults. A null Description is
            // written as NULL, since the column is declared nullable.
            var description = runtimeEntityType.AddProperty(
                "Description",
                typeof(string),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("Description", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<Description>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Every string column in this type uses the same default SQLite string mapping, so
            // values are stored as TEXT with no length limit set here.
            description.TypeMapping = SqliteStringTypeMapping.Default;

            // IsDeleted lives on EntityBaseV2 and is looked up there with DeclaredOnly, like Id.
            // It is non-nullable with sentinel false, so a newly created entity that never sets it
            // is saved with false.
            var isDeleted = runtimeEntityType.AddProperty(
                "IsDeleted",
                typeof(bool),
                propertyInfo: typeof(EntityBaseV2).GetProperty("IsDeleted", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityBaseV2).GetField("<IsDeleted>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                sentinel: false);
            // Clones the general bool mapping but sets the store type to INTEGER, so true is
            // written as 1 and false as 0. All three comparers use plain ==, hash through
            // GetHashCode, and snapshot by returning the value, which is enough because bool is a
            // value type with nothing to deep-copy. comparer drives change tracking, keyComparer
            // is used wherever the value takes part in a key, and providerValueComparer compares
            // values in their stored form.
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

            // Uses the explicit field _lensLeftLastReplacement, like BoughtAt, so loading bypasses
            // the property accessors; it is a required column whose sentinel is default(DateTime).
            var lensLeftLastReplacement = runtimeEntityType.AddProperty(
                "LensLeftLastReplacement",
                typeof(DateTime),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("LensLeftLastReplacement", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("_lensLeftLastReplacement", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Stored through the same SQLite DateTime mapping as BoughtAt.
            lensLeftLastReplacement.TypeMapping = SqliteDateTimeTypeMapping.Default;

            // The five left-lens text columns that follow (lot number, manufacturer, material,
            // name and replacement interval) all bind to auto-property backing fields, accept
            // NULL, and share the default SQLite string mapping.
            var lensLeftLotNumber = runtimeEntityType.AddProperty(
                "LensLeftLotNumber",
                typeof(string),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("LensLeftLotNumber", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<LensLeftLotNumber>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lensLeftLotNumber.TypeMapping = SqliteStringTypeMapping.Default;

            // Same shape as the lot number column: nullable string bound to its auto-property
            // backing field.
            var lensLeftManufacturer = runtimeEntityType.AddProperty(
                "LensLeftManufacturer",
                typeof(string),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("LensLeftManufacturer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<LensLeftManufacturer>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lensLeftManufacturer.TypeMapping = SqliteStringTypeMapping.Default;

            // Same shape as the other left-lens text columns; the field name must keep the exact
            // auto-property form shown for the reflection lookup to succeed.
            var lensLeftMaterial = runtimeEntityType.AddProperty(
                "LensLeftMaterial",
                typeof(string),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("LensLeftMaterial", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<LensLeftMaterial>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lensLeftMaterial.TypeMapping = SqliteStringTypeMapping.Default;

            // Nullable text column like its neighbours; a missing value round-trips as null rather
            // than an empty string.
            var lensLeftName = runtimeEntityType.AddProperty(
                "LensLeftName",
                typeof(string),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("LensLeftName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<LensLeftName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lensLeftName.TypeMapping = SqliteStringTypeMapping.Default;

            // Stored as free text and not as a number or a time span, so any parsing of the
            // interval happens outside this mapping.
            var lensLeftReplacementInterval = runtimeEntityType.AddProperty(
                "LensLeftReplacementInterval",
                typeof(string),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("LensLeftReplacementInterval", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<LensLeftReplacementInterval>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lensLeftReplacementInterval.TypeMapping = SqliteStringTypeMapping.Default;

            // Right-eye counterpart of LensLeftLastReplacement, bound to its own explicit field
            // _lensRightLastReplacement with the same required setting and sentinel.
            var lensRightLastReplacement = runtimeEntityType.AddProperty(
                "LensRightLastReplacement",
                typeof(DateTime),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("LensRightLastReplacement", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("_lensRightLastReplacement", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Same SQLite DateTime mapping as the other date columns.
            lensRightLastReplacement.TypeMapping = SqliteDateTimeTypeMapping.Default;

            // The right-lens text columns mirror the left-lens ones in name pattern, nullability
            // and mapping, so a change to one side usually needs the same change on the other.
            var lensRightLotNumber = runtimeEntityType.AddProperty(
                "LensRightLotNumber",
                typeof(string),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("LensRightLotNumber", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<LensRightLotNumber>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lensRightLotNumber.TypeMapping = SqliteStringTypeMapping.Default;

            // Nullable text column bound to its auto-property backing field.
            var lensRightManufacturer = runtimeEntityType.AddProperty(
                "LensRightManufacturer",
                typeof(string),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("LensRightManufacturer", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<LensRightManufacturer>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lensRightManufacturer.TypeMapping = SqliteStringTypeMapping.Default;

            // Nullable text column, mirror of LensLeftMaterial.
            var lensRightMaterial = runtimeEntityType.AddProperty(
                "LensRightMaterial",
                typeof(string),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("LensRightMaterial", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<LensRightMaterial>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lensRightMaterial.TypeMapping = SqliteStringTypeMapping.Default;

            // Nullable text column, mirror of LensLeftName.
            var lensRightName = runtimeEntityType.AddProperty(
                "LensRightName",
                typeof(string),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("LensRightName", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<LensRightName>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lensRightName.TypeMapping = SqliteStringTypeMapping.Default;

            // Stored as free text, mirror of LensLeftReplacementInterval.
            var lensRightReplacementInterval = runtimeEntityType.AddProperty(
                "LensRightReplacementInterval",
                typeof(string),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("LensRightReplacementInterval", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<LensRightReplacementInterval>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            lensRightReplacementInterval.TypeMapping = SqliteStringTypeMapping.Default;

            // Nullable text column on ContactLensEntityV2; nothing here makes it unique or indexes
            // it.
            var orderNumber = runtimeEntityType.AddProperty(
                "OrderNumber",
                typeof(string),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("OrderNumber", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<OrderNumber>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            orderNumber.TypeMapping = SqliteStringTypeMapping.Default;

            // The first of the nullable double columns; null is stored as NULL and read back as a
            // null double?, not as 0.
            var refLeftAdd = runtimeEntityType.AddProperty(
                "RefLeftAdd",
                typeof(double?),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("RefLeftAdd", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<RefLeftAdd>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Stores the value in a REAL column. Two values are equal only if both have a value
            // and double.Equals says they match, or both are null: 1.25 vs 1.25 gives true, null
            // vs null gives true, null vs 0.0 gives false. A null hashes to 0, the same as 0.0,
            // but equality still tells them apart. double.Equals, unlike ==, treats NaN as equal
            // to NaN, so a stored NaN is not reported as changed on every save. The snapshot just
            // copies the value.
            refLeftAdd.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // Nullable int column; an unset value round-trips as NULL rather than 0.
            var refLeftAxis = runtimeEntityType.AddProperty(
                "RefLeftAxis",
                typeof(int?),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("RefLeftAxis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<RefLeftAxis>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Stored in an INTEGER column. Equality requires both to be null, or both to have the
            // same int: 90 vs 90 gives true, 90 vs null gives false. The hash is the int itself,
            // so null and 0 both hash to 0, and equality keeps them apart. The snapshot copies the
            // value, which is all a value type needs.
            refLeftAxis.TypeMapping = IntTypeMapping.Default.Clone(
                comparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : null),
                keyComparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : null),
                providerValueComparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : null),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // Unlike the other refraction numbers, BaseCurve1 is a non-nullable double: the column
            // is required and the sentinel 0d is the value EF treats as unassigned. No
            // afterSaveBehavior is passed, so the default applies.
            var refLeftBaseCurve1 = runtimeEntityType.AddProperty(
                "RefLeftBaseCurve1",
                typeof(double),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("RefLeftBaseCurve1", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<RefLeftBaseCurve1>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                sentinel: 0d);
            // Non-nullable version of the double comparers: Equals for equality (NaN equals NaN,
            // 0.0 equals -0.0), GetHashCode for hashing, the value itself as snapshot, and a REAL
            // store type.
            refLeftBaseCurve1.TypeMapping = DoubleTypeMapping.Default.Clone(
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

            // The second base curve is optional, unlike BaseCurve1, so it is nullable and uses the
            // nullable double comparers.
            var refLeftBaseCurve2 = runtimeEntityType.AddProperty(
                "RefLeftBaseCurve2",
                typeof(double?),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("RefLeftBaseCurve2", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<RefLeftBaseCurve2>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Same comparer set as RefLeftAdd; both-null counts as equal and null-versus-number
            // counts as a change.
            refLeftBaseCurve2.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // Optional double column with the nullable comparers; null means no value was
            // recorded, which is different from a stored 0.
            var refLeftCyl = runtimeEntityType.AddProperty(
                "RefLeftCyl",
                typeof(double?),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("RefLeftCyl", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<RefLeftCyl>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Same nullable double comparers and REAL store type as the other optional refraction
            // numbers.
            refLeftCyl.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // Optional double column, mapped like RefLeftCyl.
            var refLeftDiameter = runtimeEntityType.AddProperty(
                "RefLeftDiameter",
                typeof(double?),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("RefLeftDiameter", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<RefLeftDiameter>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Same nullable double comparers and REAL store type.
            refLeftDiameter.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // Required double with sentinel 0d, like BaseCurve1; a stored value of 0 is the same
            // as the sentinel value EF treats as unassigned.
            var refLeftSph = runtimeEntityType.AddProperty(
                "RefLeftSph",
                typeof(double),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("RefLeftSph", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<RefLeftSph>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                sentinel: 0d);
            // Same non-nullable double comparers as RefLeftBaseCurve1.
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

            // The right-eye refraction properties from here on mirror the left-eye ones
            // one-for-one in type, nullability and mapping; Sph and BaseCurve1 are the only
            // required ones on each side.
            var refRightAdd = runtimeEntityType.AddProperty(
                "RefRightAdd",
                typeof(double?),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("RefRightAdd", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<RefRightAdd>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Same nullable double comparers as RefLeftAdd.
            refRightAdd.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // Nullable int, mirror of RefLeftAxis.
            var refRightAxis = runtimeEntityType.AddProperty(
                "RefRightAxis",
                typeof(int?),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("RefRightAxis", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<RefRightAxis>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Same nullable int comparers as RefLeftAxis: hash equals the value, null hashes to 0,
            // stored as INTEGER.
            refRightAxis.TypeMapping = IntTypeMapping.Default.Clone(
                comparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : null),
                keyComparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : null),
                providerValueComparer: new ValueComparer<int?>(
                    (int? v1, int? v2) => v1.HasValue && v2.HasValue && (int)v1 == (int)v2 || !v1.HasValue && !v2.HasValue,
                    (int? v) => v.HasValue ? (int)v : 0,
                    (int? v) => v.HasValue ? (int?)(int)v : null),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // Required double with sentinel 0d, mirror of RefLeftBaseCurve1.
            var refRightBaseCurve1 = runtimeEntityType.AddProperty(
                "RefRightBaseCurve1",
                typeof(double),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("RefRightBaseCurve1", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<RefRightBaseCurve1>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                sentinel: 0d);
            // Same non-nullable double comparers and REAL store type.
            refRightBaseCurve1.TypeMapping = DoubleTypeMapping.Default.Clone(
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

            // Optional double, mirror of RefLeftBaseCurve2.
            var refRightBaseCurve2 = runtimeEntityType.AddProperty(
                "RefRightBaseCurve2",
                typeof(double?),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("RefRightBaseCurve2", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<RefRightBaseCurve2>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Same nullable double comparers.
            refRightBaseCurve2.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // Optional double, mirror of RefLeftCyl.
            var refRightCyl = runtimeEntityType.AddProperty(
                "RefRightCyl",
                typeof(double?),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("RefRightCyl", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<RefRightCyl>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            refRightCyl.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // Optional double, mirror of RefLeftDiameter.
            var refRightDiameter = runtimeEntityType.AddProperty(
                "RefRightDiameter",
                typeof(double?),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("RefRightDiameter", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<RefRightDiameter>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            // Same nullable double comparers and REAL store type as the other optional numbers.
            refRightDiameter.TypeMapping = DoubleTypeMapping.Default.Clone(
                comparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                keyComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                providerValueComparer: new ValueComparer<double?>(
                    (double? v1, double? v2) => v1.HasValue && v2.HasValue && ((double)v1).Equals((double)v2) || !v1.HasValue && !v2.HasValue,
                    (double? v) => v.HasValue ? ((double)v).GetHashCode() : 0,
                    (double? v) => v.HasValue ? (double?)(double)v : null),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "REAL"));

            // Required double with sentinel 0d, mirror of RefLeftSph.
            var refRightSph = runtimeEntityType.AddProperty(
                "RefRightSph",
                typeof(double),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("RefRightSph", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<RefRightSph>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                sentinel: 0d);
            // Same non-nullable double comparers as RefLeftSph.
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

            // Nullable text column declared on ContactLensEntityV2 with the default string
            // mapping.
            var seller = runtimeEntityType.AddProperty(
                "Seller",
                typeof(string),
                propertyInfo: typeof(ContactLensEntityV2).GetProperty("Seller", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ContactLensEntityV2).GetField("<Seller>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            seller.TypeMapping = SqliteStringTypeMapping.Default;

            // Read from EntityBaseV2 like IsDeleted: a required flag with sentinel false, so an
            // entity that never sets it is saved with false.
            var shouldSync = runtimeEntityType.AddProperty(
                "ShouldSync",
                typeof(bool),
                propertyInfo: typeof(EntityBaseV2).GetProperty("ShouldSync", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityBaseV2).GetField("<ShouldSync>k__BackingField", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                sentinel: false);
            // Same INTEGER-backed bool mapping and comparers as IsDeleted: true is stored as 1 and
            // false as 0.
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

            // Declared on EntityBaseV2 but bound to its explicit field _updatedFromServerAt, so EF
            // writes the field directly and skips any logic in the property's setter. The column
            // is required, with default(DateTime) as its sentinel.
            var updatedFromServerAt = runtimeEntityType.AddProperty(
                "UpdatedFromServerAt",
                typeof(DateTime),
                propertyInfo: typeof(EntityBaseV2).GetProperty("UpdatedFromServerAt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(EntityBaseV2).GetField("_updatedFromServerAt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGenerated: ValueGenerated.Never,
                nullable: false,
                sentinel: new DateTime(1, 1, 1, 0, 0, 0, 0, DateTimeKind.Unspecified));
            // Same SQLite DateTime mapping as the other date columns.
            updatedFromServerAt.TypeMapping = SqliteDateTimeTypeMapping.Default;

            // The key holds only Id, so each row is identified by its Guid alone.
            var key = runtimeEntityType.AddKey(
                new[] { id });
            // Marks that key as the primary key; because Id's afterSaveBehavior is Throw, the key
            // can't be changed once the entity is saved.
            runtimeEntityType.SetPrimaryKey(key);

            // Returned so the caller can pass the same instance to CreateAnnotations.
            return runtimeEntityType;
        }

        /// <summary>
        /// Must get the entity type returned by Create. It only records relational metadata and
        /// does not add or change any properties.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // A null function name means the type is not mapped to a database function.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            // No schema is set, so the table is used without a schema prefix.
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            // A null SQL query means rows are read from the table, not from a custom query.
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The only non-null annotation: rows for this type are stored in and read from the
            // table ContactLens.
            runtimeEntityType.AddAnnotation("Relational:TableName", "ContactLens");
            // No view is set, so queries go to the table itself.
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            // With no view name, the view schema stays null as well.
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
