/*
 * Shows a list of branches that can be narrowed by category. The load command builds a fixed
 * in-memory list of branches, stores it as the unfiltered backup and applies the current category.
 * Every later category change rebuilds Filiale from that backup, so entries dropped by one filter
 * come back under another. Selecting or tapping a branch goes through OnItemSelected.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using ElvoRo.Models;
using ElvoRo.Resources;
using ElvoRo.Utils;

namespace ElvoRo.ViewModels
{
    public class FilialsucheViewModel : ViewModelBase
    {
        /// <summary>
        /// The unfiltered list that FilterFiliale reads from; it is null until the load command has
        /// run.
        /// </summary>
        private List<Filial>? _filialeBackup;
        private ObservableCollection<Filial>? _filiale;
        private Filial? _selectedFiliale;
        private Kategorie _selectedCategorie;

        public Command LoadItemsCommand { get; }
        public Command<Filial> ItemTapped { get; }

        public FilialsucheViewModel(ParamContainer paramContainer) : base(paramContainer)
        {
            SelectedCategorie = Kategorie.Alle;
            // Offers every value declared in Kategorie, as returned by Enum.GetValues.
            Categories = new ObservableCollection<Kategorie>((Kategorie[])Enum.GetValues(typeof(Kategorie)));
            Filiale = new ObservableCollection<Filial>();
            LoadItemsCommand = new Command(async () => await ExecuteLoadItemsCommand());
            ItemTapped = new Command<Filial>(OnItemSelected);
        }

        public override async Task Initialize()
        {
            await DisplayAwaiterAsync();
            SelectedFiliale = null;
        }

        public ObservableCollection<Filial>? Filiale
        {
            get => _filiale;
            set => SetProperty(ref _filiale, value);
        }

        public Filial? SelectedFiliale
        {
            get => _selectedFiliale;
            set
            {
                // Every assignment is passed on to OnItemSelected, including the null set by
                // Initialize.
                SetProperty(ref _selectedFiliale, value);
                OnItemSelected(value);
            }
        }

        public ObservableCollection<Kategorie> Categories { get; private set; }
        public Kategorie SelectedCategorie
        {
            get => _selectedCategorie;
            set
            {
                // Filters again only when SetProperty reports that the value actually changed.
                if (SetProperty(ref _selectedCategorie, value))
                    FilterFiliale();
            }
        }

        /// <summary>
        /// Matches categories by flag, so a branch flagged with two categories shows under Alle
        /// and under either single one.
        /// </summary>
        private void FilterFiliale()
        {
            // A new collection is assigned each time instead of the old one being edited, so the
            // Filiale setter replaces the bound list. Example: with RaumOWL selected, the branch
            // flagged RaumOWL and the one flagged RaumOWL | Kinderhörzentrum both remain.
            if (SelectedCategorie == Kategorie.Alle)
                Filiale = new ObservableCollection<Filial>(_filialeBackup!);
            else
                Filiale = new ObservableCollection<Filial>(_filialeBackup!.Where(x => x.Kategorie.HasFlag(SelectedCategorie)));
        }

        private async Task ExecuteLoadItemsCommand()
        {
            await DisplayAwaiterAsync();
            try
            {
                // Rebuilt on each load with new ids, so earlier Filial instances are not reused.
                _filialeBackup = new List<Filial>
                {
                    new()
                    {
                        Id = Guid.NewGuid(),
                        Name = "Evnotix & Garnonix Hörgeräte",
                        Plz = 10001,
                        Stadt = "Musterstadt",
                        Strasse = "Musterstr. 1",
                        Kategorie = Kategorie.Alle,
                    },
                    new()
                    {
                        Id = Guid.NewGuid(),
                        Name = "Evnotix Hörgeräte",
                        Plz = 10002,
                        Stadt = "Beispielhausen",
                        Strasse = "Beispielweg 2",
                        Kategorie = Kategorie.RaumOWL,
                    },
                    new()
                    {
                        Id = Guid.NewGuid(),
                        Name = "Evnotix Hörgeräte",
                        Plz = 10003,
                        Stadt = "Probedorf",
                        Strasse = "Hauptstr. 3",
                        Kategorie = Kategorie.Kinderhörzentrum,
                    },
                    new()
                    {
                        Id = Guid.NewGuid(),
                        Name = "Evnotix Hörgeräte",
                        Plz = 10003,
                        Stadt = "Probedorf",
                        Strasse = "Marktplatz 4",
                        Kategorie = Kategorie.RaumOWL | Kategorie.Kinderhörzentrum,
                    },
                };
                // Shows the list with the selected category applied.
                FilterFiliale();
            }
            catch (Exception ex)
            {
                // A failure is logged, and the finally block still hides the busy indicator.
                _logger?.LogError(ex, "");
            }
            finally
            {
                HideAwaiter();
            }
        }

        /// <summary>
        /// Reached from both ItemTapped and the SelectedFiliale setter; it only awaits a 20 ms
        /// delay.
        /// </summary>
        async void OnItemSelected(Filial item)
        {
            await Task.Delay(20);
        }
    }
}
