using ElvoRo.Database.V2.LocalObjects;
using ElvoRo.Database.V2.LocalObjects.SubEntities;
using ElvoRo.Lib.Common;

namespace ElvoRo.Database.V2.Entities;

/// <summary>
/// Represents a customer entity in the database.
/// </summary>
public class CustomerEntityV2
{
    /// <summary>
    /// The branch identifier associated with the customer.
    /// </summary>
    public Guid BranchId { get; set; }

    /// <summary>
    /// The birthday of the customer. Can be <c>null</c>.
    /// </summary>
    public DateTime? Birthday { get; set; }

    /// <summary>
    /// The unique identifier of the customer.
    /// </summary>
    public Guid Id { get; set; } = Guid.NewGuid();

    /// <summary>
    /// The external customer number assigned to the customer. Can be <c>null</c>.
    /// </summary>
    public string? ExternalCustomerNumber { get; set; }

    /// <summary>
    /// The first name of the customer.
    /// </summary>
    public string FirstName { get; set; } = null!;

    /// <summary>
    /// The date of the first visit of the customer.
    /// </summary>
    public DateTime? FirstVisit { get; set; }

    /// <summary>
    /// Indicates whether the customer is marked for deletion.
    /// </summary>
    public bool IsDeleted { get; set; }

    /// <summary>
    /// The last name of the customer.
    /// </summary>
    public string LastName { get; set; } = null!;

    /// <summary>
    /// The salutation used for the customer (e.g., Mr., Ms.).
    /// </summary>
    public string Salutation { get; set; } = null!;

    /// <summary>
    /// Indicates whether the entity should be synced.
    /// </summary>
    public bool ShouldSync { get; set; }

    /// <summary>
    /// The academic title of the customer.
    /// </summary>
    public string? Title { get; set; }

    /// <summary>
    /// Indicates when this entity was synced from the server.
    /// </summary>
    public DateTime UpdatedFromServerAt { get; set; } = DbHelpers.AccountLocked;

    /// <summary>
    /// The address of the customer.
    /// </summary>
    public Address Address { get; set; } = new("Neustraße", "23", "12345", "Hamburg", "Deutschland");

    /// <summary>
    /// The communication details of the customer.
    /// </summary>
    public CustomerCommunication Communication { get; set; } = CustomerCommunication.Empty;

    /// <summary>
    /// The list of customer doctors associated with the customer.
    /// </summary>
    public List<CustomerDoctor> Doctors { get; set; } = new();
}
