/*
 * Describes to Entity Framework Core, at runtime, a one-to-one owned Frequency value held in the
 * Hz250 property of a Measurement, stored in columns of the Measurement table. Create must run
 * first: it registers the entity type under a shared-CLR-type name, adds its four properties and
 * sets a composite primary key. CreateForeignKey1 then looks those key properties up by name,
 * links them to the owner's key over AudiogramEntityV2Id and Id, and adds the owner's navigation.
 * CreateAnnotations sets the relational table mapping on the same entity type.
 */
using System;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;
using Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using ElvoRo.Database.V2.Entities.SubEntities;

#pragma warning disable 219, 612, 618
#nullable disable

namespace ElvoRo.Database
{
    internal class Frequency4EntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // Setting sharedClrType to true lets the one Frequency class back several entity
            // types, and the part of the name after # tells this one apart as the value reached
            // through Hz250.
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.SubEntities.Measurement.Hz250#Frequency",
                typeof(Frequency),
                baseEntityType,
                sharedClrType: true);

            // This shadow property has no CLR member, and the foreign key later ties it to the
            // owner's AudiogramEntityV2Id. PropertySaveBehavior.Throw makes any change after
            // saving fail instead of rewriting the key.
            var id = runtimeEntityType.AddProperty(
                "MeasurementAudiogramEntityV2Id",
                typeof(Guid),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            id.TypeMapping = SqliteGuidTypeMapping.Default;

            var measurementId = runtimeEntityType.AddProperty(
                "MeasurementId",
                typeof(Guid),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            measurementId.TypeMapping = SqliteGuidTypeMapping.Default;

            // The enum is stored as its int value, so a PointType with numeric value 2 writes 2 to
            // the INTEGER column and reads back as (PointType)2. The same converter is used when
            // the value is read or written as JSON.
            var pointType = runtimeEntityType.AddProperty(
                "PointType",
                typeof(PointType),
                propertyInfo: typeof(Frequency).GetProperty("PointType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Frequency).GetField("<PointType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            pointType.TypeMapping = IntTypeMapping.Default.Clone(
                converter: new ValueConverter<PointType, int>(
                    value => (int)value,
                    value => (PointType)value),
                comparer: new ValueComparer<PointType>(
                    (v1, v2) => object.Equals(v1, v2),
                    v => v.GetHashCode(),
                    v => v),
                keyComparer: new ValueComparer<PointType>(
                    (v1, v2) => object.Equals(v1, v2),
                    v => v.GetHashCode(),
                    v => v),
                providerValueComparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                mappingInfo: new RelationalTypeMappingInfo(storeTypeName: "INTEGER"),
                jsonValueReaderWriter: new JsonConvertedValueReaderWriter<PointType, int>(JsonInt32ReaderWriter.Instance, new ValueConverter<PointType, int>(
                    value => (int)value,
                    value => (PointType)value)));
            // The provider value 0 is passed back through the converter, so (PointType)0 becomes
            // the value EF treats as not set.
            pointType.SetSentinelFromProviderValue(0);

            // With a sentinel of 0, a dB of 0 counts as not set, which is the same as the int
            // default.
            var dB = runtimeEntityType.AddProperty(
                "dB",
                typeof(int),
                propertyInfo: typeof(Frequency).GetProperty("dB", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Frequency).GetField("<dB>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            // Plain equality is enough here, and the snapshot can be the value itself because int
            // is a value type.
            dB.TypeMapping = IntTypeMapping.Default.Clone(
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
                mappingInfo: new RelationalTypeMappingInfo(storeTypeName: "INTEGER"));

            // The key is made only of the two owner-key columns, so each owner row has at most one
            // Hz250 Frequency.
            var key = runtimeEntityType.AddKey(
                new[] { id, measurementId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // This needs Create to have run on declaringEntityType. The principal must also
            // already have a key over exactly these two properties, in this order. The ! operators
            // only silence nullability warnings. Cascade deletes the Frequency with its owner,
            // required and unique make the link one-to-one, and ownership makes it an owned type.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MeasurementAudiogramEntityV2Id")!, declaringEntityType.FindProperty("MeasurementId")! },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AudiogramEntityV2Id")!, principalEntityType.FindProperty("Id")! })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: true,
                ownership: true);

            // onDependent false puts the navigation on the owner, and eagerLoaded loads Hz250
            // whenever a Measurement is queried.
            var hz250 = principalEntityType.AddNavigation("Hz250",
                runtimeForeignKey,
                onDependent: false,
                typeof(Frequency),
                propertyInfo: typeof(Measurement).GetProperty("Hz250", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Measurement).GetField("<Hz250>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true,
                lazyLoadingEnabled: true);
            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // Only the table name is set here. The null schema, view, function and SQL query
            // entries leave this a plain mapping to the Measurement table.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Measurement");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
