/*
 * Shows the customer's document metadata with a category filter and opens a document's file on
 * request. Initialize and the SelectedCategorie setter's onChanged callback both run
 * DisplayCustomerDocumentMetadatasAsync. That method fetches the full list, rebuilds Categories
 * from it and then narrows Documents to the chosen category. Categories feeds an action sheet
 * whose pick is written back to SelectedCategorie, which starts the next load. Property updates go
 * through the injected dispatcher. Opening a document downloads it into a local file if it is not
 * already there, then shows it as a PDF.
 */
using Common.Interfaces;
using ElvoRo.Database;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Resources;
using ElvoRo.Utils;
using System.Windows.Input;

namespace ElvoRo.ViewModels;

/// <summary>
/// ViewModel for MeineDokumente page.
/// </summary>
public class MeineDokumenteViewModel : ViewModelBase
{
    private bool _isNoticeVisible;
    /// <summary>
    /// Null until the first load; GetCategorieFilter treats null and Labels.All alike, both meaning
    /// no filtering.
    /// </summary>
    private string _selectedCategorie;
    /// <summary>
    /// Backing field for Categories: Labels.All first, then the distinct non-blank categories of
    /// the loaded documents in the order they first appear.
    /// </summary>
    public string[] _categories;
    private readonly IDocumentMetadataService _documentMetadataService;
    private readonly IDispatcherWrapper _dispatcher;

    /// <summary>
    /// Entries of DocumentMetadata
    /// </summary>
    private List<ReadDocumentMetadata> _documents = [];

    /// <summary>
    /// Inits new MeineDokumenteViewModel
    /// </summary>
    /// <param name="paramContainer"></param>
    /// <param name="documentMetadataService"></param>
    /// <param name="dispatcher"></param>
    public MeineDokumenteViewModel(ParamContainer paramContainer,
                                   IDocumentMetadataService documentMetadataService,
                                   IDispatcherWrapper dispatcher)
        : base(paramContainer)
    {
        HeaderImage = "header_dokumente.jpg";
        Title = Labels.MyDocuments;
        _documentMetadataService = documentMetadataService;

        OpenAttachment = new Command<ReadDocumentMetadata>(OpenAttachmentAsync);
        OpenNoticeCommand = new Command(OpenNoticeAsync);
        DisplayDocumentsFilterDialogCommand = new Command(async () => await DisplayDocumentsFilterDialogAsync());
        _dispatcher = dispatcher;
    }

    /// <inheritdoc />
    public override async Task Initialize()
    {
        await DisplayCustomerDocumentMetadatasAsync();
    }

    public ICommand DisplayDocumentsFilterDialogCommand { get; }

    /// <summary>
    /// OpenAttachmentCommand
    /// </summary>
    public ICommand OpenAttachment { get; }

    /// <summary>
    /// OpenNoticeCommand
    /// </summary>
    public ICommand OpenNoticeCommand { get; }

    /// <summary>
    /// Is notice visible
    /// </summary>
    public bool IsNoticeVisible
    {
        get
        {
            return _isNoticeVisible;
        }
        set
        {
            SetProperty(ref _isNoticeVisible, value);
        }
    }

    /// <summary>
    /// Documents
    /// </summary>
    public List<ReadDocumentMetadata> Documents
    {
        get
        {
            return _documents;
        }
        set
        {
            SetProperty(ref _documents, value);
        }
    }

    /// <summary>
    /// Categories
    /// </summary>
    public string[] Categories
    {
        get
        {
            return _categories;
        }
        set
        {
            SetProperty(ref _categories, value);
        }
    }

    /// <summary>
    /// Currently selected filter option
    /// </summary>
    public string SelectedCategorie
    {
        get
        {
            return _selectedCategorie;
        }
        set
        {
            // A change of filter reloads from the service rather than filtering the current
            // Documents, which may already hold only the previous category's entries.
            SetProperty(ref _selectedCategorie, value, onChanged: async () => await DisplayCustomerDocumentMetadatasAsync());
        }
    }

    /// <summary>
    /// Displays the list of customer documents
    /// </summary>
    /// <returns></returns>
    public async Task DisplayCustomerDocumentMetadatasAsync()
    {
        using IUnitOfWork unitOfWork = _unitOfWorkFactory();
        var selectedOption = GetCategorieFilter();
        // Fetches with a null second argument; the category filter is applied locally below.
        var customerDocuments = await _documentMetadataService.GetCustomerDocumentMetadatasAsync(unitOfWork, null);
        // Change page only on UI thread
        _dispatcher.Dispatch(() =>
        {
            try
            {
                // Documents gets the full list first because LoadCategories reads it; building
                // categories from a filtered list would leave only the selected category as an
                // option.
                Documents = [.. customerDocuments];

                LoadCategories();

                // Counted before the category filter is applied, so this reflects whether any
                // documents exist at all, not the filtered count.
                IsDataAvailable = Documents.Count > 0;

                if (selectedOption != null)
                {
                    Documents = [.. customerDocuments.Where(x => x.Category == selectedOption)];
                }
            }
            catch (Exception ex)
            {
                _logger?.LogError(ex, "Fehler in MeineDokumenteViewModel");
            }
        });
    }

    private string GetCategorieFilter()
    {
        // Maps Labels.All to null; a null selection, as before the first load, also returns null,
        // so both mean show everything.
        return SelectedCategorie == Labels.All ? null : SelectedCategorie;
    }

    /// <summary>
    /// Loads Categoeries sets viewmodel properties
    /// </summary>
    private void LoadCategories()
    {
        var categories = Documents.Where(x => !string.IsNullOrWhiteSpace(x.Category)).Select(c => c.Category).Distinct().ToList();
        string selectedOption = GetCategorieFilter();

        // Labels.All is always the first option, so the user can clear the filter from the action
        // sheet.
        categories.Insert(0, Labels.All);
        // Change page only on UI thread
        _dispatcher.Dispatch(() =>
        {
            Categories = [.. categories];

            // Falls back to Labels.All when nothing is chosen yet or the chosen category no longer
            // occurs in the data; the assignment goes through the setter and its onChanged reload.
            if (selectedOption == null || !Categories.Contains(selectedOption))
            {
                SelectedCategorie = Labels.All;
            }
        });
    }

    private async Task DisplayDocumentsFilterDialogAsync()
    {
        var selectedOption = await DisplayFilterDialog();

        // The cancel button is shown upper-cased, so the case-insensitive comparison is what
        // recognises it; a null result is ignored as well.
        if (selectedOption == null || selectedOption.Equals(Labels.Cancel, StringComparison.CurrentCultureIgnoreCase))
        {
            return;
        }
        SelectedCategorie = selectedOption;
    }

    private async Task<string> DisplayFilterDialog()
    {
        return await _alertService.DisplayActionSheetAsync(Labels.Filter, Labels.Cancel.ToUpper(), null, Categories);
    }

    private async void OpenAttachmentAsync(ReadDocumentMetadata readDocumentMetadata)
    {
        try
        {
            // The local path is built from the document's Id and Name, so a file downloaded
            // earlier is reused instead of being fetched again.
            var pathToFile = AttachmentHelper.GetFilePath(readDocumentMetadata.Id, readDocumentMetadata.Name);
            if (!File.Exists(pathToFile))
            {
                await AttachmentHelper.DownloadAndSaveDocumentAttachmentAsync(readDocumentMetadata.Id, pathToFile);
            }

            AttachmentHelper.DisplayPdf(pathToFile);
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "Failed to download PDF.");
            // Any failure in locating, downloading or showing the file ends here with a log entry
            // and a generic alert.
            var alertService = App.GetService<IAlertService>();
            alertService?.DisplayAlert("Fehler", "Fehler bei Dateiherunterladen.", "OK");
        }
    }

    private void OpenNoticeAsync()
    {
        // Each invocation flips the notice between shown and hidden.
        IsNoticeVisible = !IsNoticeVisible;
    }
}
