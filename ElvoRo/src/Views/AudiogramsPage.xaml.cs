/*
 * Draws audiograms onto SkiaSharp canvases for the page. OnAppearing fetches the vector-graphic
 * service and gives the view model the last-audiogram canvas on an unawaited background task. Each
 * paint event draws the bound audiogram, stores a repaint callback on it, and may scroll to its
 * expander.
 */
using ElvoRo.Interfaces;
using ElvoRo.Utils;
using ElvoRo.ViewModels;
using Microsoft.Extensions.Logging;
using SkiaSharp.Views.Maui;
using SkiaSharp.Views.Maui.Controls;

namespace ElvoRo.Views
{
    public partial class AudiogramsPage
    {
        /// <summary>
        /// Set in OnAppearing's task; the paint handler passes it to each new drawing helper.
        /// </summary>
        IResourcesVectorGraphicService _resourcesVectorGraphicService;

        public AudiogramsPage()
        {
            InitializeComponent();
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            Task.Run(() =>
            {
                _resourcesVectorGraphicService = App.GetService<IResourcesVectorGraphicService>();

                _viewModel.LastAudiogramCanvas = new SKCanvasViewContainer() { Canvas = lastAudiogramCanvas };
            }).ConfigureAwait(false);
        }

        async void ScrollToItem(double scrollY)
        {
            await scrollView.ScrollToAsync(0, scrollY, true);
        }

        async void SKCanvasPaintSurface(object sender, SKPaintSurfaceEventArgs e)
        {
            try
            {
                if (sender is not View view)
                    return;

                var audiogram = view.BindingContext as Models.Audiogram;
                if (audiogram is null)
                    return;

                var skCanavs = sender as SKCanvasView;

                var drawAudiogramHelper = new DrawAudiogramHelper(_resourcesVectorGraphicService);
                await drawAudiogramHelper.DrawAudiogramAsync(audiogram, e.Surface.Canvas, e.Info.Width, e.Info.Height);

                // Lets the audiogram repaint its own canvas, which raises this handler again.
                audiogram.RedrawAudiogramCanvas = () =>
                {
                    skCanavs?.InvalidateSurface();
                };


                // When the canvas's third ancestor is an expander, the page scrolls to the
                // expander's Y plus the last canvas height plus 200; Y 400 and height 300 give
                // 900.
                if (skCanavs.Parent.Parent.Parent is CommunityToolkit.Maui.Views.Expander)
                {
                    var expander = skCanavs.Parent.Parent.Parent as CommunityToolkit.Maui.Views.Expander;
                    ScrollToItem(expander.Y + lastAudiogramCanvas.HeightRequest + 200);
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, as this async void handler has no caller to receive
                // them.
                var logger = App.GetService<ILogger<AudiogramsPage>>();
                logger?.LogError(ex, "Fehler beim Audiogram-Refresh.");
            }
        }
    }
}
