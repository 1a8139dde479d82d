/*
 * Describes to Entity Framework Core how MessageAttachment records are stored in SQLite. Create
 * registers the type with its four columns and a two-part primary key. CreateForeignKey1 ties each
 * row to its owning MessageEntityV2 and adds that parent's Attachments collection.
 * CreateAnnotations maps the type to the MessageAttachment table. Create must run before
 * CreateForeignKey1, which looks up the MessageEntityV2Id property by name, and the parent's Id
 * key must already exist by then.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Infrastructure;
using Microsoft.EntityFrameworkCore.Metadata;
using Microsoft.EntityFrameworkCore.Metadata.Internal;
using Microsoft.EntityFrameworkCore.Sqlite.Storage.Internal;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.EntityFrameworkCore.Storage.ValueConversion;
using ElvoRo.Database.V2.Entities;
using ElvoRo.Database.V2.Entities.SubEntities;

namespace ElvoRo.Database
{
    /// <summary>
    /// Holds only static methods that keep no state between calls, so each call works solely on the
    /// model objects passed to it.
    /// </summary>
    internal class MessageAttachmentEntityType
    {
        public static RuntimeEntityType Create(RuntimeModel model, RuntimeEntityType baseEntityType = null)
        {
            // The type is registered as a plain, non-shared CLR type with no property bag.
            // baseEntityType is passed through unchanged and stays null unless a caller supplies
            // one.
            var runtimeEntityType = model.AddEntityType(
                "ElvoRo.Database.V2.Entities.SubEntities.MessageAttachment",
                typeof(MessageAttachment),
                baseEntityType,
                sharedClrType: false,
                indexerPropertyInfo: null,
                propertyBag: false);

            // MessageEntityV2Id has no CLR property or field, so it exists only in the model and
            // change tracker. Its value comes from the owning message through the foreign key
            // built in CreateForeignKey1. Because after-save behavior is Throw, changing it on a
            // saved attachment fails instead of moving the attachment to another message.
            var messageEntityV2Id = runtimeEntityType.AddProperty(
                "MessageEntityV2Id",
                typeof(Guid),
                propertyInfo: null,
                fieldInfo: null,
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGeneratorFactory: null,
                valueConverter: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            messageEntityV2Id.TypeMapping = SqliteGuidTypeMapping.Default;

            // Because Id is generated on add, EF supplies a value when a new attachment is tracked
            // with this property unset. Like the other key column, it cannot change once the row
            // is saved.
            var id = runtimeEntityType.AddProperty(
                "Id",
                typeof(Guid),
                propertyInfo: typeof(MessageAttachment).GetProperty("Id", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MessageAttachment).GetField("<Id>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.OnAdd,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Throw,
                valueGeneratorFactory: null,
                valueConverter: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            id.TypeMapping = SqliteGuidTypeMapping.Default;

            // AttachmentId is neither generated nor part of the key, so the caller must set it.
            // Unlike the key columns, it may be updated after saving.
            var attachmentId = runtimeEntityType.AddProperty(
                "AttachmentId",
                typeof(Guid),
                propertyInfo: typeof(MessageAttachment).GetProperty("AttachmentId", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MessageAttachment).GetField("<AttachmentId>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: false,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                valueGeneratorFactory: null,
                valueConverter: null,
                jsonValueReaderWriter: null,
                typeMapping: null,
                sentinel: new Guid("00000000-0000-0000-0000-000000000000"));
            attachmentId.TypeMapping = SqliteGuidTypeMapping.Default;

            // Name is the only nullable column, so a null string is stored as SQL NULL.
            var name = runtimeEntityType.AddProperty(
                "Name",
                typeof(string),
                propertyInfo: typeof(MessageAttachment).GetProperty("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MessageAttachment).GetField("<Name>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                nullable: true,
                concurrencyToken: false,
                valueGenerated: ValueGenerated.Never,
                beforeSaveBehavior: PropertySaveBehavior.Save,
                afterSaveBehavior: PropertySaveBehavior.Save,
                jsonValueReaderWriter: null,
                valueConverter: null,
                valueGeneratorFactory: null);
            name.TypeMapping = SqliteStringTypeMapping.Default;

            // The key pairs the parent's id with the attachment's own Id. Two attachments may
            // therefore share an Id if they belong to different messages: (message A, X) and
            // (message B, X) are distinct rows.
            var key = runtimeEntityType.AddKey(
                new[] { messageEntityV2Id, id });
            runtimeEntityType.SetPrimaryKey(key);

            return runtimeEntityType;
        }

        /// <summary>
        /// The relationship is owned, required and non-unique, so a message can hold many
        /// attachments and no attachment exists without one. Cascade delete means deleting a
        /// MessageEntityV2 removes its attachments.
        /// </summary>
        public static RuntimeForeignKey CreateForeignKey1(RuntimeEntityType declaringEntityType, RuntimeEntityType principalEntityType)
        {
            var runtimeForeignKey = declaringEntityType.AddForeignKey(new[] { declaringEntityType.FindProperty("MessageEntityV2Id") },
                principalEntityType.FindKey(new[] { principalEntityType.FindProperty("Id") }),
                principalEntityType,
                deleteBehavior: DeleteBehavior.Cascade,
                unique: false,
                required: true,
                requiredDependent: false,
                ownership: true);

            // The navigation lives only on the principal, because onDependent is false. Since it
            // is eager loaded, queries for messages bring their attachments along without an
            // explicit Include.
            var attachments = principalEntityType.AddNavigation("Attachments",
                runtimeForeignKey,
                onDependent: false,
                typeof(List<MessageAttachment>),
                propertyInfo: typeof(MessageEntityV2).GetProperty("Attachments", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                fieldInfo: typeof(MessageEntityV2).GetField("<Attachments>k__BackingField", BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly),
                propertyAccessMode: PropertyAccessMode.PreferField,
                eagerLoaded: true,
                lazyLoadingEnabled: true);

            return runtimeForeignKey;
        }

        /// <summary>
        /// Only the table name gets a value here. The schema, view, function and SQL query
        /// annotations are null, so the type maps straight to the MessageAttachment table with no
        /// schema.
        /// </summary>
        public static void CreateAnnotations(RuntimeEntityType runtimeEntityType)
        {
            runtimeEntityType.AddAnnotation("Relational:FunctionName", null);
            runtimeEntityType.AddAnnotation("Relational:Schema", null);
            runtimeEntityType.AddAnnotation("Relational:SqlQuery", null);
            runtimeEntityType.AddAnnotation("Relational:TableName", "MessageAttachment");
            runtimeEntityType.AddAnnotation("Relational:ViewName", null);
            runtimeEntityType.AddAnnotation("Relational:ViewSchema", null);
        }
    }
}
