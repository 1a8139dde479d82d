/*
 * Resolves the branch of the single stored customer and formats its name and address for display.
 * The parameterless GetBranchAsync opens its own unit of work, finds the customer, loads that
 * customer's branch and keeps the mapped branch in a static field that every instance shares. The
 * overload that takes a unit of work and a branch id returns that cached branch only when the id
 * matches; otherwise it loads the branch through the caller's unit of work and does not cache it.
 * The name and address helpers build their strings from these lookups.
 */
using Common.Interfaces;
using ElvoRo.Database.V2.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using System.Linq.Expressions;

namespace ElvoRo.Services
{
   public class BranchServiceV2 : IBranchService
   {
      /// <summary>
      /// Static, so one cached branch serves all instances; constructing a new instance or calling
      /// ResetBranchCache clears it, and the next parameterless lookup reloads it.
      /// </summary>
      private static Branch? _branchCache;
      private const int _maxBranchName = 35;

      private readonly Func<IUnitOfWork> _unitOfWorkFactory;
      private readonly IMapperService _mapperService;

      /// <summary>
      /// Initializes a new instance of the <see cref="BranchServiceV2"/> class.
      /// </summary>
      /// <param name="unitOfWorkFactory">Unit of work.</param>
      public BranchServiceV2(Func<IUnitOfWork> unitOfWorkFactory, IMapperService mapperService)
      {
         _unitOfWorkFactory = unitOfWorkFactory;
         _mapperService = mapperService;
         ResetBranchCache();
      }

      public void ResetBranchCache()
      {
         _branchCache = null;
      }

      public async Task<Branch?> GetBranchAsync()
      {
         if (_branchCache is null)
         {
            using var unitOfWork = _unitOfWorkFactory();
            var customer = await unitOfWork.Repository<CustomerEntityV2>().GetSingleOrDefaultAsync();
            // With no customer row there is no branch to load, and nothing is cached, so the next
            // call queries again.
            if (customer is null)
               return null;

            var entity = await unitOfWork.Repository<BranchEntityV2>().GetAsync(customer.BranchId);
            _branchCache = _mapperService.Map<Branch>(entity);
         }

         return _branchCache;
      }

      public async Task<string> GetBranchNameAsync()
      {
         var branch = await GetBranchAsync();
         return TruncateBranchName(branch?.Name ?? string.Empty);
      }

      private static string TruncateBranchName(string branchName)
      {
         if (branchName.Length <= _maxBranchName) return branchName;
         // A 40-character name becomes its first 35 characters plus "...", 38 characters in all; a
         // name of 35 or fewer comes back unchanged, and a missing branch yields an empty string.
         return branchName[.._maxBranchName] + "...";
      }


      public async Task<Branch?> GetBranchAsync(IUnitOfWork unitOfWork, Guid branchId)
      {
         if (_branchCache?.Id == branchId)
            return _branchCache;

         var entity = await unitOfWork.Repository<BranchEntityV2>().GetAsync(branchId);
         return _mapperService.Map<Branch>(entity);
      }

      public async Task<string> GetShortAddressAsync(IUnitOfWork unitOfWork, Guid branchId)
      {
         var branch = await GetBranchAsync(unitOfWork, branchId);
         if (branch?.Address is null) return string.Empty;

         var streetAndNo = branch.Address.StreetAndNo;
         var city = branch.Address.City;

         // "A 1" and "B" give "A 1, B"; if either part is null or whitespace there is no comma, so
         // only the other part remains.
         var separator1 = string.IsNullOrWhiteSpace(streetAndNo) || string.IsNullOrWhiteSpace(city) ? string.Empty : ", ";

         return $"{streetAndNo}{separator1}{city}";
      }

      public async Task<string> GetLongAddressAsync(IUnitOfWork unitOfWork, Guid branchId)
      {
         var branch = await GetBranchAsync(unitOfWork, branchId);
         if (branch?.Address is null) return string.Empty;

         string streetAndNo = branch.Address.StreetAndNo;
         string city = branch.Address.City;
         string zip = branch.Address.Zip;
         string country = branch.Address.Country;

         var separator1 = string.IsNullOrWhiteSpace(streetAndNo) || string.IsNullOrWhiteSpace(city) ? string.Empty : ", ";
         // A comma goes before zip only when zip and at least one earlier part are non-empty, and
         // separator3 does the same before country. For example, street "A 1", an empty city, zip
         // "Z" and country "C" give "A 1, Z, C".
         var separator2 = (string.IsNullOrEmpty(city) || string.IsNullOrEmpty(zip)) && (string.IsNullOrEmpty(streetAndNo) || string.IsNullOrEmpty(zip)) ? string.Empty : ", ";
         var separator3 = (string.IsNullOrEmpty(zip) || string.IsNullOrEmpty(country)) && (string.IsNullOrEmpty(city) || string.IsNullOrEmpty(country)) && (string.IsNullOrEmpty(streetAndNo) || string.IsNullOrEmpty(country)) ? string.Empty : ", ";

         return $"{streetAndNo}{separator1}{city}{separator2}{zip}{separator3}{country}";
      }
   }
}
