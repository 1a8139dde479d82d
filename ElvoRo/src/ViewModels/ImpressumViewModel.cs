/*
 * Sets the imprint page's header image and title; Initialize has nothing to load and completes at
 * once.
 */
using ElvoRo.Resources;
using ElvoRo.Utils;

namespace ElvoRo.ViewModels
{
    public class ImpressumViewModel : ViewModelBase
    {
        public ImpressumViewModel(ParamContainer paramContainer) : base(paramContainer)
        {
            HeaderImage = "header_impressum.jpg";
            Title = Labels.Imprint;
        }

        public override Task Initialize()
        {
            return Task.CompletedTask;
        }
    }
}
