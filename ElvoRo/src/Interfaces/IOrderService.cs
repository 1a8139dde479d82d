/*
 * Reads the order list through a caller-supplied unit of work.
 */
using Common.Interfaces;
using ElvoRo.Models;

namespace ElvoRo.Interfaces;

public interface IOrderService
{
    Task<IList<Order>> GetOrderListAsync(IUnitOfWork unitOfWork);
}
