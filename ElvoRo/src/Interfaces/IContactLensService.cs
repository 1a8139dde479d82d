/*
 * Reads the contact-lens list through a caller-supplied unit of work.
 */
using Common.Interfaces;
using ElvoRo.Models;

namespace ElvoRo.Interfaces;

public interface IContactLensService
{
    Task<IList<ContactLens>> GetContactLensListAsync(IUnitOfWork unitOfWork);
}
