/*
 * Builds the EF Core runtime metadata for the owned Frequency value that a Measurement exposes as
 * Hz6000, for use in a precompiled model. Create registers the entity type, its columns and a
 * composite primary key. CreateForeignKey1 then ties the entity to its owning Measurement, and
 * CreateAnnotations maps it to the Measurement table. Create has to run first, because the other
 * two methods look up its properties by name. The principal type must already hold a key over
 * AudiogramEntityV2Id and Id.
 */
using System;
using System.Reflection;
using ElvoRo.Database.V2.Entities.SubEntities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.Storage.Json;

#pragma warning disable 219, 612, 618
#nullable enable

namespace ElvoRo.Database
{
    internal class Frequency8EntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType? baseEntityType = null)
        {
            // The sharedClrType flag lets more than one entity type use the Frequency class. This
            // entity is therefore told apart by this composed name rather than by its CLR type.
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.SubEntities.Measurement.Hz6000#Frequency",
                typeof(Frequency),
                baseEntityType,
                sharedClrType: true);

            // This is a shadow property with no CLR member, so it exists only in the model. It
            // carries the owner's AudiogramEntityV2Id. Setting afterSaveBehavior to Throw makes EF
            // reject any change to this value once the row is saved.
            var measurementAudiogramEntityV2Id = runtimeEntityType.AddProperty(
                "MeasurementAudiogramEntityV2Id",
                typeof(Guid),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            measurementAudiogramEntityV2Id.TypeMapping = SqliteGuidTypeMapping.Default;

            // This is the second shadow key column and carries the owner's Id. It is paired with
            // the property above in the same order as the principal key.
            var measurementId = runtimeEntityType.AddProperty(
                "MeasurementId",
                typeof(Guid),
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            measurementId.TypeMapping = SqliteGuidTypeMapping.Default;

            // EF is bound to both the public property and its auto-property backing field, so it
            // can read and write the value through the field.
            var pointType = runtimeEntityType.AddProperty(
                "PointType",
                typeof(ElvoRo.Database.V2.Entities.SubEntities.PointType),
                propertyInfo: typeof(Frequency).GetProperty("PointType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Frequency).GetField("<PointType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The enum is stored as an SQLite INTEGER by casting it to int and back, so a member
            // whose underlying value is 3 is written as 3. The snapshot lambda v => v is enough
            // because enums are value types. JSON reading and writing reuse the same conversion.
            pointType.TypeMapping = IntTypeMapping.Default
                .Clone(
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
                    converter: new ValueConverter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(v => (int)v, v => (ElvoRo.Database.V2.Entities.SubEntities.PointType)v),
                    jsonValueReaderWriter: new JsonConvertedValueReaderWriter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(JsonInt32ReaderWriter.Instance, new ValueConverter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(v => (int)v, v => (ElvoRo.Database.V2.Entities.SubEntities.PointType)v)));
            // A value of 0 is passed back through the converter. The enum value whose underlying
            // integer is 0 then counts as not yet set.
            pointType.SetSentinelFromProviderValue(0);

            // The dB property is a plain int mapped to INTEGER. A value of 0 is treated as not yet
            // set.
            var dB = runtimeEntityType.AddProperty(
                "dB",
                typeof(int),
                propertyInfo: typeof(Frequency).GetProperty("dB", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(Frequency).GetField("<dB>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                sentinel: 0);
            dB.TypeMapping = IntTypeMapping.Default
                .Clone(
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

            // The key spans the same two columns as the foreign key. This gives at most one
            // Frequency row for each owning Measurement.
            var key = runtimeEntityType.AddKey(
                new[] { measurementAudiogramEntityV2Id, measurementId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// The column order matters. MeasurementAudiogramEntityV2Id pairs with AudiogramEntityV2Id
        /// and MeasurementId pairs with Id. Together, unique, required and ownership make the
        /// Frequency a one-to-one owned part of Measurement, and Cascade deletes it along with its
        /// owner.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MeasurementAudiogramEntityV2Id")!, declaringEntityType.FindProperty("MeasurementId")!,
 },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AudiogramEntityV2Id")!, principalEntityType.FindProperty("Id")!,
 })!,
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: true,
                required: true,
                ownership: true);

            // The navigation sits on the principal, because onDependent is false. Being
            // eager-loaded, Hz6000 is filled in whenever a Measurement is queried.
            var hz6000 = principalEntityType.AddNavigation("Hz6000",
                runtimeForeignKey,
                onDependent: false,
                typeof(Frequency),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Measurement).GetProperty("Hz6000", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Measurement).GetField("<Hz6000>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The table is Measurement, the same name as the owner's. The null annotations above
            // and below clear any function, schema, SQL query or view mapping.
            runtimeEntityType.AddAnnotation("Relational:TableName", "Measurement");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
