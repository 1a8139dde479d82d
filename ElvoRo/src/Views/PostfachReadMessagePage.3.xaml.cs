/*
 * Maps navigation query values onto this message page, passing the send-visibility flag straight
 * to its view model.
 */
using ElvoRo.Models;
using ElvoRo.ViewModels;

namespace ElvoRo.Views;

[QueryProperty(nameof(MessageId), "messageId")]
[QueryProperty(nameof(IsSendMessageVisible), "isSendMessageVisible")]
public partial class PostfachReadMessagePage : BaseContentPage<PostfachReadMessageViewModel>
{
    /// <summary>
    /// Only exactly "1" or "true" yield true; "True", null or anything else yields false.
    /// </summary>
    public string IsSendMessageVisible { set => this.BindingContext.IsSendMessageVisible = (value == "1" || value == "true"); }
}
