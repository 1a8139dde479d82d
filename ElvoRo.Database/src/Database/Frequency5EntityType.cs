/*
 * Builds the runtime Entity Framework Core metadata for a Frequency value owned by a Measurement
 * through its Hz3000 navigation and stored in the Measurement table. Create registers the entity
 * type with two shadow key properties plus the mapped PointType and dB properties.
 * CreateForeignKey1 then ties that type to its owner. CreateAnnotations sets the table mapping.
 * Create must run before CreateForeignKey1, which finds the key columns by name, and the principal
 * type must already define AudiogramEntityV2Id, Id and a key over them.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using ElvoRo.Database.V2.Entities.SubEntities;

#pragma warning disable 219, 612, 618
#nullable disable

namespace ElvoRo.Database
{
    internal class Frequency5EntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The name combines owner type, navigation and CLR type, and sharedClrType lets the
            // Frequency class be registered under this distinct name rather than its own type
            // name.
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.SubEntities.Measurement.Hz3000#Frequency",
                typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Frequency),
                baseEntityType,
                sharedClrType: true);

            // Shadow property with no CLR property or field that copies the owner's audiogram id;
            // Throw after save means changing it on a tracked, saved instance raises an error
            // instead of updating.
            var measurementAudiogramEntityV2Id = runtimeEntityType.AddProperty(
                "MeasurementAudiogramEntityV2Id",
                typeof(global::System.Guid),
                propertyInfo: null,
                fieldInfo: null,
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            // Guid values use the SQLite Guid mapping for storage.
            measurementAudiogramEntityV2Id.TypeMapping = SqliteGuidTypeMapping.Default;

            // Second shadow key part, carrying the owning Measurement's Id.
            var measurementId = runtimeEntityType.AddProperty(
                "MeasurementId",
                typeof(global::System.Guid),
                propertyInfo: null,
                fieldInfo: null,
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            measurementId.TypeMapping = SqliteGuidTypeMapping.Default;

            // PointType is read and written through the auto-property's compiler-named backing
            // field rather than the property accessor.
            var pointType = runtimeEntityType.AddProperty(
                "PointType",
                typeof(global::ElvoRo.Database.V2.Entities.SubEntities.PointType),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetProperty("PointType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetField("<PointType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never);
            // The enum is stored as its underlying int in an INTEGER column, for example a member
            // with value 2 is written as 2 and read back by casting 2 to PointType, and JSON uses
            // the same conversion.
            pointType.TypeMapping = IntTypeMapping.Default.Clone(
                converter: new ValueConverter<global::ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                    v => (int)v,
                    v => (global::ElvoRo.Database.V2.Entities.SubEntities.PointType)v),
                comparer: new ValueComparer<global::ElvoRo.Database.V2.Entities.SubEntities.PointType>(
                    (v1, v2) => object.Equals(v1, v2),
                    v => v.GetHashCode(),
                    v => v),
                keyComparer: new ValueComparer<global::ElvoRo.Database.V2.Entities.SubEntities.PointType>(
                    (v1, v2) => object.Equals(v1, v2),
                    v => v.GetHashCode(),
                    v => v),
                providerValueComparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                jsonValueReaderWriter: new global::Microsoft.EntityFrameworkCore.Storage.Json.JsonConvertedValueReaderWriter<global::ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                    global::Microsoft.EntityFrameworkCore.Storage.Json.JsonInt32ReaderWriter.Instance,
                    new ValueConverter<global::ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                        v => (int)v,
                        v => (global::ElvoRo.Database.V2.Entities.SubEntities.PointType)v)),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));
            // A PointType whose integer value is 0 counts as the unset sentinel.
            pointType.SetSentinelFromProviderValue(0);

            // dB is a plain int whose sentinel is 0, so a 0 reading is indistinguishable from an
            // unset value for that purpose.
            var db = runtimeEntityType.AddProperty(
                "dB",
                typeof(int),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetProperty("dB", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetField("<dB>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                valueGenerated: ValueGenerated.Never,
                sentinel: 0);
            // Identity comparers and an INTEGER store type, with no converter since the CLR and
            // provider types are both int.
            db.TypeMapping = IntTypeMapping.Default.Clone(
                comparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                keyComparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                providerValueComparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // The composite key reuses the owner's two key values, so each Measurement row carries
            // at most one of these Frequency values.
            var key = runtimeEntityType.AddKey(
                new[] { measurementAudiogramEntityV2Id, measurementId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // Unique, required and owned with cascade delete: removing the Measurement removes
            // this Frequency with it. The principal key is looked up by the owner's
            // AudiogramEntityV2Id and Id properties in that order, matching the dependent
            // properties pairwise.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MeasurementAudiogramEntityV2Id"), declaringEntityType.FindProperty("MeasurementId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AudiogramEntityV2Id"), principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                ownership: true);

            // The navigation lives on the principal (onDependent false) and is eager loaded, so
            // queries for a Measurement bring back Hz3000 without an explicit Include.
            var hz3000 = principalEntityType.AddNavigation("Hz3000",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Frequency),
                typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Measurement).GetProperty("Hz3000", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Measurement).GetField("<Hz3000>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Null annotations leave function, schema, SQL query and view mappings unset.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Mapping to the Measurement table puts these columns in the owner's row rather than a
            // separate table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Measurement");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
