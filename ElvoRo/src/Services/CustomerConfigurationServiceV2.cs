using Common.Interfaces;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Database.V2.Entities;

namespace ElvoRo.Services
{
   /// <summary>
   /// Reads the customer's settings from the V2 database.
   /// </summary>
   public class CustomerConfigurationServiceV2 : ICustomerConfigurationService
   {
      private readonly IMapperService _mapperService;

      /// <summary>
      /// Initializes a new instance of the <see cref="CustomerConfigurationServiceV2"/> class.
      /// </summary>
      /// <param name="mapperService">Use the model/entity mapper.</param>
      public CustomerConfigurationServiceV2(IMapperService mapperService)
      {
         _mapperService = mapperService;
      }

      /// <inheritdoc />
      public async Task<CustomerConfiguration> GetCustomerConfigurationAsync(IUnitOfWork unitOfWork)
      {
         // Takes the first row even when there are several, and passes null on to the mapper when
         // there are none.
         var entity = await unitOfWork.Repository<CustomerConfigurationEntityV2>().GetFirstOrDefaultAsync();
         return _mapperService.Map<CustomerConfiguration>(entity);
      }
   }
}
