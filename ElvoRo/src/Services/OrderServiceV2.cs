/*
 * Maps every OrderEntityV2 row from the caller's unit of work to Order models, with no filtering
 * or ordering of its own.
 */
using Common.Interfaces;
using ElvoRo.Database.V2.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Models;

namespace ElvoRo.Services;

public class OrderServiceV2(IMapperService mapperService) : IOrderService
{
    public async Task<IList<Order>> GetOrderListAsync(IUnitOfWork unitOfWork)
    {
        var orderList = await unitOfWork.Repository<OrderEntityV2>().GetAllAsync();
        return mapperService.Map<IList<Order>>(orderList);
    }
}
