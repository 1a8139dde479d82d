using Common.Interfaces;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Database.V2.Entities;

namespace ElvoRo.Services
{
   /// <summary>
   /// Reads contact lenses from the V2 database, where each lens is a row of its own.
   /// </summary>
   public class ContactLensServiceV2 : IContactLensService
   {
      private readonly IMapperService _mapperService;

      /// <summary>
      /// Initializes a new instance of the <see cref="ContactLensServiceV2"/> class.
      /// </summary>
      /// <param name="mapperService">Use the model/entity mapper.</param>
      public ContactLensServiceV2(IMapperService mapperService)
      {
         _mapperService = mapperService;
      }

      /// <inheritdoc />
      public async Task<IList<ContactLens>> GetContactLensListAsync(IUnitOfWork unitOfWork)
      {
         var contactLensEntities = await unitOfWork.Repository<ContactLensEntityV2>().GetAllAsync();
         return _mapperService.Map<IList<ContactLens>>(contactLensEntities);
      }
   }
}
