/*
 * Builds a single Mapster configuration that copies data between API DTOs, old and V2 database
 * entities, and UI models, then exposes it through three generic Map methods. The constructor
 * creates the configuration with strict destination rules, registers every type pair in
 * InitializeConfig, compiles it, and only then wraps it in a Mapper, so every Map call runs
 * against rules that are already checked. Pairs that are not registered can still be mapped by
 * name convention at runtime. GetMessageType and GetServerIndex are used inside mapping rules to
 * derive values that have no matching source member.
 */
using Common.Interfaces;
using ElvoRo.Converter;
using ElvoRo.Database.V2.Entities;
using ElvoRo.Database.V2.Entities.SubEntities;
using ElvoRo.Models;
using ElvoRo.Models.SubModels;
using ElvoRo.Resources;
using TalviRex.Contracts.Next;
using TalviRex.Contracts.Next.Dtos;
using TalviRex.Contracts.Next.Dtos.SubDtos;
using MapsterMapper;

namespace ElvoRo.Services.Core;

public class MapperService : IMapperService
{
    /// <summary>
    /// Holds the registered type pairs; it is filled in the constructor and not changed after
    /// _mapper is created from it.
    /// </summary>
    private readonly Mapster.TypeAdapterConfig _config;
    /// <summary>
    /// Runs all mappings against _config; it is created only after the configuration has been
    /// compiled.
    /// </summary>
    private readonly Mapper _mapper;

    /// <summary>
    /// The order matters: the rules must be registered before ValidateConfig compiles them, or the
    /// compile would check an empty rule set.
    /// </summary>
    public MapperService()
    {
        _config = CreateConfig();
        InitializeConfig();
        ValidateConfig();
        _mapper = new Mapper(_config);
    }

    /// <summary>
    /// Picks the mapping from the runtime type of source, so this works even when the caller only
    /// holds an object reference.
    /// </summary>
    public TDestination Map<TDestination>(object source)
    {
        return _mapper.Map<TDestination>(source);
    }

    public TDestination Map<TSource, TDestination>(TSource source)
    {
        return _mapper.Map<TSource, TDestination>(source);
    }

    /// <summary>
    /// Copies source into the given destination instance instead of creating a new one; members
    /// marked Ignore keep the values they already have there.
    /// </summary>
    public TDestination Map<TSource, TDestination>(TSource source, TDestination destination)
    {
        return _mapper.Map<TSource, TDestination>(source, destination);
    }

    /// <summary>
    /// Compile with failFast true throws on the first pair whose rules cannot be built. Because
    /// RequireDestinationMemberSource is on, a destination member with no source and no Ignore
    /// fails here, at construction time, rather than during a later Map call.
    /// </summary>
    private void ValidateConfig()
    {
        _config.Compile(true);
    }

    /// <summary>
    /// RequireExplicitMapping false lets unregistered pairs map by convention.
    /// RequireDestinationMemberSource true makes every destination member need a source or an
    /// explicit Ignore, which is why most pairs below list ignored members.
    /// </summary>
    private static Mapster.TypeAdapterConfig CreateConfig()
    {
        return new Mapster.TypeAdapterConfig
        {
            RequireExplicitMapping = false,
            RequireDestinationMemberSource = true
        };
    }

    private void InitializeConfig()
    {

        #region sqlite mapper generic lists

        // Self-to-self copies of the list entities leave their child collections out. Mapping into
        // an existing instance keeps its list, and a new instance keeps the default.
        _config.ForType<Entities.CustomerConfigurationEntity, Entities.CustomerConfigurationEntity>()
            .Ignore(x => x.Devices);

        _config.ForType<Entities.AppointmentListEntity, Entities.AppointmentListEntity>()
            .Ignore(x => x.EntityList);

        _config.ForType<Entities.AudiogramListEntity, Entities.AudiogramListEntity>()
            .Ignore(x => x.EntityList);

        _config.ForType<Entities.HearingSystemListEntity, Entities.HearingSystemListEntity>()
            .Ignore(x => x.EntityList);

        _config.ForType<Entities.EO.GlassesListEntity, Entities.EO.GlassesListEntity>()
            .Ignore(x => x.EntityList);

        _config.ForType<Entities.EO.ContactLensListEntity, Entities.EO.ContactLensListEntity>()
            .Ignore(x => x.EntityList);

        _config.ForType<Entities.Entities.OrderListEntity, Entities.Entities.OrderListEntity>()
            .Ignore(x => x.EntityList);

        _config.ForType<Entities.BranchMessageListEntity, Entities.BranchMessageListEntity>()
            .Ignore(x => x.EntityList);

        _config.ForType<Entities.CustomerMessageListEntity, Entities.CustomerMessageListEntity>()
            .Ignore(x => x.EntityList);

        #endregion

        #region sqlite mapper


        // A pair registered without rules maps by matching member names, but registering it means
        // Compile checks it up front.
        _config.ForType<Entities.BranchEntity, Entities.BranchEntity>();
        _config.ForType<BranchEntityV2, BranchEntityV2>();

        // Mapping mit Entities.BranchEntity und Models.Branch und v2 und model

        _config.ForType<Entities.BranchEntity, Branch>();

        // EnterpriseId is left out of the copy, so it keeps its default on a new Branch.
        _config.ForType<BranchEntityV2, Branch>()
            .Ignore(dest => dest.EnterpriseId);

        // The local sync fields IsDeleted, ShouldSync and UpdatedFromServerAt are not taken from
        // the DTO. A new entity gets their defaults, and an existing one mapped with the
        // two-argument Map keeps its current values. The same pattern repeats for the other V1 DTO
        // to V2 entity pairs below.
        _config.ForType<CustomerV1ApiDTO, CustomerEntityV2>()
            .Ignore(dest => dest.IsDeleted)
            .Ignore(dest => dest.ShouldSync)
            .Ignore(dest => dest.UpdatedFromServerAt);

        // Id is ignored as well, so the entity keeps its own key, and AvailableFeatures is not
        // filled from this DTO.
        _config.ForType<EnterpriseCustomizingV1ApiDTO, EnterpriseEntityV2>()
            .Ignore(dest => dest.Id)
            .Ignore(dest => dest.IsDeleted)
            .Ignore(dest => dest.ShouldSync)
            .Ignore(dest => dest.AvailableFeatures)
            .Ignore(dest => dest.UpdatedFromServerAt);


        // The server's attachment Id goes into AttachmentId, while the entity's own Id is ignored
        // so that a local key is not overwritten.
        _config.ForType<AttachmentV1ApiDTO, Database.V2.Entities.SubEntities.MessageAttachment>()
            .Map(dest => dest.AttachmentId, source => source.Id)
            .Ignore(dest => dest.Id);

        // The attachment collection is mapped element by element with the AttachmentV1ApiDTO rule
        // above.
        _config.ForType<MessageOnlyForAppV1ApiDTO, MessageEntityV2>()
            .Map(dest => dest.Attachments, source => source.Attachments)
            .Ignore(dest => dest.IsDeleted)
            .Ignore(dest => dest.ShouldSync)
            .Ignore(dest => dest.UpdatedFromServerAt);

        _config.ForType<AppointmentV1ApiDTO, AppointmentEntityV2>()
            .Ignore(dest => dest.IsDeleted)
            .Ignore(dest => dest.ShouldSync)
            .Ignore(dest => dest.UpdatedFromServerAt);

        _config.ForType<AudiogramV1ApiDTO, AudiogramEntityV2>()
            .Ignore(dest => dest.IsDeleted)
            .Ignore(dest => dest.ShouldSync)
            .Ignore(dest => dest.UpdatedFromServerAt);

        _config.ForType<HearingSystemEntityV2, HearingSystem>();

        _config.ForType<HearingSystemV1ApiDTO, HearingSystemEntityV2>()
            .Ignore(dest => dest.IsDeleted)
            .Ignore(dest => dest.ShouldSync)
            .Ignore(dest => dest.UpdatedFromServerAt);

        _config.ForType<GlassesV1ApiDTO, GlassesEntityV2>()
            .Ignore(dest => dest.IsDeleted)
            .Ignore(dest => dest.ShouldSync)
            .Ignore(dest => dest.UpdatedFromServerAt);

        // IsExpanded is UI state and is not copied from storage, so a newly mapped item starts
        // with its default.
        _config.ForType<Entities.EO.GlassesEntity, Glasses>()
            .Ignore(dest => dest.IsExpanded);

        _config.ForType<GlassesEntityV2, Glasses>()
            .Ignore(dest => dest.IsExpanded);

        _config.ForType<ContactLensV1ApiDTO, ContactLensEntityV2>()
            .Ignore(dest => dest.IsDeleted)
            .Ignore(dest => dest.ShouldSync)
            .Ignore(dest => dest.UpdatedFromServerAt);

        _config.ForType<Entities.EO.ContactLensEntity, ContactLens>()
            .Ignore(dest => dest.IsExpanded);

        _config.ForType<ContactLensEntityV2, ContactLens>()
            .Ignore(dest => dest.IsExpanded);

        _config.ForType<OrderV1ApiDTO, OrderEntityV2>()
            .Ignore(dest => dest.IsDeleted)
            .Ignore(dest => dest.ShouldSync)
            .Ignore(dest => dest.UpdatedFromServerAt);

        _config.ForType<OrderEntityV2, Order>();

        _config.ForType<ServiceV1ApiDTO, ServiceplanEntityV2>()
            .Ignore(dest => dest.IsDeleted)
            .Ignore(dest => dest.ShouldSync)
            .Ignore(dest => dest.UpdatedFromServerAt);

        // TimeToStart and ColorStateComment are not filled from the entity.
        _config.ForType<ServiceplanEntityV2, Serviceplan>()
            .Ignore(dest => dest.TimeToStart)
            .Ignore(dest => dest.ColorStateComment);

        _config.ForType<BranchV1ApiDTO, BranchEntityV2>()
           .Ignore(dest => dest.IsDeleted)
           .Ignore(dest => dest.ShouldSync)
           .Ignore(dest => dest.UpdatedFromServerAt);

        _config.ForType<DoctorV1ApiDTO, DoctorEntityV2>()
           .Ignore(dest => dest.IsDeleted)
           .Ignore(dest => dest.ShouldSync)
           .Ignore(dest => dest.UpdatedFromServerAt);

        // Ignoring Id means copying one customer entity into another keeps the target's key.
        _config.ForType<Entities.CustomerEntity, Entities.CustomerEntity>()
            .Ignore(dest => dest.Id);

        _config.ForType<CustomerEntityV2, CustomerEntityV2>();
        _config.ForType<Entities.DoctorEntity, Entities.DoctorEntity>();
        _config.ForType<DoctorEntityV2, DoctorEntityV2>();
        _config.ForType<Entities.HearingSystemEntity, Entities.HearingSystemEntity>();
        _config.ForType<HearingSystemEntityV2, HearingSystemEntityV2>();

        _config.ForType<Models.Message, Entities.MessageEntity>()
            .Ignore(dest => dest.ReadAt)
            .Ignore(dest => dest.DeletedAt)
            .Ignore(dest => dest.ReceivedAt);

        // The model's MessageAttachments become the entity's Attachments. Customer-side read,
        // receive and delete fields, sync fields and NewsletterId are not taken from the model.
        _config.ForType<Models.Message, MessageEntityV2>()
            .Map(dest => dest.Attachments, source => source.MessageAttachments)
            .Ignore(dest => dest.ReadFromCustomerAt)
            .Ignore(dest => dest.ReceivedFromCustomerAt)
            .Ignore(dest => dest.IsDeleted)
            .Ignore(dest => dest.IsDeletedFromCustomer)
            .Ignore(dest => dest.ShouldSync)
            .Ignore(dest => dest.NewsletterId)
            .Ignore(dest => dest.UpdatedFromServerAt);

        // Old message entities always get the Labels.Message type, because they take no newsletter
        // value.
        _config.ForType<Entities.MessageEntity, Models.Message>()
            .Map(dest => dest.MessageType, source => Labels.Message)
            .Ignore(dest => dest.NewsletterId)
            .Ignore(dest => dest.MessageAttachments)
            .Ignore(dest => dest.HasAttachment);

        // IsRead comes from the customer-side read flag, and MessageType is derived per message by
        // GetMessageType.
        _config.ForType<MessageEntityV2, Models.Message>()
            .Map(dest => dest.IsRead, source => source.IsReadFromCustomer)
            .Map(dest => dest.MessageType, source => GetMessageType(source))
            .Map(dest => dest.MessageAttachments, source => source.Attachments)
            .Ignore(dest => dest.CustomerId)
            .Ignore(dest => dest.HasAttachment);

        // MessageId comes from Id, and IsDeletedFromCustomer is filled from the entity's
        // IsDeleted.
        _config.ForType<MessageEntityV2, MessageUpdateCustomerMetadataV1ApiDTO>()
            .Map(dest => dest.MessageId, source => source.Id)
            .Map(dest => dest.ReceivedFromCustomerAt, source => source.ReceivedFromCustomerAt)
            .Map(dest => dest.ReadFromCustomerAt, source => source.ReadFromCustomerAt)
            .Map(dest => dest.IsDeletedFromCustomer, source => source.IsDeleted);

        _config.ForType<MessageEntityV2, MessageUpdateCustomerMetadataV2ApiDTO>()
            .Map(dest => dest.MessageId, source => source.Id)
            .Map(dest => dest.ReceivedFromCustomerAt, source => source.ReceivedFromCustomerAt)
            .Map(dest => dest.ReadFromCustomerAt, source => source.ReadFromCustomerAt)
            .Map(dest => dest.IsDeletedFromCustomer, source => source.IsDeleted);

        // CustomerId is left out, so the created DTO keeps its default unless the caller sets it
        // after mapping.
        _config.ForType<MessageEntityV2, MessageCreateV1ApiDTO>()
            .Map(dest => dest.Id, source => source.Id)
            .Map(dest => dest.ReplyOnMessageId, source => source.ReplyOnMessageId)
            .Map(dest => dest.RecipientType, source => source.RecipientType)
            .Map(dest => dest.Subject, source => source.Subject)
            .Map(dest => dest.Content, source => source.Content)
            .Ignore(dest => dest.CustomerId);

        // IconMessage, IsExpanded and IsFirstMessage are display state and are not set by the
        // mapping.
        _config.ForType<Entities.MessageEntity, ReadMessage>()
            .Map(dest => dest.Content, source => source.Content)
            .Ignore(dest => dest.IsExpanded)
            .Ignore(dest => dest.IsFirstMessage)
            .Ignore(dest => dest.IconMessage);

        _config.ForType<MessageEntityV2, ReadMessage>()
            .Map(dest => dest.Content, source => source.Content)
            .Ignore(dest => dest.IconMessage)
            .Ignore(dest => dest.IsExpanded)
            .Ignore(dest => dest.IsFirstMessage);

        _config.ForType<Entities.Entities.DeviceEntity, Entities.Entities.DeviceEntity>();
        _config.ForType<DeviceEntityV2, DeviceEntityV2>();

        // The entity's Id becomes AppointmentId, and Address is not filled.
        _config.ForType<Entities.AppointmentEntity, Appointment>()
            .Ignore(dest => dest.Address)
            .Map(dest => dest.AppointmentId, src => src.Id);

        _config.ForType<AppointmentEntityV2, Appointment>()
            .Ignore(dest => dest.Address)
            .Map(dest => dest.AppointmentId, src => src.Id);

        _config.ForType<Entities.CustomerEntity, Customer>();
        _config.ForType<CustomerEntityV2, Customer>();

        _config.ForType<Entities.EnterpriseEntity, Enterprise>()
            .Ignore(dest => dest.AvailableFeatures);

        // ServerIndex has no stored counterpart, so it is derived from UpdatedFromServerAt by
        // GetServerIndex.
        _config.ForType<EnterpriseEntityV2, Enterprise>()
            .Map(dest => dest.ServerIndex, src => GetServerIndex(src.UpdatedFromServerAt));

        // Visibility, expansion and redraw flags are view state and are left out of the copy.
        _config.ForType<Entities.AudiogramEntity, Models.Audiogram>()
            .Ignore(dest => dest.IsLeftVisible)
            .Ignore(dest => dest.IsExpanded)
            .Ignore(dest => dest.IsRightVisible)
            .Ignore(dest => dest.IsKLVisible)
            .Ignore(dest => dest.IsLLVisible)
            .Ignore(dest => dest.RedrawAudiogramCanvas);

        _config.ForType<AudiogramEntityV2, Models.Audiogram>()
            .Ignore(dest => dest.IsLeftVisible)
            .Ignore(dest => dest.IsExpanded)
            .Ignore(dest => dest.IsRightVisible)
            .Ignore(dest => dest.IsKLVisible)
            .Ignore(dest => dest.IsLLVisible)
            .Ignore(dest => dest.RedrawAudiogramCanvas);

        // The stored From and To values are turned into strings by ShortTimeConverter for the
        // model.
        _config.ForType<Entities.SubEntities.OpeningHours, Models.SubModels.OpeningHours>()
            .Map(dest => dest.From, src => ShortTimeConverter.ToString(src.From))
            .Map(dest => dest.To, src => ShortTimeConverter.ToString(src.To));


        // Sub-entities coming from the API ignore Id, so the entity keeps its own key.
        _config.ForType<OpeningHoursV1ApiDTO, Database.V2.Entities.SubEntities.OpeningHours>()
            .Ignore(dest => dest.Id);

        _config.ForType<CustomerDoctorV1ApiDTO, Database.V2.Entities.SubEntities.CustomerDoctor>()
            .Ignore(dest => dest.Id);

        _config.ForType<MeasurementV1ApiDTO, Database.V2.Entities.SubEntities.Measurement>()
            .Ignore(dest => dest.Id);

        // The audiogram sub-types map by name only, both from the old entities and, below, from
        // the V2 entities.
        _config.ForType<Entities.SubEntities.Measurement, Models.SubModels.Measurement>();
        _config.ForType<AudiogrammSideV1ApiDTO, Database.V2.Entities.SubEntities.AudiogrammSide>();
        _config.ForType<Entities.SubEntities.AudiogrammSide, Models.SubModels.AudiogrammSide>();
        _config.ForType<AudiogramTypeV1ApiDTO, Database.V2.Entities.SubEntities.AudiogramType>();
        _config.ForType<Entities.SubEntities.AudiogramType, Models.SubModels.AudiogramType>();
        _config.ForType<FrequencyV1ApiDTO, Database.V2.Entities.SubEntities.Frequency>();
        _config.ForType<Entities.SubEntities.Frequency, Models.SubModels.Frequency>();
        _config.ForType<PointTypeV1ApiDTO, Database.V2.Entities.SubEntities.PointType>();
        _config.ForType<Entities.SubEntities.PointType, Models.SubModels.PointType>();

        _config.ForType<Database.V2.Entities.SubEntities.Measurement, Models.SubModels.Measurement>();
        _config.ForType<Database.V2.Entities.SubEntities.AudiogrammSide, Models.SubModels.AudiogrammSide>();
        _config.ForType<Database.V2.Entities.SubEntities.AudiogramType, Models.SubModels.AudiogramType>();
        _config.ForType<Database.V2.Entities.SubEntities.Frequency, Models.SubModels.Frequency>();
        _config.ForType<Database.V2.Entities.SubEntities.PointType, Models.SubModels.PointType>();

        // Device sub-types are mapped from the API into V2 entities, and from models back to API
        // DTOs.
        _config.ForType<DeviceIdiomV1ApiDTO, Database.V2.Entities.SubEntities.DeviceIdiom>();
        _config.ForType<Models.SubModels.DeviceIdiom, DeviceIdiomV1ApiDTO>();
        _config.ForType<DeviceIdiomV1ApiDTO, Database.V2.Entities.SubEntities.DeviceType>();
        _config.ForType<Models.SubModels.DeviceType, DeviceTypeV1ApiDTO>();
        _config.ForType<DevicePlateformV1ApiDTO, Database.V2.Entities.SubEntities.DevicePlateform>();
        _config.ForType<Models.SubModels.DevicePlateform, DevicePlateformV1ApiDTO>();

        // Models can also be mapped straight to the V2 device sub-entities without going through
        // an API DTO.
        _config.ForType<Models.SubModels.DeviceIdiom, Database.V2.Entities.SubEntities.DeviceIdiom>();
        _config.ForType<Models.SubModels.DeviceType, Database.V2.Entities.SubEntities.DeviceType>();
        _config.ForType<Models.SubModels.DevicePlateform, Database.V2.Entities.SubEntities.DevicePlateform>();

        _config.ForType<AvailableFeatureV2ApiDTO, Database.V2.Entities.SubEntities.AvailableFeature>();

        // AvailabilityDate is not filled from the entity.
        _config.ForType<DocumentMetadataEntityV2, ReadDocumentMetadata>()
           .Ignore(dest => dest.AvailabilityDate);

        // Document metadata is tied to a customer: ReferenceId takes the DTO's CustomerId, and
        // ReferenceType is always ReferenceType.Customer.
        _config.ForType<DocumentMetadataV1ApiDTO, DocumentMetadataEntityV2>()
            .Map(dest => dest.ReferenceId, src => src.CustomerId)
            .Map(dest => dest.ReferenceType, src => ReferenceType.Customer)
            .Ignore(dest => dest.IsDeleted)
            .Ignore(dest => dest.ShouldSync)
            .Ignore(dest => dest.UpdatedFromServerAt);

        #endregion
    }
    /// <summary>
    /// Returns the newsletter label only when NewsletterId is set and is not Guid.Empty. A null or
    /// empty id gives the message label.
    /// </summary>
    private static string GetMessageType(MessageEntityV2 source)
    {
        return source.NewsletterId is not null && source.NewsletterId != Guid.Empty ? Labels.Newsletter : Labels.Message;
    }

    /// <summary>
    /// Formats the date as six digits, two each for year, month and day, and parses them as an int.
    /// Leading zeros are dropped in the parse, and a later day within the same century gives a
    /// larger number. If the parse fails, the result is 0.
    /// </summary>
    private static int GetServerIndex(DateTime updatedFromServerAt)
    {
        if (int.TryParse(updatedFromServerAt.ToString("yyMMdd"), out int serverIndex))
        {
            return serverIndex;
        }

        return 0;
    }
}
