/*
 * Describes to EF Core how the Frequency value behind a Measurement's Hz1500 property is stored,
 * as an owned entity type that the owning Measurement holds. Create registers the type with two
 * Guid key columns, an enum-backed PointType and an integer dB. CreateForeignKey1 has to run after
 * Create and after the principal Measurement type has been built, because it looks up their
 * properties and key by name; it then ties the two types together and adds the Hz1500 navigation.
 * CreateAnnotations maps the type to a table named "Measurement".
 */
#pragma warning disable 219, 612, 618
#nullable disable

using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

namespace ElvoRo.Database
{
    internal class Frequency2EntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // With sharedClrType true, the Frequency CLR type can back several entity types, and
            // only this name tells them apart, so it must stay unique and tied to the Hz1500
            // navigation.
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.SubEntities.Measurement.Hz1500#Frequency",
                typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency),
                baseEntityType,
                sharedClrType: true);

            // No propertyInfo or fieldInfo is given, so this key value lives only in EF's change
            // tracker and not on the Frequency object. With Throw, changing it after the row has
            // been saved raises an exception.
            var MeasurementAudiogramEntityV2Id = runtimeEntityType.AddProperty(
                "MeasurementAudiogramEntityV2Id",
                typeof(Guid),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.Never,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            MeasurementAudiogramEntityV2Id.TypeMapping = Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteGuidTypeMapping.Default;

            // This is the second half of the composite key. It pairs by position with the owner's
            // Id in CreateForeignKey1.
            var MeasurementId = runtimeEntityType.AddProperty(
                "MeasurementId",
                typeof(Guid),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGenerated: ValueGenerated.Never,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            MeasurementId.TypeMapping = Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteGuidTypeMapping.Default;

            // Reads and writes go through the public property and its auto-property backing field,
            // both looked up on Frequency itself and not on its base types.
            var PointType = runtimeEntityType.AddProperty(
                "PointType",
                typeof(ElvoRo.Database.V2.Entities.SubEntities.PointType),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetProperty("PointType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetField("<PointType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The enum is cast to int and stored as INTEGER. A member whose underlying value is 3
            // is written as 3 and read back as (PointType)3. JSON values use the same converter,
            // so JSON also holds the integer.
            PointType.TypeMapping = Microsoft.EntityFrameworkCore.Storage.IntTypeMapping.Default.Clone(
                comparer: new ValueComparer<ElvoRo.Database.V2.Entities.SubEntities.PointType>(
                    (v1, v2) => object.Equals(v1, v2),
                    v => v.GetHashCode(),
                    v => v),
                keyComparer: new ValueComparer<ElvoRo.Database.V2.Entities.SubEntities.PointType>(
                    (v1, v2) => object.Equals(v1, v2),
                    v => v.GetHashCode(),
                    v => v),
                providerValueComparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"),
                converter: new ValueConverter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                    value => (int)value,
                    value => (ElvoRo.Database.V2.Entities.SubEntities.PointType)value),
                jsonValueReaderWriter: new JsonConvertedValueReaderWriter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                    JsonInt32ReaderWriter.Instance,
                    new ValueConverter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                        value => (int)value,
                        value => (ElvoRo.Database.V2.Entities.SubEntities.PointType)value)));
            // The enum member whose underlying integer is 0 counts as the unset value.
            PointType.SetSentinelFromProviderValue(0);

            // This is a plain integer column with 0 as its unset value.
            var dB = runtimeEntityType.AddProperty(
                "dB",
                typeof(int),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetProperty("dB", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetField("<dB>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // All three comparers compare values, so a change counts as modified only when the
            // integer differs.
            dB.TypeMapping = Microsoft.EntityFrameworkCore.Storage.IntTypeMapping.Default.Clone(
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

            // The order here must match the dependent property order in CreateForeignKey1, because
            // foreign key columns pair with key columns by position.
            var key = runtimeEntityType.AddKey(
                new[] { MeasurementAudiogramEntityV2Id, MeasurementId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // FindProperty and FindKey work by name, so these names must match the ones added in
            // Create and on the principal type. The key is unique, required and owned, which makes
            // each Measurement hold at most one Hz1500 Frequency. Deleting the owner deletes it
            // too.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MeasurementAudiogramEntityV2Id"), declaringEntityType.FindProperty("MeasurementId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AudiogramEntityV2Id"), principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                ownership: true);

            // onDependent false puts the navigation on the principal, Measurement.Hz1500.
            // eagerLoaded means it loads together with its owner.
            var hz1500 = principalEntityType.AddNavigation("Hz1500",
                runtimeForeignKey,
                onDependent: false,
                typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Measurement).GetProperty("Hz1500", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Measurement).GetField("<Hz1500>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            // The foreign key is returned so the caller can keep building the relationship graph.
            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // The null function, schema, SQL query and view annotations leave only the table
            // mapping below in effect.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The rows are stored in a table named "Measurement".
            runtimeEntityType.AddAnnotation("Relational:TableName", "Measurement");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
