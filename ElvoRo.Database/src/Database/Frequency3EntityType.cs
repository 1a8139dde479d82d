/*
 * Builds the read-only Entity Framework Core runtime metadata for the Frequency value that a
 * Measurement holds as Hz2000, using the SQLite provider's type mappings. Create registers the
 * entity type, its columns and its composite key. CreateForeignKey1 then ties it to the
 * Measurement entity type as an owned, one-to-one dependent and adds the Hz2000 navigation.
 * CreateAnnotations places its columns in the "Measurement" table. Create has to run before
 * CreateForeignKey1, because that method finds the two key properties by name on the type Create
 * returns.
 */
namespace ElvoRo.Database
{
    internal class Frequency3EntityType
    {
        /// <summary>
        /// Returns the new entity type after adding every property and the primary key to it.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType Create(Microsoft.EntityFrameworkCore.Metadata.RuntimeModel model, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType baseEntityType = null)
        {
            // sharedClrType is true, so the Frequency CLR type can back more than one entity type;
            // the full name with the "#Frequency" suffix is what tells this one apart.
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.SubEntities.Measurement.Hz2000#Frequency",
                typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency),
                baseEntityType,
                sharedClrType: true);

            // With no property or field info this is a shadow property, so its value lives in the
            // change tracker and not on the Frequency object; Throw makes EF Core raise an error
            // if the key value is changed after the row has been saved.
            var measurementAudiogramEntityV2Id = runtimeEntityType.AddProperty(
                "MeasurementAudiogramEntityV2Id",
                typeof(System.Guid),
                propertyInfo: null,
                fieldInfo: null,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: new System.Guid("00000000-0000-0000-0000-000000000000"));
            // The SQLite Guid mapping decides how the key is written to its column and read back
            // from it.
            measurementAudiogramEntityV2Id.TypeMapping = Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteGuidTypeMapping.Default;

            var measurementId = runtimeEntityType.AddProperty(
                "MeasurementId",
                typeof(System.Guid),
                propertyInfo: null,
                fieldInfo: null,
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Throw,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: new System.Guid("00000000-0000-0000-0000-000000000000"));
            measurementId.TypeMapping = Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal.SqliteGuidTypeMapping.Default;

            // PreferField makes EF Core read and write the compiler-generated backing field
            // directly and skip the PointType property accessors.
            var pointType = runtimeEntityType.AddProperty(
                "PointType",
                typeof(ElvoRo.Database.V2.Entities.SubEntities.PointType),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetProperty(
                    "PointType",
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetField("<PointType>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField);
            // The enum is stored as its underlying int by plain casts; for example, a member whose
            // value is 3 is written as 3 and read back as (PointType)3. An int with no matching
            // member is still cast without any error.
            var pointTypeConverter = new Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                value => (int)value,
                value => (ElvoRo.Database.V2.Entities.SubEntities.PointType)value);
            // These comparers tell the change tracker when PointType has changed; enums are value
            // types, so the snapshot v => v is a real copy.
            var pointType_discriminator_ValueComparer = new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<ElvoRo.Database.V2.Entities.SubEntities.PointType>(
                (v1, v2) => object.Equals((object)v1, (object)v2),
                v => v.GetHashCode(),
                v => v);
            var pointType_elementMapping_ValueComparer = new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<ElvoRo.Database.V2.Entities.SubEntities.PointType>(
                (v1, v2) => object.Equals((object)v1, (object)v2),
                v => v.GetHashCode(),
                v => v);
            // This comparer works on the converted int, the value as the provider sees it.
            var pointType_jsonValueReaderWriter_ValueComparer = new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                (v1, v2) => (v1 == v2),
                v => v,
                v => v);
            // Starts from the default int mapping with the INTEGER store type, then adds the enum
            // converter, the comparers and a JSON reader/writer that converts through int in the
            // same way.
            pointType.TypeMapping = Microsoft.EntityFrameworkCore.Storage.IntTypeMapping.Default.Clone(
                converter: pointTypeConverter,
                comparer: pointType_discriminator_ValueComparer,
                keyComparer: pointType_elementMapping_ValueComparer,
                providerValueComparer: pointType_jsonValueReaderWriter_ValueComparer,
                mappingInfo: new Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"),
                jsonValueReaderWriter: new Microsoft.EntityFrameworkCore.Storage.Json.JsonConvertedValueReaderWriter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                    Microsoft.EntityFrameworkCore.Storage.Json.JsonInt32ReaderWriter.Instance,
                    new Microsoft.EntityFrameworkCore.Storage.ValueConversion.ValueConverter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(
                        value => (int)value,
                        value => (ElvoRo.Database.V2.Entities.SubEntities.PointType)value)));
            // The provider value 0 is run back through the converter to get the CLR value that
            // counts as "not set" for PointType.
            pointType.SetSentinelFromProviderValue(0);

            // dB is a plain int with no converter; a value of 0 counts as "not set".
            var dB = runtimeEntityType.AddProperty(
                "dB",
                typeof(int),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetProperty(
                    "dB",
                    System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency).GetField("<dB>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                afterSaveBehavior: Microsoft.EntityFrameworkCore.Metadata.PropertySaveBehavior.Save,
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                sentinel: 0);
            var dB_discriminator_ValueComparer = new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                (v1, v2) => (v1 == v2),
                v => v,
                v => v);
            var dB_elementMapping_ValueComparer = new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                (v1, v2) => (v1 == v2),
                v => v,
                v => v);
            var dB_jsonValueReaderWriter_ValueComparer = new Microsoft.EntityFrameworkCore.ChangeTracking.ValueComparer<int>(
                (v1, v2) => (v1 == v2),
                v => v,
                v => v);
            // Unlike PointType, this clone passes no converter, so the int goes to the INTEGER
            // column as it is.
            dB.TypeMapping = Microsoft.EntityFrameworkCore.Storage.IntTypeMapping.Default.Clone(
                comparer: dB_discriminator_ValueComparer,
                keyComparer: dB_elementMapping_ValueComparer,
                providerValueComparer: dB_jsonValueReaderWriter_ValueComparer,
                mappingInfo: new Microsoft.EntityFrameworkCore.Storage.RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER"));

            // The key is made of the two shadow Guids, so a Frequency row has no identity of its
            // own and is found by the key values of its owning Measurement.
            var key = runtimeEntityType.AddKey(
                new[] { measurementAudiogramEntityV2Id, measurementId });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// Links this entity type to the principal Measurement entity type. Both properties must
        /// already exist, so Create has to be called first.
        /// </summary>
        public static Microsoft.EntityFrameworkCore.Metadata.RuntimeForeignKey CreateForeignKey1(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType declaringEntityType, Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType principalEntityType)
        {
            // The dependent's two properties line up by position with the principal's key over
            // AudiogramEntityV2Id and Id, so the principal type must already have a key over those
            // two properties. unique and required make this a one-to-one link. ownership marks
            // Frequency as owned, and Cascade removes it when its Measurement is deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MeasurementAudiogramEntityV2Id"), declaringEntityType.FindProperty("MeasurementId") }, principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AudiogramEntityV2Id"), principalEntityType.FindProperty("Id") }), principalEntityType,
                deleteBehavior: Microsoft.EntityFrameworkCore.DeleteBehavior.Cascade,
                unique: true,
                required: true,
                ownership: true);

            // The navigation sits on the principal (onDependent is false), so the dependent has no
            // navigation back to Measurement. eagerLoaded makes queries for a Measurement load
            // Hz2000 without an explicit Include.
            var hz2000 = principalEntityType.AddNavigation("Hz2000",
                runtimeForeignKey,
                onDependent: false,
                typeof(ElvoRo.Database.V2.Entities.SubEntities.Frequency),
                propertyInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Measurement).GetProperty("Hz2000", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                fieldInfo: typeof(ElvoRo.Database.V2.Entities.SubEntities.Measurement).GetField("<Hz2000>k__BackingField", System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.DeclaredOnly),
                propertyAccessMode: Microsoft.EntityFrameworkCore.PropertyAccessMode.PreferField,
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Sets the relational annotations after the model is built; the null values mean no
        /// schema, function, SQL query or view is used.
        /// </summary>
        public static void CreateAnnotations(Microsoft.EntityFrameworkCore.Metadata.RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            // The Frequency columns go into the "Measurement" table, not into a table of their
            // own.
            runtimeEntityType.AddAnnotation("Relational:TableName", @"Measurement");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
