/*
 * Manages a customer's messages. Each method opens its own unit of work from the injected factory,
 * changes MessageEntityV2 rows and saves. Changes are flagged with ShouldSync instead of being
 * sent to the server, except read marks, which are also pushed through the REST client.
 * GetMessagesAsync fills the static MessagesCache lists that GetMessage searches, so GetMessage
 * only sees messages loaded by an earlier GetMessagesAsync call.
 */
using Common.Interfaces;
using ElvoRo.Database.V2.Entities;
using ElvoRo.Database.V2.Entities.SubEntities;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Services.Core;
using TalviRex.Contracts.Next.Dtos;
using TalviRex.Contracts.Next.Interfaces;
using Microsoft.Extensions.Logging;

namespace ElvoRo.Services;

public class MessageServiceV2(
    Func<IUnitOfWork> unitOfWorkFactory,
    IApplication application,
    ILogger logger,
    IMapperService mapperService,
    ICustomerRestClientV2 restClient) : IMessageService
{
    /// <summary>
    /// Soft delete: the row stays stored with both deleted flags and ShouldSync set, so
    /// GetMessagesAsync, the related-message filters and the unread count no longer pick it up.
    /// </summary>
    public async Task DeleteMessageAsync(Guid messageId)
    {
        using var unitOfWork = unitOfWorkFactory();
        var entity = await unitOfWork.Repository<MessageEntityV2>().GetAsync(messageId);
        
        entity.IsDeleted = true;
        entity.IsDeletedFromCustomer = true; 
        entity.ShouldSync = true;
        
        await unitOfWork.SaveChangesAsync();
    }

    /// <summary>
    /// Searches only the lists cached by the last GetMessagesAsync call, customer list first;
    /// returns null when neither holds the id, and SingleOrDefault throws if one list holds the id
    /// more than once.
    /// </summary>
    public Message? GetMessage(Guid messageId) =>
        MessagesCache.CustomerMessages.SingleOrDefault(x => x.Id == messageId) ??
        MessagesCache.BranchMessages.SingleOrDefault(x => x.Id == messageId);

    /// <summary>
    /// Loads every non-deleted message, splits them by RecipientType, maps each group and orders it
    /// newest first, then replaces both cache lists; the returned tuple holds the same list
    /// instances as the cache.
    /// </summary>
    public async Task<(List<Message>, List<Message>)> GetMessagesAsync()
    {
        using var unitOfWork = unitOfWorkFactory();
        var messagesEntities = await unitOfWork.Repository<MessageEntityV2>()
            .GetAllAsync(x => !x.IsDeleted);

        var customerMessages = messagesEntities
            .Where(x => x.RecipientType == RecipientType.Branch);

        var branchMessages = messagesEntities
            .Where(x => x.RecipientType == RecipientType.Customer);

        var customerOrderedMessages = mapperService
            .Map<List<Message>>(customerMessages)
            .OrderByDescending(x => x.CreatedAt);
        
        MessagesCache.BranchMessages = new List<Message>(mapperService
            .Map<List<Message>>(branchMessages)
            .OrderByDescending(x => x.CreatedAt));
        
        MessagesCache.CustomerMessages = new List<Message>(customerOrderedMessages);
        return (MessagesCache.BranchMessages, MessagesCache.CustomerMessages);
    }

    /// <summary>
    /// Fetches a thread through the filters built below, maps each row with MapMessage and returns
    /// the rows newest first. Example: message M, created at 10:00 as a reply to P, yields P, other
    /// replies to P created up to 10:00, and M; a message that is not a reply yields only itself.
    /// </summary>
    public async Task<List<ReadMessage>> GetRelatedMessagesAsync(Message message)
    {
        using var unitOfWork = unitOfWorkFactory();
        var messagesEntities = await unitOfWork.Repository<MessageEntityV2>()
            .GetAllWithFilterListAsync(GetRelatedMessageFilters(message.Id, message.CreatedAt, message.ReplyOnMessageId));

        var readMessages = MapMessages(messagesEntities);
        
        var returnMessages = new List<ReadMessage>();
        returnMessages.AddRange(readMessages.OrderByDescending(x => x.CreatedAt));
        return returnMessages;
    }

    /// <summary>
    /// Taken together the conditions bound the thread by the message's own creation time,
    /// inclusively, so replies saved at the very same instant are still included.
    /// </summary>
    private static IEnumerable<System.Linq.Expressions.Expression<Func<MessageEntityV2, bool>>> GetRelatedMessageFilters(Guid messageId, DateTime till, Guid? replyOnMessageId)
    {
        yield return x => !x.IsDeleted;
        
        if (replyOnMessageId.HasValue)
        {
            yield return x =>  x.CreatedAt <= till;
            yield return x => x.Id == replyOnMessageId || x.ReplyOnMessageId == replyOnMessageId || x.Id == messageId;
        }
        else
        {
            yield return x => x.Id == messageId;
        }
    }

    public async Task SendMessageAsync(Message message)
    {
        using var unitOfWork = unitOfWorkFactory();
        // Null or empty content is stored as a single space, so the mapped entity always carries
        // non-empty content.
        if (string.IsNullOrEmpty(message.Content))
        {
            message.Content = " ";
        }
        var entity = mapperService.Map<MessageEntityV2>(message);
        entity.ShouldSync = true;
        await unitOfWork.Repository<MessageEntityV2>().InsertAsync(entity);
        await unitOfWork.SaveChangesAsync();
    }

    public async Task SetMessageAsReadAsync(Message message)
    {
        // Only non-Branch messages can be marked read here; a message missing from the store or
        // already read by the customer is left untouched and nothing is sent to the server.
        if (message.RecipientType == Models.SubModels.RecipientType.Branch)
        {
            return; // we can't read a branch message
        }
        
        using var unitOfWork = unitOfWorkFactory();
        var messageEntity = await unitOfWork.Repository<MessageEntityV2>().GetAsync(message.Id);
        if (messageEntity is null || messageEntity.IsReadFromCustomer)
            return; // already read
        
        // One timestamp is stored locally and sent to the server so both hold the same read time;
        // the local save comes first, so a failing REST call leaves the row marked read with
        // ShouldSync set.
        var now = DateTime.UtcNow;
        messageEntity.ReadFromCustomerAt = now;
        messageEntity.ShouldSync = true;
        
        await unitOfWork.SaveChangesAsync();
        await PutMessageAsReadToServer(message.Id, now);
    }
    
    private async Task PutMessageAsReadToServer(Guid messageId, DateTime readAt)
    {
        await restClient.PutMessageMetadataAsync(new List<MessageUpdateCustomerMetadataV2ApiDTO>
        {
            new ()
            {
                MessageId = messageId,
                ReadFromCustomerAt = readAt
            }
        });
    }
    
    /// <summary>
    /// Stamps one shared UTC time on every customer-addressed row with no received time and on any
    /// row whose received year is before 1900; saving is skipped when nothing matched.
    /// </summary>
    public async Task SetMessageReceivedAtAsync()
    {
        using var unitOfWork = unitOfWorkFactory();
        var messageEntities = (await unitOfWork.Repository<MessageEntityV2>()
            .GetAllAsync(x => ((x.RecipientType == RecipientType.Customer) && (x.ReceivedFromCustomerAt == null)) || (x.ReceivedFromCustomerAt.Value.Year < 1900)))
            .ToList();

        var dateTimeNow = DateTime.UtcNow;
        foreach (var messageEntity in messageEntities)
        {
            messageEntity.ReceivedFromCustomerAt = dateTimeNow;
            messageEntity.ShouldSync = true;
        }
        
        if (messageEntities.Count > 0)
        {
            await unitOfWork.SaveChangesAsync();
        }
    }

    /// <summary>
    /// Any failure while counting or updating the counter is logged and swallowed, so callers never
    /// get an exception from here.
    /// </summary>
    public async Task UpdateUnreadMessagesCount()
    {
        try
        {
            var countUnread = GetCountUnreadAsString(await GetCountUnreadMessages());
            application.UpdateCounter(countUnread);
        }
        catch (Exception exception)
        {
            logger?.LogError(exception, "Error in 'update count unread messages'.");
        }
    }

    /// <summary>
    /// Counts non-deleted customer messages with no stored read time, leaving out ids in
    /// MessagesCache.ReadMessageIds; the Count == 0 check lets an empty set skip the Contains test.
    /// </summary>
    private async Task<int> GetCountUnreadMessages()
    {
        using var unitOfWork = unitOfWorkFactory();
        return await unitOfWork.Repository<MessageEntityV2>().GetCountAsync(x =>
            x.RecipientType == RecipientType.Customer && 
            !x.IsDeleted &&
            !x.ReadFromCustomerAt.HasValue && 
            (MessagesCache.ReadMessageIds.Count == 0 || !MessagesCache.ReadMessageIds.Contains(x.Id)));
    }

    /// <summary>
    /// Badge text: 0 gives null, 1 to 99 give the number itself (42 gives "42"), and 100 or more
    /// give "+99".
    /// </summary>
    private static string? GetCountUnreadAsString(int countUnread)
    {
        if (countUnread == 0)
            return null;
        
        return countUnread <= 99
            ? $"{countUnread}"
            : "+99";
    }

    private IEnumerable<ReadMessage> MapMessages(IEnumerable<MessageEntityV2> messages)
    {
        foreach (var message in messages)
            yield return MapMessage(message);
    }
    
    private ReadMessage MapMessage(MessageEntityV2 message)
    {
        var readMessage = mapperService.Map<ReadMessage>(message);
        readMessage.IconMessage = SetIcon(message.RecipientType);
        readMessage.Content = TrySetHtmlContent(readMessage.Content);
        return readMessage;
    }

    public static string? SetIcon(RecipientType recipientType)
        => recipientType switch
        {
            RecipientType.Branch => "person.png",
            _ => "home.png"
        };

    /// <summary>
    /// Null or empty content becomes an empty string, and content that already contains an
    /// &lt;html&gt; tag, compared case-insensitively, is returned unchanged; anything else goes
    /// inside the messageDiv element of a full page with its own font and wrapping styles, after
    /// ReplaceBreakLines.
    /// </summary>
    public static string? TrySetHtmlContent(string? content)
    {
        if (string.IsNullOrEmpty(content))
            return string.Empty;
        
        if (!content.Contains("<html>", StringComparison.OrdinalIgnoreCase)) 
            return "<!DOCTYPE html>\r\n" +
                   "<html>\r\n" +
                   "<head>\r\n" +
                   "    <meta charset=\"UTF-8\" name=\"viewport\" content=\"width=device-width,initial-scale=1,maximum-scale=1\">\r\n" +
                   "    <style>\r\n" +
                   "\r\n" +
                   "        @font-face {\r\n" +
                   "            font-family: poppinsRegular;\r\n" +
                   "            src: url('poppinsregular.ttf');\r\n" +
                   "        }\r\n" +
                   "\r\n" +
                   "        #messageDiv {\r\n" +
                   "\t\t\tcolor:#212529;\r\n" +
                   "\t\t\tfont-size:12;\r\n" +
                   "\t\t\tword-break:break-all;\r\n" +
                   "\t\t\twhite-space:normal;\r\n" +
                   "        }\r\n" +
                   "\r\n" +
                   "        body {\r\n" +
                   "            font-family: poppinsRegular;\r\n" +
                   "        }\r\n" +
                   "\r\n" +
                   "        p {\r\n" +
                   "          word-break: keep-all;       /* Prevent breaking inside words */\r\n" +
                   "          overflow-wrap: break-word;  /* Allow breaking long words if necessary */\r\n" +
                   "          white-space: normal;        /* Ensure normal wrapping */\r\n" +
                   "        }\r\n" +
                   "\r\n" +
                   "        div {\r\n" +
                   "          word-break: keep-all;       /* Prevent breaking inside words */\r\n" +
                   "          overflow-wrap: break-word;  /* Allow breaking long words if necessary */\r\n" +
                   "          white-space: normal;        /* Ensure normal wrapping */\r\n" +
                   "        }\r\n" +
                   "\r\n" +
                   "    </style>\r\n" +
                   "</head>\r\n" +
                   "<body>\r\n" +
                   "    <div id=\"messageDiv\">" + ReplaceBreakLines(content) + "</div>\r\n" +
                   "</body>\r\n" +
                   "</html>";
        
        return content;
    }
    
    /// <summary>
    /// Content with closing p, table or div tags has its raw line breaks dropped; other content
    /// gets &lt;/br&gt; for each break. CRLF is replaced before LF so one CRLF gives one break:
    /// "a\r\nb\nc" becomes "a&lt;/br&gt;b&lt;/br&gt;c".
    /// </summary>
    private static string ReplaceBreakLines(string content)
    {
        if (content.Contains("</p>", StringComparison.OrdinalIgnoreCase) ||
            content.Contains("</table>", StringComparison.OrdinalIgnoreCase) ||
            content.Contains("</div>", StringComparison.OrdinalIgnoreCase))
        {
            return content.Replace("\r\n", "").Replace("\n", "");
        }
        return content.Replace("\r\n", "</br>").Replace("\n", "</br>");
    }
}
