using Common.Interfaces;
using ElvoRo.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Models;

namespace ElvoRo.Services
{
   /// <summary>
   /// Reads the customer's settings from the V1 database.
   /// </summary>
   public class CustomerConfigurationServiceV1 : ICustomerConfigurationService
   {
      private readonly IMapperService _mapperService;

      /// <summary>
      /// Initializes a new instance of the <see cref="CustomerConfigurationServiceV1"/> class.
      /// </summary>
      /// <param name="mapperService">Use the model/entity mapper.</param>
      public CustomerConfigurationServiceV1(IMapperService mapperService)
      {
         _mapperService = mapperService;
      }

      /// <inheritdoc />
      public async Task<CustomerConfiguration> GetCustomerConfigurationAsync(IUnitOfWork unitOfWork)
      {
         // Takes the first row even when there are several, and passes null on to the mapper when
         // there are none.
         var entity = await unitOfWork.Repository<CustomerConfigurationEntity>().GetFirstOrDefaultAsync();
         return _mapperService.Map<CustomerConfiguration>(entity);
      }
   }
}
