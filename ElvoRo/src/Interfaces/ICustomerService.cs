/*
 * Fetches a customer through a unit of work; the task's result may be null.
 */
using Common.Interfaces;
using ElvoRo.Models;

namespace ElvoRo.Interfaces;

public interface ICustomerService
{
    Task<Customer?> GetCustomer(IUnitOfWork unitOfWork);
}
