/*
 * Loads the contact lens list, which is stored as one list record holding its entries, and maps
 * those entries to ContactLens models. SingleOrDefault throws when more than one list record
 * exists; with no record, or a record without an entry list, an empty list is mapped.
 */
using Common.Interfaces;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Entities.EO;

namespace ElvoRo.Services
{
   public class ContactLensServiceV1 : IContactLensService
   {
      private readonly IMapperService _mapperService;

      /// <summary>
      /// Initializes a new instance of the <see cref="ContactLensServiceV1"/> class.
      /// </summary>
      /// <param name="mapperService">Use the model/entity mapper.</param>
      public ContactLensServiceV1(IMapperService mapperService)
      {
         _mapperService = mapperService;
      }

      /// <inheritdoc />
      public async Task<IList<ContactLens>> GetContactLensListAsync(IUnitOfWork unitOfWork)
      {
         var contactLensListEntity = await unitOfWork.Repository<ContactLensListEntity>().GetAllAsync();
         var entity = contactLensListEntity.SingleOrDefault();
         var contactLensEntities = entity?.EntityList ?? new List<ContactLensEntity>();
         return _mapperService.Map<IList<ContactLens>>(contactLensEntities);
      }
   }
}
