using System;

namespace TalviRex.Contracts.Next.Interfaces
{
    /// <summary>
    /// Any object with Id property. This is used to handle objects as type UuidV4.
    /// </summary>
    public interface IObjectWithId
    {
        /// <summary>
        /// Object Id
        /// </summary>
        Guid Id { get; }
    }
}
