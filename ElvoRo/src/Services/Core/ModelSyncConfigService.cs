/*
 * Supplies template model instances in two groups: models handled by the service side and models
 * handled by the app. Both methods are lazy iterators, so each enumeration creates new objects
 * with fresh Guids and empty collections.
 */
using ElvoRo.Entities;
using ElvoRo.Entities.Entities;
using ElvoRo.Entities.EO;
using ElvoRo.Entities.SubEntities;
using ElvoRo.SubEntities;
using SyncServer.Contracts;

namespace ElvoRo.Services.Core
{
    public class ModelSyncConfigService : IModelSyncConfigService
    {
        /// <summary>
        /// Nothing is built until the sequence is enumerated. Enumerating twice yields different
        /// instances with different Ids. The customer entity gets non-null doctors, communication
        /// and address members, and every list entity gets an empty EntityList.
        /// </summary>
        public IEnumerable<object> GetDefaultServiceModels()
        {
            // Die Type-Properties aller zurückgegebenen Modelle werden für den Bundle-Export berücksichtigt.
            yield return new CustomerEntity
            {
                Id = Guid.NewGuid(),
                Doctors = [],
                Communication = new CustomerCommunication(),
                Address = new Address()
            };

            yield return new AudiogramListEntity
            {
                Id = Guid.NewGuid(),
                EntityList = []
            };

            yield return new BranchMessageListEntity { Id = Guid.NewGuid(), EntityList = [] };

            yield return new AppointmentListEntity { Id = Guid.NewGuid(), EntityList = [] };

            yield return new HearingSystemListEntity { Id = Guid.NewGuid(), EntityList = [] };

            yield return new GlassesListEntity { Id = Guid.NewGuid(), EntityList = [] };

            yield return new ContactLensListEntity { Id = Guid.NewGuid(), EntityList = [] };

            yield return new OrderListEntity { Id = Guid.NewGuid(), EntityList = [] };
        }

        /// <summary>
        /// Same lazy pattern as the service models, with two entries: a customer message list whose
        /// MessagesInfos and EntityList are both empty, and a customer configuration with no
        /// devices.
        /// </summary>
        public IEnumerable<object> GetDefaultAppModels()
        {
            // Die Type-Properties aller zurückgegebenen Modelle werden für den Push-Transfer berücksichtigt.
            yield return new CustomerMessageListEntity { Id = Guid.NewGuid(), MessagesInfos = [], EntityList = [] };

            yield return new CustomerConfigurationEntity { Id = Guid.NewGuid(), Devices = [] };
        }
    }
}
