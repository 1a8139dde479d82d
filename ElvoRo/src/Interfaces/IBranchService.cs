/*
 * Branch lookups with nullable results; the parameterless overloads need no unit of work, the
 * others read a given branch id through one.
 */
using Common.Interfaces;
using ElvoRo.Models;

namespace ElvoRo.Interfaces;

public interface IBranchService
{
    Task<Branch?> GetBranchAsync();

    Task<Branch?> GetBranchAsync(IUnitOfWork unitOfWork, Guid branchId);

    Task<string?> GetBranchNameAsync();

    Task<string?> GetShortAddressAsync(IUnitOfWork unitOfWork, Guid branchId);

    Task<string?> GetLongAddressAsync(IUnitOfWork unitOfWork, Guid branchId);

    void ResetBranchCache();
}
