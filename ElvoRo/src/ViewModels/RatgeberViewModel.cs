/*
 * A view model with no state of its own whose Initialize completes immediately.
 */
using ElvoRo.Utils;

namespace ElvoRo.ViewModels;

public class RatgeberViewModel : ViewModelBase
{
    public RatgeberViewModel(ParamContainer paramContainer) : base(paramContainer)
    {
    }

    public override Task Initialize()
    {
        return Task.CompletedTask;
    }
}
