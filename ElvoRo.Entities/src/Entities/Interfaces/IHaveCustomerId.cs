/*
 * Lets code read and set the customer id on any implementing entity.
 */
using System;

namespace ElvoRo.Entities.Interfaces
{
    public interface IHaveCustomerId
    {
        Guid CustomerId
        {
            get;
            set;
        }
    }
}
