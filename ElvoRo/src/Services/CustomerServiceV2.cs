using Common.Interfaces;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Database.V2.Entities;

namespace ElvoRo.Services
{
   /// <summary>
   /// Reads the single customer from the V2 database.
   /// </summary>
   public class CustomerServiceV2 : ICustomerService
   {
      private readonly IMapperService _mapperService;

      /// <summary>
      /// Initializes a new instance of the <see cref="CustomerServiceV2"/> class.
      /// </summary>
      /// <param name="mapperService">Use the model/entity mapper.</param>
      public CustomerServiceV2(IMapperService mapperService)
      {
         _mapperService = mapperService;
      }

      /// <inheritdoc />
      public async Task<Customer?> GetCustomer(IUnitOfWork unitOfWork)
      {
         // Throws when the table holds more than one customer, and maps null when it holds none.
         var entity = await unitOfWork.Repository<CustomerEntityV2>().GetSingleOrDefaultAsync();
         return _mapperService.Map<Customer?>(entity);
      }
   }
}
