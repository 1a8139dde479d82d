/*
 * Shows three bouncing circles, but only once IsRunning has stayed true for one second. The
 * bindable property's change callback starts IsRunningChangedAsync on a background task. That
 * method sets IsVisible through the dispatcher and then starts the animation loops. Each circle
 * runs its own staggered loop until IsVisible turns false.
 */
using ElvoRo.Interfaces;
using Microsoft.Extensions.Logging;

namespace ElvoRo.CustomControls;

public partial class ActivityIndicator : ContentView
{
    public Color IconColor => _customizationService.ButtonIconColor;

    public static readonly BindableProperty IsRunningProperty = BindableProperty.Create(nameof(IsRunning), typeof(bool), typeof(ActivityIndicator), false, BindingMode.OneWay, null, (sender, oldValue, newValue) =>
    {
        // The callback starts the work and returns at once, so setting IsRunning never waits for
        // the one-second delay.
        Task.Run(async () => await ((ActivityIndicator)sender).IsRunningChangedAsync((bool)newValue));
    });

    public bool IsRunning
    {
        get => (bool)GetValue(IsRunningProperty);
        set => SetValue(IsRunningProperty, value);
    }

    private bool _isVisibleInitiated;
    private readonly ICustomizationService _customizationService;
    private const int _animationDuration = 120;
    private const int _yTranslation = 7;

    public ActivityIndicator()
    {
        _customizationService = App.GetService<ICustomizationService>();
        // The view starts hidden so that nothing shows before the delayed reveal.
        IsVisible = false;
        InitializeComponent();
    }
    
    private async Task IsRunningChangedAsync(bool isRunning)
    {
        if (isRunning)
        {
            // This flag lets a false value that arrives during the delay cancel the reveal. For
            // example, true followed by false 500 ms later keeps the view hidden.
            _isVisibleInitiated = true;
            await Task.Delay(1000);
            if (!_isVisibleInitiated)
            {
                return;
            }
            await Application.Current!.Dispatcher.DispatchAsync(() => IsVisible = true);
            await AnimateAsync();
        }
        else
        {
            _isVisibleInitiated = false;
            await Application.Current!.Dispatcher.DispatchAsync(() => IsVisible = false);
        }
    }

    private async Task AnimateAsync()
    {
        while (IsVisible)
        {
            // Each circle task loops until IsVisible is false, so WhenAll completes only after the
            // view is hidden.
            await Task.WhenAll(
                new List<Task>
                {
                    AnimateCircleAsync(circle1, 0),
                    AnimateCircleAsync(circle2, 600),
                    AnimateCircleAsync(circle3, 1080)
                });
            await Task.Delay(_animationDuration * 4).ConfigureAwait(false);
        }
    }

    private async Task AnimateCircleAsync(View circle, int initialDelay)
    {
        if (initialDelay > 0)
        {
            await Task.Delay(initialDelay).ConfigureAwait(false);
        }
        while (IsVisible)
        {
            await Application.Current!.Dispatcher.DispatchAsync(async () =>
            {
                await circle.TranslateTo(0, -_yTranslation, _animationDuration * 6).ConfigureAwait(false);
                await circle.TranslateTo(0, +_yTranslation, _animationDuration * 6).ConfigureAwait(false);
            }).ConfigureAwait(false);
            // The pause is 120 × 12 = 1440 ms, which equals one bounce of 720 ms up plus 720 ms
            // down.
            await Task.Delay(_animationDuration * 12).ConfigureAwait(false);
        }
    }
}
