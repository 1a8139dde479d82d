/*
 * Fetches the enterprise record asynchronously; the result may be null.
 */
using ElvoRo.Models;

namespace ElvoRo.Interfaces;

public interface IEnterpriseService
{
    Task<Enterprise?> GetEnterpriseAsync();
}
