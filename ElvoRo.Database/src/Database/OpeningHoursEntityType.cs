/*
 * Builds the Entity Framework Core runtime metadata for OpeningHours as an owned collection of
 * BranchEntityV2, stored in an SQLite table named OpeningHours. Create registers the type with its
 * properties, type mappings and a composite primary key. CreateForeignKey1 links it to its owner
 * and adds the owner's navigation, and CreateAnnotations sets the table mapping. CreateForeignKey1
 * finds BranchEntityV2Id and the principal's Id by name, so Create must already have run and the
 * principal must already have a key on Id.
 */
namespace ElvoRo.Database
{
    using ElvoRo.Database.V2.Entities;
    using ElvoRo.Database.V2.Entities.SubEntities;
    using Microsoft.EntityFrameworkCore;
    using Microsoft.EntityFrameworkCore.ChangeTracking;
    using Microsoft.EntityFrameworkCore.Metadata;
    using Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal;
    using Microsoft.EntityFrameworkCore.Storage.Json;
    using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.EntityFrameworkCore.Storage;

    internal class OpeningHoursEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.SubEntities.OpeningHours",
                typeof(OpeningHours),
                baseEntityType);

            // BranchEntityV2Id has no property or field on OpeningHours, so it lives only in the
            // model and takes the owner's key value; it is never generated and, being part of the
            // key, throws if changed after saving.
            var bRANCH_ENTITY_V2_ID = runtimeEntityType.AddProperty(
                "BranchEntityV2Id",
                typeof(Guid),
                valueGenerated: ValueGenerated.Never,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            bRANCH_ENTITY_V2_ID.TypeMapping = SqliteGuidTypeMapping.Default;

            // Id is read and written through its backing field instead of the property setter,
            // gets a value on add, and throws if modified after saving because it is part of the
            // key.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                propertyInfo: typeof(OpeningHours).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(OpeningHours).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                valueGenerated: ValueGenerated.OnAdd,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            id.TypeMapping = SqliteGuidTypeMapping.Default;

            var dayOfWeek = runtimeEntityType.AddProperty(
                "DayOfWeek",
                typeof(DayOfWeek),
                propertyInfo: typeof(OpeningHours).GetProperty("DayOfWeek", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(OpeningHours).GetField("<DayOfWeek>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
            // The enum is stored as an INTEGER by a plain cast, so Wednesday is written as 3 and 3
            // is read back as Wednesday; the comparers test equality by boxed object.Equals and
            // snapshot the value as is, and the JSON reader-writer uses the same int conversion.
            dayOfWeek.TypeMapping = IntTypeMapping.Default.Clone(
                converter: new ValueConverter<DayOfWeek, int>(
                    v => (int)v,
                    v => (DayOfWeek)v),
                comparer: new ValueComparer<DayOfWeek>(
                    (v1, v2) => object.Equals((object)v1, (object)v2),
                    v => v.GetHashCode(),
                    v => v),
                keyComparer: new ValueComparer<DayOfWeek>(
                    (v1, v2) => object.Equals((object)v1, (object)v2),
                    v => v.GetHashCode(),
                    v => v),
                providerValueComparer: new ValueComparer<int>(
                    (v1, v2) => (v1 == v2),
                    v => v,
                    v => v),
                mappingInfo: new RelationalTypeMappingInfo(
                    storeTypeName: "INTEGER", dbType: null, fixedLength: null, size: null, precision: null, scale: null),
                jsonValueReaderWriter: new JsonConvertedValueReaderWriter<DayOfWeek, int>(
                    JsonInt32ReaderWriter.Instance,
                    new ValueConverter<DayOfWeek, int>(
                        v => (int)v,
                        v => (DayOfWeek)v)));

            // Provider value 0 converts back to DayOfWeek.Sunday, which becomes this property's
            // sentinel.
            dayOfWeek.SetSentinelFromProviderValue(0);

            // From and To are nullable strings with no converter, so the text the entity holds is
            // stored unchanged and may be null.
            var from = runtimeEntityType.AddProperty(
                "From",
                typeof(string),
                propertyInfo: typeof(OpeningHours).GetProperty("From", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(OpeningHours).GetField("<From>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            from.TypeMapping = SqliteStringTypeMapping.Default;

            var to = runtimeEntityType.AddProperty(
                "To",
                typeof(string),
                propertyInfo: typeof(OpeningHours).GetProperty("To", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(OpeningHours).GetField("<To>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                nullable: true);
            to.TypeMapping = SqliteStringTypeMapping.Default;

            // The key pairs the owner's id with the row's own Id, in that order, so each
            // opening-hours row is identified within its branch.
            var key = runtimeEntityType.AddKey(
                new[] { bRANCH_ENTITY_V2_ID, id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            // The foreign key reuses BranchEntityV2Id against the branch's Id; ownership and
            // required make each row belong to exactly one branch, and Cascade deletes the rows
            // when their branch is deleted.
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("BranchEntityV2Id") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                required: true,
                ownership: true);

            // The navigation sits on the branch side (onDependent false) as a List of
            // OpeningHours, and eagerLoaded makes every branch query bring its opening hours
            // along.
            principalEntityType.AddNavigation("OpeningHours",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<OpeningHours>),
                propertyInfo: typeof(BranchEntityV2).GetProperty("OpeningHours", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(BranchEntityV2).GetField("<OpeningHours>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                eagerLoaded: true);

            return runtimeForeignKey;
        }

        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            // Only the table name gets a value; the null function, SQL query and view annotations
            // leave the type mapped to the OpeningHours table alone, with no schema.
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "OpeningHours");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
