/*
 * One change event carrying a TChange payload within a stream, recording its user, device, session
 * and times, with separate server and client ordering indexes.
 */
using System;

namespace SyncServer.Contracts.Interfaces
{
    public interface IUpdateEvent<TChange> where TChange : class
    {
        Guid Id { get; set; }
        Guid StreamId { get; set; }
        Guid SessionId { get; set; }
        DateTime CreatedAt { get; set; }
        /// <summary>
        /// Nullable, so an event can exist without a synchronisation time.
        /// </summary>
        DateTime? SynchronizedAt { get; set; }
        Guid UserId { get; set; }
        Guid DeviceId { get; set; }
        TChange Change { get; set; }
        long ServerIndex { get; set; }
        int ClientIndex { get; set; }
    }
}
