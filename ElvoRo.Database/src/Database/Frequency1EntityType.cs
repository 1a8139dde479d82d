/*
 * Describes to Entity Framework Core's runtime model how a Frequency value is stored as an owned
 * part of a Measurement, reached through its Hz125 property, with SQLite column mappings. Create
 * registers the entity type and its two Guid key columns, PointType and dB, and sets the composite
 * primary key. CreateForeignKey1 links those key columns to the owner's key and adds the Hz125
 * navigation. CreateAnnotations places the columns in the Measurement table. CreateForeignKey1
 * must run after Create, because it looks up the key properties that Create adds.
 */
using ElvoRo.Database.V2.Entities.SubEntities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using System;
using System.Collections.Concurrent;
using System.Reflection;
using System.Reflection.Emit;

namespace ElvoRo.Database
{
    /// <summary>
    /// Holds only static builders that act on RuntimeModel objects passed in; the class keeps no
    /// state of its own.
    /// </summary>
    internal class Frequency1EntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // sharedClrType lets several entity types use the one Frequency CLR type, so the
            // string name is what sets this entity type apart from any other Frequency-typed
            // entity in the model.
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.SubEntities.Measurement.Hz125#Frequency",
                typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency),
                baseEntityType,
                sharedClrType: true);

            // No propertyInfo or fieldInfo is given, so this column exists only in the model and
            // not on the Frequency class; its value comes from the owner's key. With
            // afterSaveBehavior Throw, changing it once the row is saved fails instead of
            // re-keying the row.
            var mEAudiogramEntityV2Id = 
                runtimeEntityType.AddProperty("MeasurementAudiogramEntityV2Id", typeof(Guid),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Throw,
                    sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            // Uses the SQLite provider's default Guid mapping, so this column has the same storage
            // form as the owner's Guid key it must match.
            mEAudiogramEntityV2Id.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteGuidTypeMapping.Default;

            // Second shadow key part, set up the same way as the first; together the two identify
            // the owning Measurement.
            var measurementId =
                runtimeEntityType.AddProperty("MeasurementId", typeof(Guid),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Throw,
                    sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            measurementId.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteGuidTypeMapping.Default;

            // PreferField makes EF read and write the auto-property's backing field directly, so
            // any logic in the property's accessors is bypassed when entities are loaded or
            // tracked.
            var pointType = 
                runtimeEntityType.AddProperty("PointType", typeof(ElvoRo.Database.V2.Entities.SubEntities.PointType),
                    propertyInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetProperty("PointType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetField("<PointType>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save);
            // The enum is stored as an SQLite INTEGER by casting to int and back. For example, a
            // member whose underlying value is 2 is written as 2 and read back as (PointType)2. An
            // integer with no named member still casts back without error. The JSON reader and
            // writer use the same conversion.
            pointType.TypeMapping = global::Microsoft.EntityFrameworkCore.Storage.IntTypeMapping.Default
                .Clone(
                    comparer: new ValueComparer<ElvoRo.Database.V2.Entities.SubEntities.PointType>(
                        (ElvoRo.Database.V2.Entities.SubEntities.PointType v1, ElvoRo.Database.V2.Entities.SubEntities.PointType v2) => object.Equals((object)v1, (object)v2),
                        (ElvoRo.Database.V2.Entities.SubEntities.PointType v) => v.GetHashCode(),
                        (ElvoRo.Database.V2.Entities.SubEntities.PointType v) => v),
                    keyComparer: new ValueComparer<ElvoRo.Database.V2.Entities.SubEntities.PointType>(
                        (ElvoRo.Database.V2.Entities.SubEntities.PointType v1, ElvoRo.Database.V2.Entities.SubEntities.PointType v2) => object.Equals((object)v1, (object)v2),
                        (ElvoRo.Database.V2.Entities.SubEntities.PointType v) => v.GetHashCode(),
                        (ElvoRo.Database.V2.Entities.SubEntities.PointType v) => v),
                    providerValueComparer: new ValueComparer<int>(
                        (int v1, int v2) => v1 == v2,
                        (int v) => v,
                        (int v) => v),
                    mappingInfo: new RelationalTypeMappingInfo(
                        storeTypeName: "INTEGER"),
                    converter: new ValueConverter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                        v => (int)v,
                        v => (ElvoRo.Database.V2.Entities.SubEntities.PointType)v,
                        null),
                    jsonValueReaderWriter: new global::Microsoft.EntityFrameworkCore.Storage.Json.JsonConvertedValueReaderWriter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                        global::Microsoft.EntityFrameworkCore.Storage.Json.JsonInt32ReaderWriter.Instance,
                        new ValueConverter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                            v => (int)v,
                            v => (ElvoRo.Database.V2.Entities.SubEntities.PointType)v,
                            null)));
            // The enum value converted from provider value 0 becomes this property's sentinel, the
            // value EF treats as not set.
            pointType.SetSentinelFromProviderValue(0);

            // dB maps through its property and backing field like PointType, but as a plain int
            // with a sentinel of 0.
            var dB =
                runtimeEntityType.AddProperty("dB", typeof(int),
                    propertyInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetProperty("dB", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    fieldInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetField("<dB>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                    propertyAccessMode: PropertyAccessMode.PreferField,
                    nullable: false,
                    concurrencyToken: false,
                    valueGenerated: ValueGenerated.Never,
                    beforeSaveBehavior: PropertySaveBehavior.Save,
                    afterSaveBehavior: PropertySaveBehavior.Save,
                    sentinel: 0);
            // No converter is needed: the int goes straight to an INTEGER column, and the
            // comparers use plain equality with the value itself as both hash and snapshot.
            dB.TypeMapping = global::Microsoft.EntityFrameworkCore.Storage.IntTypeMapping.Default
                .Clone(
                    comparer: new ValueComparer<int>(
                        (int v1, int v2) => v1 == v2,
                        (int v) => v,
                        (int v) => v),
                    keyComparer: new ValueComparer<int>(
                        (int v1, int v2) => v1 == v2,
                        (int v) => v,
                        (int v) => v),
                    providerValueComparer: new ValueComparer<int>(
                        (int v1, int v2) => v1 == v2,
                        (int v) => v,
                        (int v) => v),
                    mappingInfo: new RelationalTypeMappingInfo(
                        storeTypeName: "INTEGER"));
            // The primary key is made only of the two shadow Guids, so a Frequency row takes its
            // whole identity from its owner. For example, an owner with AudiogramEntityV2Id A and
            // Id M gives a Hz125 row keyed (A, M).
            var key = runtimeEntityType.AddKey(
                new[] { mEAudiogramEntityV2Id, measurementId });
            runtimeEntityType.SetPrimaryKey(key);
            return runtimeEntityType;
        }

        /// <summary>
        /// Builds the ownership link. unique allows at most one Frequency per owner, required means
        /// it cannot exist without one, and Cascade deletes it together with its owner. The
        /// FindProperty and FindKey results are dereferenced with the null-forgiving operator, so
        /// the principal must already have AudiogramEntityV2Id and Id as a key.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MeasurementAudiogramEntityV2Id")!, declaringEntityType.FindProperty("MeasurementId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AudiogramEntityV2Id")!, principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                ownership: true);

            // The navigation is added on the owner only (onDependent false), so Frequency holds no
            // reference back. eagerLoaded makes EF load Hz125 together with the owning Measurement
            // by default.
            principalEntityType.AddNavigation("Hz125", runtimeForeignKey, onDependent: false, typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency), propertyInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Measurement).GetProperty("Hz125", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), fieldInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Measurement).GetField("<Hz125>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly), propertyAccessMode: PropertyAccessMode.PreferField, eagerLoaded: true, lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Only sets relational mapping names; it does not depend on the key or foreign key being
        /// created first.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Places the Frequency columns in the table named Measurement instead of a separate
            // table. The null function, schema, SQL query and view entries leave those mappings
            // unset.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Measurement");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
