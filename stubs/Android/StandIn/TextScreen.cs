// Stand-in for the Android platform: the phone's screen as text. After each change it prints the
// current page (title, then what is visible on it); it reads the user's actions as commands.
using System.Reflection;
using System.Text;
using Microsoft.Maui;
using Microsoft.Maui.Controls;

namespace Android.StandIn;

public sealed class TextScreen(UiThread ui, TextWriter output)
{
    private string _shown = string.Empty;

    /// <summary>
    /// Commands: tap, type, check, scan, answer, menu, go, back, shot, wait &lt;text&gt;, quit (see README). The
    /// end of the input ends the program. Meanwhile the screen keeps showing what changes by itself
    /// (answers from the network, dialogs).
    /// </summary>
    public void Run(TextReader input)
    {
        ListenToToasts();
        ShowWhenSettled();
        using var stop = new CancellationTokenSource();
        var watcher = new Thread(() =>
        {
            while (!stop.Token.WaitHandle.WaitOne(300))
            {
                lock (_printing) ShowWhenSettled();
            }
        }) { IsBackground = true };
        watcher.Start();
        string? line;
        while ((line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0) continue;
            if (line == "quit") break;
            lock (_printing)
            {
                var isWait = line.StartsWith("wait ", StringComparison.Ordinal);
                if (!isWait) _commandStart = (output as ScreenOutput)?.Length ?? 0;
                var result = isWait ? Wait(line[5..].Trim()) : ui.Invoke(() => Execute(line));
                if (result != null) output.WriteLine(result);
                ShowWhenSettled();
            }
        }
        stop.Cancel();
    }

    private readonly object _printing = new();
    private int _commandStart;

    /// <summary>
    /// Waits up to a minute until the screen shows the text (on the page, or printed since the
    /// last command, such as a toast or what the phone opens).
    /// </summary>
    private string? Wait(string text)
    {
        for (var i = 0; i < 300; i++)
        {
            if (Render().Contains(text, StringComparison.OrdinalIgnoreCase)
                || (output as ScreenOutput)?.Since(_commandStart).Contains(text, StringComparison.OrdinalIgnoreCase) == true) return null;
            Thread.Sleep(200);
        }
        return $"Nicht erschienen: {text}";
    }

    /// <summary>
    /// Waits until the page has stopped changing for a moment, then prints it if it differs from
    /// what was printed last.
    /// </summary>
    public void ShowWhenSettled()
    {
        string previous = string.Empty, current = Render();
        for (var i = 0; i < 50 && current != previous; i++)
        {
            Thread.Sleep(200);
            previous = current;
            current = Render();
        }
        if (current != _shown)
        {
            _shown = current;
            output.Write(current);
            output.Flush();
        }
    }

    public string Render() => ui.Invoke(() =>
    {
        var page = CurrentPage();
        if (page == null) return "=== (kein Fenster) ===\n";
        var text = new StringBuilder($"=== {page.Title} [{page.GetType().Name}] ===\n");
        Walk(page, text, 0);
        if (Shell.Current is { FlyoutIsPresented: true } shell)
        {
            text.Append("--- Menü ---\n");
            if (MenuHeader(shell) is { } header) Walk(header, text, 0);
            foreach (var item in MenuItems(shell)) text.Append($"[{item.Title}]\n");
        }
        return text.Append(PhoneDialogs.Describe()).ToString();
    });

    private Shell? _menuHeaderOf;
    private View? _menuHeader;

    /// <summary>
    /// The menu's header, made once per shell from its template and bound as the shell is.
    /// </summary>
    private View? MenuHeader(Shell shell)
    {
        if (_menuHeaderOf != shell)
        {
            _menuHeaderOf = shell;
            _menuHeader = shell.FlyoutHeader as View ?? shell.FlyoutHeaderTemplate?.CreateContent() as View;
            if (_menuHeader != null && _menuHeader.Parent == null) _menuHeader.Parent = shell;
        }
        return _menuHeader;
    }

    private static Page? CurrentPage()
    {
        var root = Application.Current?.Windows.FirstOrDefault()?.Page;
        // As Android's shell renderer does, the shown section's content page is made when shown.
        if (root is Shell { CurrentPage: null, CurrentItem.CurrentItem.CurrentItem: IShellContentController content })
        {
            content.GetOrCreateContent();
        }
        var page = root is Shell shell ? shell.CurrentPage ?? shell : root;

        // A page the phone shows is on the platform, so alerts it was asked for come up now.
        foreach (var shown in new[] { root, page }.OfType<Page>().Where(x => !(bool)_isPlatformEnabled.GetValue(x)!))
        {
            _isPlatformEnabled.SetValue(shown, true);
        }
        return page;
    }

    private static readonly PropertyInfo _isPlatformEnabled = typeof(VisualElement).GetProperty("IsPlatformEnabled", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)!;

    private static void Walk(object element, StringBuilder text, int depth)
    {
        if (element is VisualElement { IsVisible: false }) return;
        // A drawing is painted when it first comes on screen, as the platform lays it out.
        if (element.GetType().GetProperty("IsPainted")?.GetValue(element) is false)
        {
            element.GetType().GetMethod("InvalidateSurface")!.Invoke(element, null);
        }
        var line = Describe(element);
        if (line != null) text.Append(new string(' ', depth * 2)).Append(line).Append('\n');

        if (ItemsOf(element) is var (items, template))
        {
            foreach (var item in items)
            {
                if (CreateItem(template, item, (BindableObject)element) is { } view)
                {
                    Walk(view, text, depth + 1);
                }
            }
            return;
        }
        if (element is IVisualTreeElement tree)
        {
            foreach (var child in tree.GetVisualChildren())
            {
                Walk(child, text, depth + (line == null ? 0 : 1));
            }
        }
    }

    /// <summary>
    /// The items and item template of a list (collection view or list view).
    /// </summary>
    private static (IEnumerable<object> Items, DataTemplate? Template)? ItemsOf(object element) => element switch
    {
        ItemsView view => ((view.ItemsSource ?? Array.Empty<object>()).Cast<object>(), view.ItemTemplate),
        ListView view => ((view.ItemsSource ?? Array.Empty<object>()).Cast<object>(), view.ItemTemplate),
        _ => null,
    };

    private static View? CreateItem(DataTemplate? template, object item, BindableObject container)
    {
        if (template is DataTemplateSelector selector) template = selector.SelectTemplate(item, container);
        var content = template?.CreateContent();
        var view = content is ViewCell cell ? cell.View : content as View;
        if (view != null) view.BindingContext = item;
        return view;
    }

    private static string? Describe(object element) => element switch
    {
        Label label when Text(label) is { Length: > 0 } t => t,
        Button button => $"[{button.Text}]",
        Entry entry => $"<{entry.Placeholder}: {entry.Text}>",
        Editor editor => $"<{editor.Placeholder}: {editor.Text}>",
        CheckBox box => box.IsChecked ? "[x]" : "[ ]",
        RadioButton radio => (radio.IsChecked ? "(•) " : "( ) ") + radio.Content,
        Switch toggle => toggle.IsToggled ? "(an)" : "(aus)",
        // An icon that does something when tapped shows as its image's name.
        Image { Source: FileImageSource icon, Parent: View holder } image when image.GestureRecognizers.Concat(holder.GestureRecognizers).OfType<TapGestureRecognizer>().Any() => $"[{icon.File}]",
        WebView { Source: UrlWebViewSource { Url: { } url } } => $"(Web: {url})",
        View drawing when drawing.GetType().GetMethod("SaveAsPng") != null => "(Zeichnung)",
        // An HTML page shows its text.
        WebView { Source: HtmlWebViewSource { Html: { Length: > 0 } html } } => "(Web: " + System.Net.WebUtility.HtmlDecode(System.Text.RegularExpressions.Regex.Replace(
            System.Text.RegularExpressions.Regex.Replace(html, "(?is)<(head|style|script)\\b.*?</\\1>", ""), "<[^>]+>|\\s+", " ")).Trim() + ")",
        _ => null,
    };

    private static string? Text(Label label)
        => label.FormattedText is { } formatted ? string.Concat(formatted.Spans.Select(s => s.Text)) : label.Text;

    private string? Execute(string line)
    {
        var (command, argument) = line.IndexOf(' ') is var i and > 0 ? (line[..i], line[(i + 1)..].Trim()) : (line, string.Empty);
        var page = CurrentPage();
        if (page == null) return "Kein Fenster.";
        switch (command)
        {
            case "tap":
                return Tap(page, argument) ? null : $"Nichts zum Tippen: {argument}";
            case "type":
                // "type <placeholder> = <text>", or "type <placeholder> <text>" when the text
                // starts after the field's placeholder.
                var parts = argument.Split('=', 2);
                var field = parts.Length == 2
                    ? Find(page, e => e is InputView input && Matches(Placeholder(input) ?? string.Empty, parts[0].Trim())) as InputView
                    : Find(page, e => e is InputView input && Placeholder(input) is { Length: > 0 } p
                        && argument.StartsWith(p + " ", StringComparison.OrdinalIgnoreCase)) as InputView;
                if (field == null) return $"Kein Eingabefeld: {parts[0].Trim()}";
                field.Text = parts.Length == 2 ? parts[1].Trim() : argument[(Placeholder(field)!.Length + 1)..].Trim();
                return null;
            case "answer":
                return PhoneDialogs.Answer(argument) ? null : $"Keine Schaltfläche im Dialog: {argument}";
            case "scan":
                return Scan(page, argument) ? null : "Keine Kamera auf der Seite.";
            case "menu":
                if (Shell.Current == null) return "Kein Menü auf dieser Seite.";
                // The page's own menu button (an icon running the app's OpenMenuCommand) if it
                // draws one, else the shell's.
                var openMenu = Application.Current?.GetType().GetProperty("OpenMenuCommand")?.GetValue(Application.Current);
                if (openMenu != null && Find(page, e => e is View { IsVisible: true } v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any(g => g.Command == openMenu)) is View menuButton)
                {
                    SendTapped(menuButton);
                    return null;
                }
                Shell.Current.FlyoutIsPresented = true;
                return null;
            case "push":
                // A push from the shop arrives while the app runs (the push service's stand-in
                // hands it to the app).
                var messaging = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("Plugin.Firebase.CloudMessaging.CrossFirebaseCloudMessaging")).FirstOrDefault(t => t != null);
                var push = messaging?.Assembly.GetType("Plugin.Firebase.CloudMessaging.EventArgs.FCMNotification");
                if (messaging == null || push == null) return "Kein Push-Dienst.";
                var current = messaging.GetProperty("Current")!.GetValue(null)!;
                current.GetType().GetMethod("OnMessageReceived")!.Invoke(current, [Activator.CreateInstance(push, argument, null, new Dictionary<string, string>())]);
                return null;
            case "link":
                // The web page on the screen follows a link: the web view reports the navigation.
                if (Find(page, e => e is WebView) is not IWebViewController web) return "Keine Webseite auf der Seite.";
                var navigating = new WebNavigatingEventArgs(WebNavigationEvent.NewPage, new UrlWebViewSource { Url = argument }, argument);
                web.SendNavigating(navigating);
                if (!navigating.Cancel) web.SendNavigated(new WebNavigatedEventArgs(WebNavigationEvent.NewPage, navigating.Source, argument, WebNavigationResult.Success));
                return null;
            case "swipe":
                // Swipes the list item that shows the text aside and taps its action.
                if (!TapListItem(page, argument, swipe: true)) return $"Nichts zum Wischen: {argument}";
                return null;
            case "refresh":
                // Pulling the page down: its refresh view starts refreshing and runs its command.
                if (Find(page, e => e is RefreshView { IsEnabled: true }) is not RefreshView pull) return "Nichts zum Aktualisieren.";
                pull.IsRefreshing = true;
                return null;
            case "check":
                if (Find(page, e => e is Layout l && Contains(l, argument) && l.Children.OfType<CheckBox>().Any()) is not Layout row) return $"Kein Kontrollkästchen: {argument}";
                var box = row.Children.OfType<CheckBox>().First();
                box.IsChecked = !box.IsChecked;
                return null;
            case "shot":
                // Saves each drawing on the screen as <folder>/drawing<n>.png.
                Directory.CreateDirectory(argument);
                var saved = new List<string>();
                Find(page, e =>
                {
                    if (e.GetType().GetProperty("IsPainted")?.GetValue(e) is true)
                    {
                        saved.Add(Path.Combine(argument, $"drawing{saved.Count + 1}.png"));
                        e.GetType().GetMethod("SaveAsPng")!.Invoke(e, [saved[^1]]);
                    }
                    return false;
                });
                return saved.Count == 0 ? "Keine Zeichnung auf der Seite." : "Gespeichert: " + string.Join(", ", saved);
            case "go":
                // A link into the app: the shell goes to the route.
                if (Shell.Current == null) return "Keine Navigation auf dieser Seite.";
                _ = Shell.Current.GoToAsync(argument);
                return null;
            case "back":
                _ = page.Navigation.NavigationStack.Count > 1 ? page.Navigation.PopAsync() : Shell.Current?.GoToAsync("..") ?? Task.CompletedTask;
                return null;
            default:
                return $"Unbekannter Befehl: {command}";
        }
    }

    /// <summary>
    /// Holds a QR code with the text in front of the camera: the camera view on the page gets one
    /// frame (luminance, one byte a pixel) showing the code.
    /// </summary>
    private static bool Scan(Page page, string text)
    {
        var camera = Find(page, e => e.GetType().GetMethod("ProcessFrame", [typeof(byte[]), typeof(int), typeof(int)]) != null);
        if (camera == null) return false;
        var matrix = new ZXing.QrCode.QRCodeWriter().encode(text, ZXing.BarcodeFormat.QR_CODE, 400, 400);
        var frame = new byte[matrix.Width * matrix.Height];
        for (var y = 0; y < matrix.Height; y++)
            for (var x = 0; x < matrix.Width; x++)
                frame[y * matrix.Width + x] = matrix[x, y] ? (byte)0 : (byte)255;
        camera.GetType().GetMethod("ProcessFrame")!.Invoke(camera, [frame, matrix.Width, matrix.Height]);
        return true;
    }

    private static string? Placeholder(InputView input) => input switch
    {
        Entry e => e.Placeholder,
        Editor e => e.Placeholder,
        _ => null,
    };

    private static IEnumerable<BaseShellItem> MenuItems(Shell shell)
        => shell.Items.Where(i => i.IsVisible && i.FlyoutItemIsVisible).Cast<BaseShellItem>();

    private static bool Tap(Page page, string text)
    {
        if (Shell.Current is { FlyoutIsPresented: true } shell)
        {
            if (MenuItems(shell).FirstOrDefault(i => Matches(i.Title, text)) is ShellItem item)
            {
                // As the platform's menu does: the shell navigates to the item (with its route's query).
                ((IShellController)shell).OnFlyoutItemSelected(item);
                shell.FlyoutIsPresented = false;
                return true;
            }
            shell.FlyoutIsPresented = false;
        }
        if (Find(page, e => e is RadioButton r && Matches(r.Content?.ToString(), text)) is RadioButton radio)
        {
            radio.IsChecked = true;
            return true;
        }
        if (Find(page, e => e is Button b && Matches(b.Text, text)) is Button button)
        {
            ((IButton)button).Clicked();
            return true;
        }
        Func<object, bool> tappableWithText = e => e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any() && Contains(v, text);
        if (Find(page, tappableWithText) is View tappable)
        {
            // The finger lands on the innermost tappable element that shows the text.
            while (((IVisualTreeElement)tappable).GetVisualChildren().Select(c => Find(c, tappableWithText)).FirstOrDefault(x => x != null) is View inner)
            {
                tappable = inner;
            }
            SendTapped(tappable);
            return true;
        }
        return TapListItem(page, text);
    }

    /// <summary>
    /// SendTapped (internal) raises Tapped and runs the command, as a real tap does.
    /// </summary>
    private static void SendTapped(View tappable)
    {
        var tap = tappable.GestureRecognizers.OfType<TapGestureRecognizer>().First();
        typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)!
            .Invoke(tap, [tappable, null]);
    }

    /// <summary>
    /// A list item that shows the text: a list view reports the tap, a collection view selects it.
    /// </summary>
    private static bool TapListItem(Page page, string text, bool swipe = false)
    {
        object? chosen = null;
        View? cell = null;
        var list = Find(page, e => ItemsOf(e) is var (items, template) &&
            (chosen = items.FirstOrDefault(item => (cell = CreateItem(template, item, (BindableObject)e)) is { } v && Contains(v, text))) != null);
        if (list == null || chosen == null) return false;
        // A tappable element in the item's cell (the cell shown as part of the list) takes the tap.
        cell!.Parent = (Element)list;
        if (swipe)
        {
            if (Find(cell, e => e is SwipeView) is not SwipeView swiped || swiped.RightItems.Concat(swiped.LeftItems).OfType<Microsoft.Maui.ISwipeItem>().FirstOrDefault() is not { } action) return false;
            action.OnInvoked();
            return true;
        }
        if (Find(cell, e => e is View v && v.GestureRecognizers.OfType<TapGestureRecognizer>().Any() && Contains(v, text)) is View inCell)
        {
            SendTapped(inCell);
            return true;
        }
        switch (list)
        {
            case ListView listView:
                var index = listView.ItemsSource.Cast<object>().ToList().IndexOf(chosen);
                typeof(ListView).GetMethod("NotifyRowTapped", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, [typeof(int), typeof(Cell)])!
                    .Invoke(listView, [index, null]);
                break;
            case SelectableItemsView selectable:
                selectable.SelectedItem = chosen;
                break;
        }
        return true;
    }

    /// <summary>
    /// Toasts of the app's toolkit appear on the screen as they are shown.
    /// </summary>
    private void ListenToToasts()
    {
        var toast = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType("CommunityToolkit.Maui.Alerts.Toast")).FirstOrDefault(t => t != null);
        var shown = toast?.GetEvent("Shown");
        if (shown == null) return;
        var handler = Delegate.CreateDelegate(shown.EventHandlerType!, this, typeof(TextScreen).GetMethod(nameof(ShowToast), BindingFlags.Instance | BindingFlags.NonPublic)!);
        shown.AddEventHandler(null, handler);
    }

    private void ShowToast(object? sender, object toast)
        => output.WriteLine($"[Toast] {toast.GetType().GetProperty("Text")?.GetValue(toast)}");

    private static bool Matches(string? actual, string wanted)
        => actual != null && actual.Trim().Equals(wanted, StringComparison.OrdinalIgnoreCase);

    private static bool Contains(object element, string text)
        => (element is Label l && Matches(Text(l), text)) ||
           (element is Image { Source: FileImageSource icon } && Matches(icon.File, text)) ||
           (element is IVisualTreeElement tree && tree.GetVisualChildren().Any(c => Contains(c, text)));

    /// <summary>
    /// The deepest visible element that fits, searched depth first.
    /// </summary>
    private static object? Find(object element, Func<object, bool> fits)
    {
        if (element is VisualElement { IsVisible: false }) return null;
        if (element is IVisualTreeElement tree)
        {
            foreach (var child in tree.GetVisualChildren())
            {
                if (Find(child, fits) is { } found) return found;
            }
        }
        return fits(element) ? element : null;
    }
}

/// <summary>
/// The phone's screen output, remembered so that `wait` also sees the lines printed beside the
/// page.
/// </summary>
public sealed class ScreenOutput(TextWriter inner) : TextWriter
{
    private readonly StringBuilder _text = new();

    public override Encoding Encoding => inner.Encoding;

    public int Length
    {
        get { lock (_text) return _text.Length; }
    }

    public string Since(int start)
    {
        lock (_text) return _text.ToString(start, _text.Length - start);
    }

    public override void Write(char value)
    {
        lock (_text) _text.Append(value);
        inner.Write(value);
    }

    public override void Write(string? value)
    {
        lock (_text) _text.Append(value);
        inner.Write(value);
    }

    public override void WriteLine(string? value) => Write(value + NewLine);

    public override void Flush() => inner.Flush();
}
