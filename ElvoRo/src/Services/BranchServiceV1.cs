/*
 * Serves the customer's branch together with its formatted name and addresses. The customer's own
 * branch is kept in a static field shared by every instance. It is filled on the first
 * parameterless GetBranchAsync call, using a unit of work the service creates and disposes itself.
 * The constructor and ResetBranchCache clear it. Lookups by id reuse the cached branch only when
 * its Id matches; otherwise they map a fresh entity without caching it.
 */
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Entities;
using Common.Interfaces;

namespace ElvoRo.Services;

public class BranchServiceV1 : IBranchService
{
    private static Branch? _branchCache;
    /// <summary>
    /// Longer names keep their first 35 characters and gain "..."; a 40-character name comes back
    /// 38 characters long, while one of exactly 35 is unchanged.
    /// </summary>
    private const int _maxBranchName = 35;

    private readonly Func<IUnitOfWork> _unitOfWorkFactory;
    private readonly IMapperService _mapperService;
    public BranchServiceV1(Func<IUnitOfWork> unitOfWorkFactory, IMapperService mapperService)
    {
        _unitOfWorkFactory = unitOfWorkFactory;
        _mapperService = mapperService;

        ResetBranchCache();
    }

    public void ResetBranchCache()
    {
        _branchCache = null;
    }

    // Gets the branch of this customer (only one branch is possible for each customer)
    public async Task<Branch?> GetBranchAsync()
    {
        if (_branchCache == null)
        {
            using (IUnitOfWork unitOfWork = _unitOfWorkFactory())
            {
                CustomerEntity? customer = await unitOfWork.Repository<CustomerEntity>().GetSingleOrDefaultAsync();
                if (customer == null)
                {
                    // Returning here leaves the cache empty, so the next call queries the customer
                    // again.
                    return null;
                }

                BranchEntity branch = await unitOfWork.Repository<BranchEntity>().GetAsync(customer.BranchId);

                _branchCache = _mapperService.Map<Branch>(branch);
            }
        }
        return _branchCache;
    }

    // Gets the name of the branch and truncates it if it's too long (standard server response must not be modified)
    public async Task<string> GetBranchNameAsync()
    {
        Branch? branch = await GetBranchAsync();
        // A missing branch or name becomes an empty string, which passes truncation unchanged.
        string branchName = branch?.Name ?? string.Empty;

        return TruncateBranchName(branchName);
    }

    private static string TruncateBranchName(string branchName)
    {
        if (branchName.Length <= _maxBranchName)
        {
            return branchName;
        }

        return branchName.Substring(0, _maxBranchName) + "...";
    }

    public async Task<Branch?> GetBranchAsync(IUnitOfWork unitOfWork, Guid branchId)
    {
        // A hit needs both a filled cache and a matching Id, so before the parameterless overload
        // has run, every call reads the repository.
        if (_branchCache != null && _branchCache.Id == branchId)
        {
            return _branchCache;
        }

        BranchEntity branch = await unitOfWork.Repository<BranchEntity>().GetAsync(branchId);

        return _mapperService.Map<Branch>(branch);
    }

    // Short address: "Musterstraße 47, 28211 Bremen"
    public async Task<string> GetShortAddressAsync(IUnitOfWork unitOfWork, Guid branchId)
    {
        Branch? branch = await GetBranchAsync(unitOfWork, branchId);
        if (branch?.Address == null)
        {
            return string.Empty;
        }

        string street = branch.Address.StreetAndNo;
        string city = branch.Address.City;

        // The comma appears only when both parts have non-whitespace text; otherwise the existing
        // part is returned alone, or an empty string.
        string separator = string.IsNullOrWhiteSpace(street) || string.IsNullOrWhiteSpace(city) ? string.Empty : ", ";

        return street + separator + city;
    }

    // Long address: "Musterstraße 47, 28211 Bremen, Deutschland"
    public async Task<string> GetLongAddressAsync(IUnitOfWork unitOfWork, Guid branchId)
    {
        Branch? branch = await GetBranchAsync(unitOfWork, branchId);
        if (branch?.Address == null)
        {
            return string.Empty;
        }

        string street = branch.Address.StreetAndNo;
        string city = branch.Address.City;
        string zip = branch.Address.Zip;
        string country = branch.Address.Country;

        string separator1 = string.IsNullOrWhiteSpace(street) || string.IsNullOrWhiteSpace(city) ? string.Empty : ", ";
        // A comma precedes zip only if zip is non-empty and street or city is non-empty; with
        // street "S", no city and zip "Z" the result is "S, Z".
        string separator2 = (string.IsNullOrEmpty(city) || string.IsNullOrEmpty(zip)) && (string.IsNullOrEmpty(street) || string.IsNullOrEmpty(zip)) ? string.Empty : ", ";
        // A comma precedes country only if country and some earlier part are non-empty; these
        // checks use IsNullOrEmpty, so a whitespace-only part still counts here even though it
        // suppresses separator1.
        string separator3 = (string.IsNullOrEmpty(zip) || string.IsNullOrEmpty(country)) && (string.IsNullOrEmpty(city) || string.IsNullOrEmpty(country)) &&
            (string.IsNullOrEmpty(street) || string.IsNullOrEmpty(country)) ? string.Empty : ", ";

        return $"{street}{separator1}{city}{separator2}{zip}{separator3}{country}";
    }
}
