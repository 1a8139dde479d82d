/*
 * Notification pause choices, each with a Display attribute whose Name and Description are keys
 * into the Labels resources for localized text. Values run 0 to 6: cancel, active, today, then one
 * to four weeks.
 */
using System.ComponentModel.DataAnnotations;
using ElvoRo.Resources;

namespace ElvoRo.Models;

public enum PauseNotificationUntil
{
    /// <summary>
    /// Cancel is zero, so an unset value reads as the cancel choice rather than Active.
    /// </summary>
    [Display(Name = "CancelPauseNotification", ResourceType = typeof(Labels), Description  = "CancelPauseNotification")]
    Cancel = 0,
    [Display(Name = "Active", ResourceType = typeof(Labels), Description  = "Active")]
    Active = 1,
    [Display(Name = "PauseForToday", ResourceType = typeof(Labels), Description  = "PauseForToday")]
    Today = 2,
    [Display(Name = "PauseForOneWeek", ResourceType = typeof(Labels), Description  = "PauseForOneWeek")]
    OneWeek = 3,
    [Display(Name = "PauseForTwoWeek", ResourceType = typeof(Labels), Description  = "PauseForTwoWeek")]
    TwoWeek = 4,
    [Display(Name = "PauseForThreeWeek", ResourceType = typeof(Labels), Description  = "PauseForThreeWeek")]
    ThreeWeek = 5,
    [Display(Name = "PauseForFourWeek", ResourceType = typeof(Labels), Description  = "PauseForFourWeek")]
    FourWeek = 6
}
