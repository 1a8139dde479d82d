/*
 * Lists customer document metadata for a category string, via a unit of work.
 */
using Common.Interfaces;
using ElvoRo.Models;

namespace ElvoRo.Interfaces;

public interface IDocumentMetadataService
{
    Task<IList<ReadDocumentMetadata>> GetCustomerDocumentMetadatasAsync(IUnitOfWork unitOfWork, string category);
}
