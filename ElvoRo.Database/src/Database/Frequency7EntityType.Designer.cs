using System;
using ElvoRo.Database;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Migrations;

#nullable disable

namespace ElvoRo.Database
{
    internal class Frequency7EntityType
    {
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.SubEntities.Measurement.Hz500#Frequency",
                typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Frequency),
                baseEntityType,
                sharedClrType: true);

            var measurementAudiogramEntityV2Id = runtimeEntityType.AddProperty(
                "MeasurementAudiogramEntityV2Id",
                typeof(global::System.Guid),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new global::System.Guid("00000000-0000-0000-0000-000000000000"));
            measurementAudiogramEntityV2Id.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteGuidTypeMapping.Default;

            var measurementId = runtimeEntityType.AddProperty(
                "MeasurementId",
                typeof(global::System.Guid),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new global::System.Guid("00000000-0000-0000-0000-000000000000"));
            measurementId.TypeMapping = global::Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteGuidTypeMapping.Default;

            var pointType = runtimeEntityType.AddProperty(
                "PointType",
                typeof(global::ElvoRo.Database.V2.Entities.SubEntities.PointType),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetProperty("PointType", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetField("<PointType>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly));
            pointType.TypeMapping = global::Microsoft.EntityFrameworkCore.Storage.IntTypeMapping.Default.Clone(
                comparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<global::ElvoRo.Database.V2.Entities.SubEntities.PointType>(
                        (v1, v2) => object.Equals(v1, v2),
                        v => v.GetHashCode(),
                        v => v),
                keyComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<global::ElvoRo.Database.V2.Entities.SubEntities.PointType>(
                        (v1, v2) => object.Equals(v1, v2),
                        v => v.GetHashCode(),
                        v => v),
                providerValueComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                        (v1, v2) => v1 == v2,
                        v => v,
                        v => v),
                mappingInfo: new global::Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"),
                converter: new global::Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<global::ElvoRo.Database.V2.Entities.SubEntities.PointType, int>((global::System.Linq.Expressions.Expression<global::System.Func<global::ElvoRo.Database.V2.Entities.SubEntities.PointType, int>>)(value => (int)value), (global::System.Linq.Expressions.Expression<global::System.Func<int, global::ElvoRo.Database.V2.Entities.SubEntities.PointType>>)(value => (global::ElvoRo.Database.V2.Entities.SubEntities.PointType)value)),
                jsonValueReaderWriter: new global::Microsoft.EntityFrameworkCore.Storage.Json.JsonConvertedValueReaderWriter<global::ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                    global::Microsoft.EntityFrameworkCore.Storage.Json.JsonInt32ReaderWriter.Instance,
                    new global::Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<global::ElvoRo.Database.V2.Entities.SubEntities.PointType, int>((global::System.Linq.Expressions.Expression<global::System.Func<global::ElvoRo.Database.V2.Entities.SubEntities.PointType, int>>)(value => (int)value), (global::System.Linq.Expressions.Expression<global::System.Func<int, global::ElvoRo.Database.V2.Entities.SubEntities.PointType>>)(value => (global::ElvoRo.Database.V2.Entities.SubEntities.PointType)value))));
            pointType.SetSentinelFromProviderValue(0);

            var dB = runtimeEntityType.AddProperty(
                "dB",
                typeof(int),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetProperty("dB", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetField("<dB>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                sentinel: 0);
            dB.TypeMapping = global::Microsoft.EntityFrameworkCore.Storage.IntTypeMapping.Default.Clone(
                comparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                        (v1, v2) => v1 == v2,
                        v => v,
                        v => v),
                keyComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                        (v1, v2) => v1 == v2,
                        v => v,
                        v => v),
                providerValueComparer: new global::Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                        (v1, v2) => v1 == v2,
                        v => v,
                        v => v),
                mappingInfo: new global::Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            var key = runtimeEntityType.AddKey(
                new[] { measurementAudiogramEntityV2Id, measurementId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static global::Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MeasurementAudiogramEntityV2Id"),
            declaringEntityType.FindProperty("MeasurementId") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AudiogramEntityV2Id"),
            principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: global::Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: true,
                required: true,
                ownership: true);

            var Hz500 = principalEntityType.AddNavigation("Hz500",
                runtimeForeignKey,
                onDependent: false,
                typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Frequency),
                propertyInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Measurement).GetProperty("Hz500", global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(global::ElvoRo.Database.V2.Entities.SubEntities.Measurement).GetField("<Hz500>k__BackingField", global::System.Reflection.BindingFlags.NonPublic | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(global::Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "Measurement");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
