/*
 * Each public method opens its own unit of work from the factory, loads the single customer
 * message list and the single branch message list with GetFirstOrDefaultAsync, changes their
 * entities in place and saves. GetMessagesAsync also replaces the shared MessagesCache lists, and
 * GetMessage searches only that cache, so it finds nothing until GetMessagesAsync has run. The
 * read and delete state of branch messages lives in CustomerMessageInfo entries, which
 * ChangeInfoAsync creates one at a time when needed and SetMessageReceivedAtAsync creates in bulk.
 */
using Common.Interfaces;
using ElvoRo.Entities;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Services.Core;
using ElvoRo.SubEntities;

namespace ElvoRo.Services;

/// <summary>
/// Messages of the V1 database: the branch's messages come in the branch message list, the
/// customer's own in the customer message list, which also holds the customer's read, receive and
/// delete state of each branch message (MessagesInfos). Every local change marks the customer list
/// for the next synchronisation.
/// </summary>
public class MessageServiceV1(
    Func<IUnitOfWork> unitOfWorkFactory,
    IApplication application,
    ILogger logger,
    IMapperService mapperService) : IMessageService
{
    /// <summary>
    /// Own messages are searched before branch messages; an id that is not in the cache gives null.
    /// </summary>
    public Message? GetMessage(Guid messageId) =>
        MessagesCache.CustomerMessages.SingleOrDefault(x => x.Id == messageId) ??
        MessagesCache.BranchMessages.SingleOrDefault(x => x.Id == messageId);

    /// <summary>
    /// The tuple is (branch messages, customer messages), newest first, as in V2.
    /// </summary>
    public async Task<(List<Message>, List<Message>)> GetMessagesAsync()
    {
        using var unitOfWork = unitOfWorkFactory();
        var customerList = await GetCustomerListAsync(unitOfWork);
        // Without a customer list there are no infos, so no branch message is hidden and all of
        // them show as unread.
        var infos = customerList?.MessagesInfos ?? [];

        var branchMessages = new List<Message>();
        foreach (var entity in await GetBranchMessagesAsync(unitOfWork))
        {
            var info = infos.FirstOrDefault(x => x.MessageId == entity.Id);
            if (info?.IsDeleted == true)
            {
                continue;
            }
            var message = mapperService.Map<Message>(entity);
            // A message counts as read only when its info has IsReadAt set; one without an info is
            // unread.
            message.IsRead = info?.IsReadAt != null;
            branchMessages.Add(message);
        }

        // Own messages are hidden through their own IsDeleted flag, not through an info.
        var customerMessages = (customerList?.EntityList ?? []).Where(x => !x.IsDeleted).Select(mapperService.Map<Message>);

        // Both cache lists are replaced rather than merged, and are then returned as the tuple.
        MessagesCache.BranchMessages = [.. branchMessages.OrderByDescending(x => x.CreatedAt)];
        MessagesCache.CustomerMessages = [.. customerMessages.OrderByDescending(x => x.CreatedAt)];
        return (MessagesCache.BranchMessages, MessagesCache.CustomerMessages);
    }

    /// <summary>
    /// The thread of a reply is the original, its replies up to this message and this message;
    /// a message that replies to nothing shows on its own.
    /// </summary>
    public async Task<List<ReadMessage>?> GetRelatedMessagesAsync(Message message)
    {
        using var unitOfWork = unitOfWorkFactory();
        // Branch messages are filtered here only by the entity's IsDeleted, not by the customer's
        // info, so a message the customer hid through DeleteMessageAsync can still appear in a
        // thread.
        var all = (await GetBranchMessagesAsync(unitOfWork))
            .Concat((await GetCustomerListAsync(unitOfWork))?.EntityList ?? [])
            .Where(x => !x.IsDeleted);

        // Example: original O at 10:00, reply A at 10:05, this message M at 10:10 replying to O,
        // and reply B at 10:20 give the thread M, A, O, newest first; B is left out because it is
        // later than M.
        var thread = message.ReplyOnMessageId is { } original
            ? all.Where(x => x.CreatedAt <= message.CreatedAt && (x.Id == original || x.ReplyOnMessageId == original || x.Id == message.Id))
            : all.Where(x => x.Id == message.Id);

        return thread.OrderByDescending(x => x.CreatedAt).Select(x =>
        {
            var readMessage = mapperService.Map<ReadMessage>(x);
            // As in SetMessageAsReadAsync, a Branch recipient marks the customer's own messages,
            // which get the person icon, while branch messages get the home icon.
            readMessage.IconMessage = x.RecipientType == Entities.SubEntities.RecipientType.Branch ? "person.png" : "home.png";
            readMessage.Content = MessageServiceV2.TrySetHtmlContent(readMessage.Content);
            return readMessage;
        }).ToList();
    }

    public async Task SetMessageAsReadAsync(Message message)
    {
        if (message.RecipientType == Models.SubModels.RecipientType.Branch)
        {
            return; // the customer's own messages have no read state
        }

        // The ??= keeps the first read time, but every call still marks the list for sync and
        // saves.
        await ChangeInfoAsync(message.Id, info => info.IsReadAt ??= DateTime.UtcNow);
    }

    /// <summary>
    /// The customer's own message is marked deleted; a branch message is hidden through its info.
    /// </summary>
    public async Task DeleteMessageAsync(Guid messageId)
    {
        using var unitOfWork = unitOfWorkFactory();
        var customerList = await GetCustomerListAsync(unitOfWork);
        // With no customer list, own is null, and ChangeInfoAsync then returns without changing
        // anything.
        var own = customerList?.EntityList.FirstOrDefault(x => x.Id == messageId);
        if (own != null)
        {
            own.DeletedAt = DateTime.UtcNow;
            customerList.ShouldSync = true;
            await unitOfWork.SaveChangesAsync();
            return;
        }

        // The open unit of work is passed on instead of opening a second one.
        await ChangeInfoAsync(unitOfWork, messageId, info => info.IsDeleted = true);
    }

    public async Task SendMessageAsync(Message message)
    {
        using var unitOfWork = unitOfWorkFactory();
        var customerList = await GetCustomerListAsync(unitOfWork)
                           ?? throw new InvalidOperationException("Die Nachrichtenliste des Kunden fehlt.");
        if (string.IsNullOrEmpty(message.Content))
        {
            // Empty content is stored as a single space, and the caller's message object is
            // changed as well.
            message.Content = " ";
        }

        customerList.EntityList.Add(mapperService.Map<MessageEntity>(message));
        customerList.ShouldSync = true;
        await unitOfWork.SaveChangesAsync();
    }

    /// <summary>
    /// Failures are logged; the badge keeps its last value.
    /// </summary>
    public async Task UpdateUnreadMessagesCount()
    {
        try
        {
            using var unitOfWork = unitOfWorkFactory();
            var infos = (await GetCustomerListAsync(unitOfWork))?.MessagesInfos ?? [];
            // Example: of three branch messages, one without an info, one read, and one deleted
            // but unread, only the first is counted, so the result is 1.
            var unread = (await GetBranchMessagesAsync(unitOfWork)).Count(x =>
                infos.FirstOrDefault(i => i.MessageId == x.Id) is not { } info || (info.IsReadAt == null && !info.IsDeleted));
            // A count of 0 clears the badge with null, 1 to 99 show the number, and 100 or more
            // show "+99".
            application.UpdateCounter(unread == 0 ? null : unread <= 99 ? $"{unread}" : "+99");
        }
        catch (Exception exception)
        {
            logger?.LogError(exception, "Error in 'update count unread messages'.");
        }
    }

    /// <summary>
    /// Every branch message without an info gets one, received now.
    /// </summary>
    public async Task SetMessageReceivedAtAsync()
    {
        using var unitOfWork = unitOfWorkFactory();
        var customerList = await GetCustomerListAsync(unitOfWork);
        if (customerList == null)
        {
            return;
        }

        var now = DateTime.UtcNow;
        // Each branch message is checked against all infos, so an existing info, read or deleted,
        // is never replaced.
        var newInfos = (await GetBranchMessagesAsync(unitOfWork))
            .Where(x => customerList.MessagesInfos.All(i => i.MessageId != x.Id))
            .Select(x => new CustomerMessageInfo { Id = Guid.NewGuid(), MessageId = x.Id, ReceiveAt = now })
            .ToList();
        // Saves and marks the list for sync only when something was added.
        if (newInfos.Count > 0)
        {
            customerList.MessagesInfos.AddRange(newInfos);
            customerList.ShouldSync = true;
            await unitOfWork.SaveChangesAsync();
        }
    }

    private async Task ChangeInfoAsync(Guid messageId, Action<CustomerMessageInfo> change)
    {
        using var unitOfWork = unitOfWorkFactory();
        await ChangeInfoAsync(unitOfWork, messageId, change);
    }

    private static async Task ChangeInfoAsync(IUnitOfWork unitOfWork, Guid messageId, Action<CustomerMessageInfo> change)
    {
        var customerList = await GetCustomerListAsync(unitOfWork);
        if (customerList == null)
        {
            return;
        }

        var info = customerList.MessagesInfos.FirstOrDefault(x => x.MessageId == messageId);
        if (info == null)
        {
            // An info created here also gets ReceiveAt set to now before the change is applied.
            info = new CustomerMessageInfo { Id = Guid.NewGuid(), MessageId = messageId, ReceiveAt = DateTime.UtcNow };
            customerList.MessagesInfos.Add(info);
        }
        change(info);
        // This is set even when the change left the info as it was.
        customerList.ShouldSync = true;
        await unitOfWork.SaveChangesAsync();
    }

    /// <summary>
    /// Takes the first row without a filter, so the table is treated as holding a single list.
    /// </summary>
    private static async Task<CustomerMessageListEntity?> GetCustomerListAsync(IUnitOfWork unitOfWork)
        => await unitOfWork.Repository<CustomerMessageListEntity>().GetFirstOrDefaultAsync();

    /// <summary>
    /// A missing branch list gives an empty list, so callers need no null check.
    /// </summary>
    private static async Task<List<MessageEntity>> GetBranchMessagesAsync(IUnitOfWork unitOfWork)
        => (await unitOfWork.Repository<BranchMessageListEntity>().GetFirstOrDefaultAsync())?.EntityList ?? [];
}
