/*
 * Shows the customer's audiograms, split into the newest one (LastAudiogram, drawn on the canvas)
 * and the older ones (the Audiograms archive). Initialize fetches the list inside a unit of work
 * and hands it to UpdateAudiograms on the UI dispatcher. UpdateAudiograms resets all visible state
 * before sorting, so a reload never mixes old and new entries. It also sets the two flags the view
 * uses to show or hide its sections.
 */
using System.Collections.ObjectModel;
using ElvoRo.Interfaces;
using ElvoRo.Models;
using ElvoRo.Resources;
using ElvoRo.Utils;

namespace ElvoRo.ViewModels;

public class AudiogramsViewModel : ViewModelBase
{
    private Audiogram? _lastAudiogram;
    private bool _isArchiveDataAvailable;
    private readonly Func<IAudiogramService> _audiogramService;
    /// <summary>
    /// Holds only the older audiograms; the newest one lives in LastAudiogram, never here.
    /// </summary>
    public ObservableCollection<Audiogram> Audiograms { get; } = new();

    public AudiogramsViewModel(ParamContainer paramContainer, ISKCanvasView lastAudiogramCanvas, Func<IAudiogramService> audiogramService)
        : base(paramContainer)
    {
        HeaderImage = "header_audiograms.jpg";
        Title = Labels.Hearing;
        LastAudiogramCanvas = lastAudiogramCanvas;
        _audiogramService = audiogramService;
    }

    public Audiogram? LastAudiogram
    {
        get => _lastAudiogram;
        set => SetProperty(ref _lastAudiogram, value);
    }

    public ISKCanvasView LastAudiogramCanvas { get; internal set; }

    public bool IsArchiveDataAvailable
    {
        get => _isArchiveDataAvailable;
        set => SetProperty(ref _isArchiveDataAvailable, value);
    }
    
    public override async Task Initialize()
    {
        using var unitOfWork = _unitOfWorkFactory();
        var audiograms = await _audiogramService().GetAudiogramListAsync(unitOfWork);
        Application.Current?.Dispatcher.Dispatch(() => { UpdateAudiograms(audiograms); });
    }

    /// <summary>
    /// The reset runs before the null and empty check, so an empty result leaves a cleared view
    /// with both flags false. The canvas is invalidated so it redraws without the old curve.
    /// </summary>
    public void UpdateAudiograms(List<Audiogram>? audiograms)
    {
        try
        {
            Audiograms.Clear();
            LastAudiogram = null;
            LastAudiogramCanvas?.InvalidateSurface();
            IsArchiveDataAvailable = false;
            IsDataAvailable = false;
            if (audiograms is null || audiograms.Count == 0) return;

            // Sorting into a new list keeps the RemoveAt below from changing the caller's list.
            // For example, dates 2021, 2023 and 2022 put 2023 in LastAudiogram and 2022, 2021 in
            // the archive.
            List<Audiogram> newList = new List<Audiogram>();
            newList.AddRange(audiograms.OrderByDescending(x => x.MeasuredOn));
            audiograms = newList;
            
            LastAudiogram = CopyAudiogram(audiograms.First());
            
            IsDataAvailable = true;
            // With exactly one audiogram, the archive stays empty and IsArchiveDataAvailable stays
            // false.
            if (audiograms.Count > 1)
            {
                audiograms.RemoveAt(0);
                foreach (var audiogram in audiograms)
                {
                    Audiograms.Add(CopyAudiogram(audiogram));
                }

                IsArchiveDataAvailable = true;
            }
        }
        catch (Exception e)
        {
            _logger?.LogError(e, "Fehler in Audiogram");
        }
    }
    
    /// <summary>
    /// Copies Id and MeasuredOn and puts the measurements into a new collection holding the same
    /// elements, so the bound item does not share the service's collection.
    /// </summary>
    private static Audiogram CopyAudiogram(Audiogram audiogram)
    {
        var copy = new Audiogram
        {
            Id = audiogram.Id,
            MeasuredOn = audiogram.MeasuredOn
        };

        copy.Measurements = [.. audiogram.Measurements];

        return copy;
    }
}
