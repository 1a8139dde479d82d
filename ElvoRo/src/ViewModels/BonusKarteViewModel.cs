/*
 * Shows the bonus card page with the profile header; Initialize has nothing to load and completes
 * at once.
 */
using ElvoRo.Resources;
using ElvoRo.Utils;

namespace ElvoRo.ViewModels;

public class BonusKarteViewModel : ViewModelBase
{
    public BonusKarteViewModel(ParamContainer paramContainer)
        : base(paramContainer)
    {
        HeaderImage = "header_profile.jpg";
        Title = Labels.Bonuscard;
    }

    public override Task Initialize()
    {
        return Task.CompletedTask;
    }
}
