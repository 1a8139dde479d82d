/*
 * Offers a fixed list of training videos and exposes the URL of the tapped one. The load command
 * clears VideoLinks and refills it with three entries, so running it again does not duplicate
 * them. Tapping an entry sets SelectedUrl.
 */
using ElvoRo.Models;
using ElvoRo.Utils;
using System.Collections.ObjectModel;

namespace ElvoRo.ViewModels
{
    public class HoertrainingViewModel : ViewModelBase
    {
        public ObservableCollection<VideoLink> VideoLinks { get; private set; } = new ObservableCollection<VideoLink>();
        private string? _selectedUrl;

        public HoertrainingViewModel(ParamContainer paramContainer) : base(paramContainer)
        {
            VideoLinks = new ObservableCollection<VideoLink>();
            // The collection created on the line above is the one later cleared and refilled; it
            // is not replaced after construction.
            LoadVideoLinksCommand = new Command(async () => await ExecuteLoadVideoLinksCommand());
            ItemTapped = new Command<VideoLink>(OnItemSelected);
        }
        public override Task Initialize()
        {
            return Task.CompletedTask;
        }
        public Command LoadVideoLinksCommand { get; }
        public Command<VideoLink> ItemTapped { get; }

        public string? SelectedUrl
        {
            get => _selectedUrl;
            set => SetProperty(ref _selectedUrl, value);
        }

        private async Task ExecuteLoadVideoLinksCommand()
        {
            await DisplayAwaiterAsync();
            try
            {
                // Clearing first keeps the list at three entries however often the command runs.
                VideoLinks.Clear();
                VideoLinks.Add(new VideoLink
                {
                    Id = Guid.NewGuid(),
                    Name = "Xamarin",
                    Description = "Tutorial über Videos",
                    Url = "https://sec.ch9.ms/ch9/5d93/a1eab4bf-3288-4faf-81c4-294402a85d93/XamarinShow_mid.mp4",
                });
                VideoLinks.Add(new VideoLink
                {
                    Id = Guid.NewGuid(),
                    Name = "Hörverstehen",
                    Description = "Das Gehör verstehen",
                    Url = "https://www.rmp-streaming.com/media/big-buck-bunny-360p.mp4",
                });
                VideoLinks.Add(new VideoLink
                {
                    Id = Guid.NewGuid(),
                    Name = "Wie du deine Ohren fit halten kannst",
                    Description = "bla bla bla",
                    Url = "https://sec.ch9.ms/ch9/5d93/a1eab4bf-3288-4faf-81c4-294402a85d93/XamarinShow_mid.mp4",
                });
            }
            catch (Exception ex)
            {
                // Errors are logged, and the finally block hides the busy indicator either way.
                _logger?.LogError(ex, "");
            }
            finally
            {
                HideAwaiter();
            }
        }

        /// <summary>
        /// Waits 20 ms, ignores a null item, then publishes the item's URL through SelectedUrl.
        /// </summary>
        async void OnItemSelected(VideoLink item)
        {
            await Task.Delay(20);
            if (item == null)
                return;

            SelectedUrl = item.Url;
        }
    }
}
