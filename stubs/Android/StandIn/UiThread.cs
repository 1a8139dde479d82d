// Stand-in for the Android platform: the phone's UI thread (its message loop) and the MAUI
// dispatcher that posts to it.
using System.Collections.Concurrent;
using Microsoft.Maui.Dispatching;

namespace Android.StandIn;

/// <summary>
/// One thread that runs posted work in order; async code that starts on it continues on it.
/// </summary>
public sealed class UiThread : SynchronizationContext
{
    private readonly BlockingCollection<Action> _queue = new();
    private readonly Thread _thread;

    public UiThread()
    {
        _thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
        _thread.Start();
    }

    public bool IsCurrent => Thread.CurrentThread == _thread;

    public void Run(Action action) => _queue.Add(action);

    /// <summary>
    /// Runs the work on the UI thread and waits for it.
    /// </summary>
    public T Invoke<T>(Func<T> work)
    {
        if (IsCurrent)
        {
            return work();
        }
        var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
        Run(() =>
        {
            try { done.SetResult(work()); }
            catch (Exception e) { done.SetException(e); }
        });
        return done.Task.GetAwaiter().GetResult();
    }

    public override void Post(SendOrPostCallback d, object? state) => Run(() => d(state));

    public override void Send(SendOrPostCallback d, object? state) => Invoke(() => { d(state); return 0; });

    private void Loop()
    {
        SetSynchronizationContext(this);
        foreach (var action in _queue.GetConsumingEnumerable())
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                Console.Error.WriteLine($"[Android] Fehler im UI-Thread: {e}");
            }
        }
    }
}

internal sealed class UiDispatcher(UiThread ui) : IDispatcher, IDispatcherProvider
{
    public bool IsDispatchRequired => !ui.IsCurrent;

    public bool Dispatch(Action action)
    {
        ui.Run(action);
        return true;
    }

    public bool DispatchDelayed(TimeSpan delay, Action action)
    {
        _ = Task.Delay(delay).ContinueWith(_ => ui.Run(action), TaskScheduler.Default);
        return true;
    }

    public IDispatcherTimer CreateTimer() => new UiTimer(this);

    /// <summary>
    /// Every thread dispatches to the one UI thread.
    /// </summary>
    public IDispatcher GetForCurrentThread() => this;

    private sealed class UiTimer(UiDispatcher dispatcher) : IDispatcherTimer
    {
        private CancellationTokenSource? _running;

        public TimeSpan Interval { get; set; }

        public bool IsRepeating { get; set; } = true;

        public bool IsRunning => _running != null;

        public event EventHandler? Tick;

        public void Start()
        {
            Stop();
            var running = _running = new CancellationTokenSource();
            _ = Task.Run(async () =>
            {
                do
                {
                    await Task.Delay(Interval, running.Token);
                    dispatcher.Dispatch(() => Tick?.Invoke(this, EventArgs.Empty));
                }
                while (IsRepeating && !running.IsCancellationRequested);
            });
        }

        public void Stop()
        {
            _running?.Cancel();
            _running = null;
        }
    }
}
