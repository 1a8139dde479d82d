/*
 * Describes to Entity Framework Core's runtime model the Frequency value reached through the Hz750
 * navigation of Measurement, stored as an owned one-to-one dependent. Create builds the entity
 * type with two shadow Guid key properties, an enum PointType stored as an integer, and an integer
 * dB. CreateForeignKey1 then ties those two key properties to the principal's AudiogramEntityV2Id
 * and Id key and adds the Hz750 navigation. CreateAnnotations maps the type to the Measurement
 * table. Create must run first, because the other two methods work on the entity type it returns.
 */
using System;
using ElvoRo.Database.V2.Entities.SubEntities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;

#pragma warning disable 219, 612, 618
#nullable disable

namespace ElvoRo.Database
{
    internal class Frequency9EntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // sharedClrType lets more than one entity type use the Frequency class, so this name,
            // built from the owner path and the Hz750 navigation, is what tells this entity type
            // apart.
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.SubEntities.Measurement.Hz750#Frequency",
                typeof(Frequency),
                baseEntityType,
                sharedClrType: true);

            // With no property or field info this is a shadow property, so the change tracker
            // holds its value rather than the Frequency object. Throw after save means a saved key
            // value can never be changed.
            var measurementAudiogramEntityV2Id = runtimeEntityType.AddProperty(
                "MeasurementAudiogramEntityV2Id",
                typeof(Guid),
                propertyInfo: null,
                fieldInfo: null,
                propertyAccessMode: PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            measurementAudiogramEntityV2Id.TypeMapping = SqliteGuidTypeMapping.Default;

            // Second half of the composite key, matching the principal's Id in the foreign key set
            // up in CreateForeignKey1.
            var measurementId = runtimeEntityType.AddProperty(
                "MeasurementId",
                typeof(Guid),
                propertyInfo: null,
                fieldInfo: null,
                propertyAccessMode: PropertyAccessMode.PreferField,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            measurementId.TypeMapping = SqliteGuidTypeMapping.Default;

            var pointType = runtimeEntityType.AddProperty(
                "PointType",
                typeof(PointType),
                propertyInfo: typeof(Frequency).GetProperty("PointType", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Frequency).GetField("<PointType>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField);
            // The converter stores the enum as its underlying int and casts it back on read. For
            // example, a member whose value is 2 is written as 2 and read back as that member. The
            // comparers box both values for equality, and the snapshot is the value itself because
            // an enum is a value type.
            pointType.TypeMapping = IntTypeMapping.Default.Clone(
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"),
                converter: new ValueConverter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                    v => (int)v,
                    v => (ElvoRo.Database.V2.Entities.SubEntities.PointType)v),
                comparer: new ValueComparer<ElvoRo.Database.V2.Entities.SubEntities.PointType>(
                    (v1, v2) => object.Equals((object)v1, (object)v2),
                    v => v.GetHashCode(),
                    v => v),
                keyComparer: new ValueComparer<ElvoRo.Database.V2.Entities.SubEntities.PointType>(
                    (v1, v2) => object.Equals((object)v1, (object)v2),
                    v => v.GetHashCode(),
                    v => v),
                providerValueComparer: new ValueComparer<int>(
                    (v1, v2) => v1 == v2,
                    v => v,
                    v => v),
                jsonValueReaderWriter: new JsonConvertedValueReaderWriter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                    JsonInt32ReaderWriter.Instance,
                    new ValueConverter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                        v => (int)v,
                        v => (ElvoRo.Database.V2.Entities.SubEntities.PointType)v)));
            // The sentinel is given as a provider value, so the enum value that converts from 0 is
            // the one treated as unset.
            pointType.SetSentinelFromProviderValue(0);

            // An int mapped to an INTEGER column, with 0 as its unset sentinel.
            var dB = runtimeEntityType.AddProperty(
                "dB",
                typeof(int),
                propertyInfo: typeof(Frequency).GetProperty("dB", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Frequency).GetField("<dB>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                sentinel: 0);
            dB.TypeMapping = IntTypeMapping.Default.Clone(
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"),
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
                    v => v));

            // The primary key reuses the same two shadow columns that form the foreign key, so
            // each owner row has at most one Frequency row.
            var key = runtimeEntityType.AddKey(
                new[] { measurementAudiogramEntityV2Id, measurementId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The dependent's MeasurementAudiogramEntityV2Id and MeasurementId are matched, in
            // that order, to the principal's AudiogramEntityV2Id and Id key. Required, unique and
            // ownership make this an owned one-to-one link, and Cascade deletes the Frequency
            // whenever its owner is deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MeasurementAudiogramEntityV2Id"),
        declaringEntityType.FindProperty("MeasurementId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AudiogramEntityV2Id"),
        principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                unique: true,
                ownership: true);

            // The navigation lives on the principal (onDependent false). It is read and written
            // through Measurement's Hz750 backing field, and because it is eager loaded, queries
            // for the owner bring the Frequency along.
            principalEntityType.AddNavigation("Hz750",
                runtimeForeignKey,
                onDependent: false,
                typeof(Frequency),
                typeof(Measurement).GetProperty("Hz750", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                typeof(Measurement).GetField("<Hz750>k__BackingField", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: true,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Call this after Create. The null annotations state that no function, schema, raw SQL
        /// query or view is mapped.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The Frequency columns are placed in the table named Measurement.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Measurement");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
