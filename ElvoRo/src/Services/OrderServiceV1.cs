/*
 * Maps the nested order list of the only OrderListEntity record to Order models, using an empty
 * list when no record or list exists; SingleOrDefault throws if several records exist.
 */
using Common.Interfaces;
using ElvoRo.Entities.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Models;

namespace ElvoRo.Services;

public class OrderServiceV1(IMapperService mapperService) : IOrderService
{
    public async Task<IList<Order>> GetOrderListAsync(IUnitOfWork unitOfWork)
    {
        var orderList = (await unitOfWork.Repository<OrderListEntity>().GetAllAsync())
            .SingleOrDefault()
            ?.EntityList ?? new List<OrderEntity>();
        
        return mapperService.Map<IList<Order>>(orderList);
    }
}
