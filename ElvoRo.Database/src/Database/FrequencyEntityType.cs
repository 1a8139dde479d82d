/*
 * Builds the runtime metadata that tells Entity Framework Core how to store a Frequency value as
 * the Hz1000 part of a Measurement, in a table named "Measurement" on SQLite. Create must run
 * before CreateForeignKey1, because CreateForeignKey1 looks up by name the two key properties that
 * Create adds. The principal type passed to CreateForeignKey1 must already have a key on
 * AudiogramEntityV2Id and Id. CreateAnnotations then sets the table mapping for the type that
 * Create returned.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using ElvoRo.Database.V2.Entities.SubEntities;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Builders;
using Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.Json;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using Microsoft.EntityFrameworkCore.ValueGeneration;

namespace ElvoRo.Database
{
	internal class FrequencyEntityType
	{
		public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
		{
			// The name includes the owner path because Frequency is a shared CLR type, so the same
			// class can back other owned entity types under different names.
			var runtimeEntityType = model.AddEntityType("ElvoRo.Database.V2.Entities.SubEntities.Measurement.Hz1000#Frequency", typeof(Frequency), baseEntityType, sharedClrType: true, changeTrackingStrategy: ChangeTrackingStrategy.Snapshot);

			// Both key columns are shadow properties with no CLR member, so their values exist
			// only in the change tracker. Throw makes any change to them after saving raise an
			// error.
			var id = runtimeEntityType.AddProperty("MeasurementAudiogramEntityV2Id", typeof(Guid), afterSaveBehavior: PropertySaveBehavior.Throw, sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
			id.TypeMapping = SqliteGuidTypeMapping.Default;
			var storeEntityId = runtimeEntityType.AddProperty("MeasurementId", typeof(Guid), afterSaveBehavior: PropertySaveBehavior.Throw, sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
			storeEntityId.TypeMapping = SqliteGuidTypeMapping.Default;
			// The type is read and written through the compiler-backed field of the auto-property,
			// not through its accessor.
			var pointType = runtimeEntityType.AddProperty("PointType", typeof(PointType), propertyInfo: typeof(Frequency).GetProperty("PointType", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Frequency).GetField("<PointType>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly));
			// The PointType enum is stored as its underlying int in an INTEGER column, and JSON
			// uses the same cast. For example, a member with underlying value 2 is written as 2
			// and read back by casting 2 to PointType.
			pointType.TypeMapping = IntTypeMapping.Default.Clone(comparer: new ValueComparer<ElvoRo.Database.V2.Entities.SubEntities.PointType>((v1, v2) => object.Equals((object)v1, (object)v2), (v => v.GetHashCode()), (v => v)), keyComparer: new ValueComparer<ElvoRo.Database.V2.Entities.SubEntities.PointType>((v1, v2) => object.Equals((object)v1, (object)v2), (v => v.GetHashCode()), (v => v)), providerValueComparer: new ValueComparer<int>((v1, v2) => v1 == v2, (v => v), (v => v)), converter: new ValueConverter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>((value => (int)value), (value => (ElvoRo.Database.V2.Entities.SubEntities.PointType)value)), jsonValueReaderWriter: new JsonConvertedValueReaderWriter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>(JsonInt32ReaderWriter.Instance, new ValueConverter<ElvoRo.Database.V2.Entities.SubEntities.PointType, int>((value => (int)value), (value => (ElvoRo.Database.V2.Entities.SubEntities.PointType)value))), mappingInfo: new RelationalTypeMappingInfo(storeTypeName: "INTEGER"));
			// The sentinel is the enum value whose underlying int is 0.
			pointType.SetSentinelFromProviderValue(0);
			var dB = runtimeEntityType.AddProperty("dB", typeof(int), propertyInfo: typeof(Frequency).GetProperty("dB", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Frequency).GetField("<dB>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), sentinel: 0);
			dB.TypeMapping = IntTypeMapping.Default.Clone(comparer: new ValueComparer<int>((v1, v2) => v1 == v2, (v => v), (v => v)), keyComparer: new ValueComparer<int>((v1, v2) => v1 == v2, (v => v), (v => v)), providerValueComparer: new ValueComparer<int>((v1, v2) => v1 == v2, (v => v), (v => v)), mappingInfo: new RelationalTypeMappingInfo(storeTypeName: "INTEGER"));
			// Because the key is exactly the owner's key pair, each owning row can hold at most
			// one Hz1000 Frequency.
			var key = runtimeEntityType.AddKey(new[] { id, storeEntityId });
			runtimeEntityType.SetPrimaryKey(key);
			return runtimeEntityType;
		}

		public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
		{
			// This is a required, unique ownership link, so a Frequency cannot exist without its
			// Measurement, and deleting the Measurement also deletes it.
			var runtimeForeignKey = declaringEntityType.AddForeignKey((IReadOnlyList<RuntimeProperty>)new RuntimeProperty[2]
			{
				declaringEntityType.FindProperty("MeasurementAudiogramEntityV2Id"),
				declaringEntityType.FindProperty("MeasurementId")
			}, principalEntityType.FindKey(new[] { principalEntityType.FindProperty("AudiogramEntityV2Id"), principalEntityType.FindProperty("Id") }), principalEntityType, deleteBehavior: DeleteBehavior.Cascade, unique: true, required: true, ownership: true);
			// Eager loading brings Hz1000 along with every Measurement query, with no explicit
			// Include needed.
			principalEntityType.AddNavigation("Hz1000", runtimeForeignKey, onDependent: false, typeof(Frequency), propertyInfo: typeof(Measurement).GetProperty("Hz1000", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly), fieldInfo: typeof(Measurement).GetField("<Hz1000>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly), eagerLoaded: true);
			return runtimeForeignKey;
		}

		public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
		{
			// Null values leave the type unmapped to a function, view or raw SQL query, and use
			// the default schema, so only the table name applies.
			runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
			runtimeEntityType.AddAnnotation("Relational:Schema", null);
			runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
			runtimeEntityType.AddAnnotation("Relational:TableName", "Measurement");
			runtimeEntityType.AddAnnotation("Relational:ViewName", null);
			runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
		}
	}
}
