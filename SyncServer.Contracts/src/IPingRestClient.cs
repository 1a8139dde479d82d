/*
 * Contract for a single asynchronous ping call that returns no value.
 */
using System.Threading.Tasks;

namespace SyncServer.Contracts.Interfaces
{
    public interface IPingRestClient
    {
        Task PingAsync();
    }
}
