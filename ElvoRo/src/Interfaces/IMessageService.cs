/*
 * Message operations: a synchronous lookup by id that may be null, async listing into a two-list
 * tuple, related messages, read marking, deletion, sending and unread counts.
 */
using ElvoRo.Models;

namespace ElvoRo.Interfaces;

public interface IMessageService
{
    Message? GetMessage(Guid messageId);

    Task<List<ReadMessage>?> GetRelatedMessagesAsync(Message message);

    Task<(List<Message>, List<Message>)> GetMessagesAsync();

    Task SetMessageAsReadAsync(Message message);

    Task DeleteMessageAsync(Guid messageId);

    Task SendMessageAsync(Message message);

    Task UpdateUnreadMessagesCount();

    Task SetMessageReceivedAtAsync();
}
