/*
 * Reads the customer's document metadata from the V2 database, optionally narrowed to one
 * category, and returns it newest upload first. GetCustomerDocumentMetadatasAsync works on a unit
 * of work that the caller owns. It hands the filters built by GetDocumentMetadataFilters to the
 * repository, sorts the returned rows by UploadAt descending and maps them to ReadDocumentMetadata
 * models.
 */
using Common;
using Common.Interfaces;
using ElvoRo.Database.V2.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using Plugin.Firebase.CloudMessaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using ElvoRo.Database.V2.Entities.SubEntities;

namespace ElvoRo.Services
{
    //DbV2
    public class DocumentMetadataServiceV2 : IDocumentMetadataService
    {
        private readonly IMapperService _mapperService;

        public DocumentMetadataServiceV2(IMapperService mapperService)
        {
            _mapperService = mapperService;
        }

        public async Task<IList<ReadDocumentMetadata>> GetCustomerDocumentMetadatasAsync(IUnitOfWork unitOfWork, string category)
        {
            // The sort runs on the rows returned by the awaited query, not inside the repository
            // call.
            var documentMetadataEntities = (await unitOfWork
                .Repository<DocumentMetadataEntityV2>()
                .GetAllWithFilterListAsync(filterList: GetDocumentMetadataFilters(category)))
                .OrderByDescending(x => x.UploadAt);

            return _mapperService.Map<List<ReadDocumentMetadata>>(documentMetadataEntities);
        }

        #region Filter handling

        private static IEnumerable<Expression<Func<DocumentMetadataEntityV2, bool>>> GetDocumentMetadataFilters(
            string category)
        {
            yield return x => !x.IsDeleted;
            yield return x => x.ReferenceType == ReferenceType.Customer;

            // A null, empty or whitespace-only category adds no category filter. For example, "  "
            // yields only the two filters above, so every non-deleted customer document is
            // returned.
            if (!string.IsNullOrWhiteSpace(category))
                yield return x => x.Category == category;
        }

        #endregion Filter handling
    }
}
