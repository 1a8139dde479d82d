/*
 * Fetches the customer configuration via a unit of work; the result may be null.
 */
using Common.Interfaces;
using ElvoRo.Models;

namespace ElvoRo.Interfaces;

public interface ICustomerConfigurationService
{
    Task<CustomerConfiguration?> GetCustomerConfigurationAsync(IUnitOfWork unitOfWork);
}
