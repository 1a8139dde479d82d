using Common.Interfaces;
using ElvoRo.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Models;

namespace ElvoRo.Services
{
   /// <summary>
   /// Reads the single customer from the V1 database.
   /// </summary>
   public class CustomerServiceV1 : ICustomerService
   {
      private readonly IMapperService _mapperService;

      /// <summary>
      /// Initializes a new instance of the <see cref="CustomerServiceV1"/> class.
      /// </summary>
      /// <param name="mapperService">Use the model/entity mapper.</param>
      public CustomerServiceV1(IMapperService mapperService)
      {
         _mapperService = mapperService;
      }

      /// <inheritdoc />
      public async Task<Customer?> GetCustomer(IUnitOfWork unitOfWork)
      {
         // Throws when the table holds more than one customer, and maps null when it holds none.
         var entity = await unitOfWork.Repository<CustomerEntity>().GetSingleOrDefaultAsync();
         return _mapperService.Map<Customer?>(entity);
      }
   }
}
