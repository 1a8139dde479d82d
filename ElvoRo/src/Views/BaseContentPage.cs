/*
 * Generic base for pages bound to a view model, taken from App.GetViewModel or passed in, set as
 * binding context, with a status bar behavior added. On each navigation to the page it marks the
 * view model busy, then in the background either refreshes it (if the shouldSync query value was
 * "true") or pre-initializes it.
 */
using CommunityToolkit.Maui.Behaviors;
using CommunityToolkit.Maui.Core;
using ElvoRo.Interfaces;
using ElvoRo.Utils;
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Graphics;
using System.Threading.Tasks;

namespace ElvoRo.Views;

[QueryProperty(nameof(ShouldSync), "shouldSync")]
public abstract class BaseContentPage<TViewModel> : ContentPage, IHaveAwaiter,IHaveRefresh where TViewModel : ViewModelBase
{
    public TViewModel ViewModel { get { return _viewModel; } }
    protected readonly TViewModel _viewModel;
    private bool _shouldSync;

    public BaseContentPage() : this(App.GetViewModel<TViewModel>())
    {
    }

    /// <summary>
    /// For pages that get their view model handed in rather than from the app's services.
    /// </summary>
    public BaseContentPage(TViewModel viewModel)
    {
        BindingContext = _viewModel = viewModel;
        Behaviors.Add(new StatusBarBehavior { StatusBarColor = Color.FromArgb("#ecf0f1"), StatusBarStyle = StatusBarStyle.DarkContent });
    }

    /// <summary>
    /// Only the exact string "true" enables syncing; any other value, including null, disables it.
    /// </summary>
    public string ShouldSync { set { _shouldSync =  value == "true"; } }

    protected override void OnNavigatedTo(NavigatedToEventArgs args)
    {
        base.OnNavigatedTo(args);
        // Busy is set on the calling thread before the background work is queued.
        _viewModel.IsBusy = true;

        PreInitializeViewModel();
    }

    private void PreInitializeViewModel()
    {
        if (_shouldSync)
            RefreshPage();
        else
            Task.Run(_viewModel.PreInitialize).ConfigureAwait(false);
    }

    public void RefreshPage()
    {
        // Runs on the thread pool and returns at once without awaiting the refresh.
        Task.Run(_viewModel.RefreshAsync).ConfigureAwait(false);
    } 

    public void HideAwaiter()
    {
        _viewModel?.HideAwaiter();
    }
    public async Task DisplayAwaiterAsync()
    {
        if (_viewModel == null)
            return;
        await _viewModel.DisplayAwaiterAsync();
    }
    protected override void OnAppearing()
    {
        base.OnAppearing();
        _viewModel.IsPageAppeared = true;
    }
}
