// Stand-in for the phone (Android, its screen and its user): it starts the app as Android does, from
// the activity marked MainLauncher with the app's assets, runs the activities' lifecycle and the app's
// main thread, and shows the screen as text: the page's title, labels, entries, buttons, list items and
// web views, each numbered and with its AutomationId, and the alerts the app asks. It takes the user's
// commands (tap, type, back, answer an alert, share a file to the app, sleep and resume, quit) from a
// reader. Views are shown through the app's renderers where it exports one (its web view renderer).
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Content;
using Android.Content.PM;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Platform.Android;
using Application = Android.App.Application;

namespace Device
{
    public sealed class Phone
    {
        private readonly BlockingCollection<Action> mainThread = new BlockingCollection<Action>();
        private readonly AutoResetEvent settled = new AutoResetEvent(false);
        private readonly Assembly app;
        private readonly TextWriter screen;
        private readonly Instrumentation instrumentation = new Instrumentation();
        private readonly List<Activity> activities = new List<Activity>();
        private readonly HashSet<Activity> resumed = new HashSet<Activity>();
        private readonly ConditionalWeakTable<VisualElement, IVisualElementRenderer> renderers = new ConditionalWeakTable<VisualElement, IVisualElementRenderer>();
        private readonly List<Dialog> dialogs = new List<Dialog>();
        private List<(Element Element, string Text, int? Segment)> shown = new List<(Element, string, int?)>();
        private Xamarin.Forms.Application watchedApplication;
        private bool pageChanged;
        private string lastScreen;
        private volatile bool quit;
        private int exitCode;

        /// <summary>A phone with the app installed: its assets are the files of the folder.</summary>
        public Phone(string assetsFolder, Assembly app, TextWriter screen)
        {
            this.app = app;
            this.screen = screen;
            // A phone of the practice: its clock runs in the practice's zone, whatever the machine's.
            Environment.SetEnvironmentVariable("TZ", "Europe/Rome");
            TimeZoneInfo.ClearCachedData();
            Application.Context = new Application(assetsFolder);
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (_, alert) =>
                dialogs.Add(new Dialog($"Alert \"{alert.Title}\": {alert.Message}", new[] { alert.Accept, alert.Cancel }.Where(a => a != null).ToArray(),
                    answer => alert.SetResult(answer == alert.Accept))));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (_, sheet) =>
                dialogs.Add(new Dialog($"Choose \"{sheet.Title}\"", sheet.Buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }).Where(a => a != null).ToArray(),
                    sheet.SetResult)));
            Xamarin.Essentials.Pickers.Answer = source =>
            {
                var picked = new TaskCompletionSource<string>();
                dialogs.Add(new Dialog($"Pick from the {source}: answer a file's path or cancel", null,
                    path => picked.SetResult(path.Equals("cancel", StringComparison.OrdinalIgnoreCase) ? null : Path.GetFullPath(path))));
                return picked.Task;
            };
        }

        /// <summary>
        /// Launches the app and runs its main thread until the user quits; returns 0, or 1 when the app
        /// stopped on an exception. A command is read once the screen has settled (nothing to run for half
        /// a second); "wait N" lets N seconds pass first.
        /// </summary>
        public int Run(TextReader user)
        {
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext(mainThread));
            mainThread.Add(Launch);
            new Thread(() =>
            {
                settled.WaitOne();
                for (var line = user.ReadLine(); line != null && !quit; line = user.ReadLine())
                {
                    if (line.StartsWith("wait "))
                    {
                        Thread.Sleep(TimeSpan.FromSeconds(double.Parse(line.Substring(5), System.Globalization.CultureInfo.InvariantCulture)));
                        line = "show";
                    }
                    var command = line;
                    mainThread.Add(() => Execute(command));
                    settled.Reset();
                    settled.WaitOne();
                }
                mainThread.Add(() => quit = true);
            }) { IsBackground = true }.Start();

            var busy = true;
            while (!quit)
            {
                if (mainThread.TryTake(out var work, busy ? 500 : Timeout.Infinite))
                {
                    busy = true;
                    try
                    {
                        work();
                        StartQueuedActivities();
                    }
                    catch (Exception e)
                    {
                        screen.WriteLine($"[phone] the app stopped: {e}");
                        exitCode = 1;
                        quit = true;
                    }
                    if (pageChanged)
                    {
                        pageChanged = false;
                        ShowScreen();
                    }
                    continue;
                }
                busy = false;
                ShowScreen();
                settled.Set();
            }
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            return exitCode;
        }

        private Activity Top => activities.LastOrDefault();

        private void Launch()
        {
            var launcher = app.GetTypes().Single(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            screen.WriteLine($"[phone] launching {launcher.FullName}");
            Start(new Intent(Application.Context, launcher));
        }

        /// <summary>Starts what the intent names, or the activity whose intent filter takes its action and type.</summary>
        private void Start(Intent intent)
        {
            // An intent filter is matched only by its actions and data types, and only in this
            // app. Android also requires the filter to hold the intent's categories (the default
            // one for a started activity) and searches other installed apps too.
            var type = intent.Component != null
                ? AppDomain.CurrentDomain.GetAssemblies().Select(assembly => assembly.GetType(intent.Component.ClassName)).FirstOrDefault(found => found != null)
                : app.GetTypes().FirstOrDefault(candidate => candidate.GetCustomAttributes<IntentFilterAttribute>()
                    .Any(filter => filter.Actions.Contains(intent.Action) && (filter.DataMimeTypes == null || filter.DataMimeTypes.Contains(intent.Type))));
            if (type == null)
            {
                // Android hands such an intent to another app, or throws ActivityNotFoundException
                // when no app takes it. This phone only writes a line and leaves its activities as
                // they are.
                screen.WriteLine($"[phone] shows the system's screen for {intent}");
                return;
            }
            if (Top != null && !Top.IsFinishing)
            {
                Pause(Top);
            }
            var existing = activities.FirstOrDefault(activity => activity.GetType() == type && !activity.IsFinishing);
            // Only SingleTask is honoured here. On Android a SingleTop activity already on top
            // takes the intent in its OnNewIntent, but here it gets a new instance.
            if (existing != null && type.GetCustomAttribute<ActivityAttribute>()?.LaunchMode == LaunchMode.SingleTask)
            {
                // The activities above the existing one are only dropped from the list, without
                // being finished or destroyed; Android destroys them.
                activities.RemoveRange(activities.IndexOf(existing) + 1, activities.Count - activities.IndexOf(existing) - 1);
                instrumentation.CallActivityOnNewIntent(existing, intent);
                Resume(existing);
                return;
            }
            var started = (Activity)Activator.CreateInstance(type);
            started.Intent = intent;
            activities.Add(started);
            // The lifecycle is shorter than Android's. Only OnCreate, OnNewIntent, OnPause and
            // OnResume are ever called, never OnStart, OnRestart, OnStop or OnDestroy, so
            // sleeping, leaving or finishing an activity at most pauses it.
            instrumentation.CallActivityOnCreate(started, null);
            WatchApplication();
            if (!started.IsFinishing)
            {
                Resume(started);
            }
        }

        private void StartQueuedActivities()
        {
            while (Context.StartedActivities.TryDequeue(out var intent))
            {
                Start(intent);
            }
            // When an activity finishes, the one below it comes back.
            if (activities.RemoveAll(activity => activity.IsFinishing) > 0 && Top != null)
            {
                Resume(Top);
            }
        }

        private void Pause(Activity activity)
        {
            if (resumed.Remove(activity))
            {
                instrumentation.CallActivityOnPause(activity);
            }
        }

        private void Resume(Activity activity)
        {
            if (resumed.Add(activity))
            {
                instrumentation.CallActivityOnResume(activity);
            }
        }

        /// <summary>Each page the app shows is shown on the screen at least once, even when the next follows at once.</summary>
        private void WatchApplication()
        {
            var current = Xamarin.Forms.Application.Current;
            if (current != null && current != watchedApplication)
            {
                watchedApplication = current;
                current.PageAppearing += (_, __) => pageChanged = true;
            }
        }

        private void Execute(string line)
        {
            var parts = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
            var command = parts.FirstOrDefault() ?? "";
            var argument = line.Trim().Length > command.Length ? line.Trim().Substring(command.Length).Trim() : "";
            screen.WriteLine($"> {line.Trim()}");
            try
            {
                Execute(command, parts, argument);
            }
            catch (InvalidOperationException e)
            {
                screen.WriteLine($"[phone] {e.Message}");
            }
        }

        private void Execute(string command, string[] parts, string argument)
        {
            switch (command)
            {
                case "tap":
                    var target = FindShown(argument);
                    if (target.Segment is int segment && target.Element is DevExpress.XamarinForms.Editors.AutoCompleteEdit suggesting)
                    {
                        suggesting.ChooseSuggestion(suggesting.Suggestions[segment]);
                        break;
                    }
                    if (target.Segment is int index)
                    {
                        target.Element.GetType().GetProperty("SelectedIndex").SetValue(target.Element, index);
                        break;
                    }
                    // As a touch: the element under the finger takes it, else the nearest view around it that does.
                    var touched = target.Element;
                    while (touched != null && !Headless.Tap(touched))
                    {
                        touched = touched.Parent;
                    }
                    if (touched == null)
                    {
                        screen.WriteLine("[phone] nothing answers the tap");
                    }
                    break;
                case "type":
                    var editor = Find(parts.Length > 1 ? parts[1] : "");
                    var typed = parts.Length > 2 ? parts[2] : "";
                    if (ValueProperty(editor) is { } value)
                    {
                        // A date, time or number editor takes what is typed as its value (2026-12-24, 09:30, 3); a time
                        // editor, as a picker, keeps the date it holds (today when none) and takes the typed time.
                        value.SetValue(editor, typed == "" ? null : value.PropertyType == typeof(decimal?)
                            ? decimal.Parse(typed, System.Globalization.CultureInfo.InvariantCulture)
                            : value.Name == "Time" ? ((DateTime?)value.GetValue(editor) ?? DateTime.Today).Date + TimeSpan.Parse(typed, System.Globalization.CultureInfo.InvariantCulture)
                            : DateTime.Parse(typed, System.Globalization.CultureInfo.InvariantCulture));
                        break;
                    }
                    var property = editor.GetType().GetProperty("Text", typeof(string));
                    if (property?.CanWrite != true)
                    {
                        throw new InvalidOperationException("No text can be typed there");
                    }
                    property.SetValue(editor, typed);
                    break;
                case "enter":
                    switch (Find(argument))
                    {
                        case SearchBar searchBar:
                            searchBar.OnSearchButtonPressed();
                            break;
                        case Entry entry:
                            entry.SendCompleted();
                            break;
                        default:
                            screen.WriteLine("[phone] no keyboard there");
                            break;
                    }
                    break;
                case "scroll":
                    var up = argument.EndsWith(" up", StringComparison.Ordinal);
                    Scroll(Find(up ? argument.Substring(0, argument.Length - 3) : argument), up);
                    break;
                case "swipe":
                    // As a finger moved over REF: the nearest view around it with a swipe recognizer for that direction takes it.
                    var direction = Enum.Parse<SwipeDirection>(parts.Length > 2 ? parts[2] : "Up", true);
                    var swiped = Find(parts.Length > 1 ? parts[1] : "");
                    SwipeGestureRecognizer swipe = null;
                    while (swiped != null && (swipe = (swiped as View)?.GestureRecognizers.OfType<SwipeGestureRecognizer>().FirstOrDefault(r => r.Direction.HasFlag(direction))) == null)
                    {
                        swiped = swiped.Parent;
                    }
                    if (swipe == null)
                    {
                        screen.WriteLine("[phone] nothing answers the swipe");
                        break;
                    }
                    swipe.SendSwiped((View)swiped, direction);
                    break;
                case "back":
                    if (Top != null && !(Top is FormsAppCompatActivity))
                    {
                        // Another activity on top (a viewer): back finishes it and the app's comes back.
                        Top.Finish();
                    }
                    else if (Xamarin.Forms.Application.Current?.MainPage?.SendBackButtonPressed() != true)
                    {
                        // Here back at the root only pauses the top activity and keeps it in the
                        // list, so "resume" brings it back without creating it again. On Android
                        // it is at least stopped, and before Android 12 it is finished.
                        screen.WriteLine("[phone] back leaves the app");
                        Pause(Top);
                    }
                    break;
                case "answer":
                    var dialog = dialogs.FirstOrDefault() ?? throw new InvalidOperationException("No alert is shown");
                    var answer = dialog.Answers == null ? argument : dialog.Answers.FirstOrDefault(a => a.Equals(argument, StringComparison.OrdinalIgnoreCase))
                        ?? throw new InvalidOperationException($"The alert offers {string.Join(", ", dialog.Answers)}");
                    dialogs.Remove(dialog);
                    dialog.Answer(answer);
                    break;
                case "share":
                    var file = Path.GetFullPath(parts.Length > 1 ? parts[1] : throw new InvalidOperationException("Which file?"));
                    var share = new Intent(Intent.ActionSend).SetType(parts.Length > 2 ? parts[2] : MimeType(file));
                    // The shared file travels only in the ClipData, as a file uri. A share on
                    // Android also carries it in the stream extra, and since Android 7 it carries
                    // a content uri, because a file uri leaving its app throws there.
                    share.ClipData = ClipData.NewRawUri("", Android.Net.Uri.FromFile(new Java.IO.File(file)));
                    screen.WriteLine($"[phone] another app shares {file}");
                    Pause(Top);
                    Start(share);
                    break;
                case "push":
                    // A push notification arrives (received) or is tapped (opened), its data given as key=value pairs.
                    var data = argument.Split(' ', StringSplitOptions.RemoveEmptyEntries).Skip(1).Select(pair => pair.Split('=', 2))
                        .ToDictionary(pair => pair[0], pair => (object)(pair.Length > 1 ? pair[1] : ""));
                    screen.WriteLine($"[push] {parts.ElementAtOrDefault(1)} {string.Join(", ", data.Select(pair => $"{pair.Key}={pair.Value}"))}");
                    if (parts.ElementAtOrDefault(1) == "opened")
                    {
                        Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.Open(data);
                    }
                    else
                    {
                        Plugin.FirebasePushNotification.CrossFirebasePushNotification.Current.Receive(data);
                    }
                    break;
                case "notifications":
                    // The phone's settings: the app's notifications on or off.
                    AndroidX.Core.App.NotificationManagerCompat.Enabled = argument != "off";
                    break;
                case "sleep":
                    Pause(Top);
                    break;
                case "resume":
                    Resume(Top);
                    break;
                case "show":
                    lastScreen = null;
                    break;
                case "quit":
                    quit = true;
                    break;
                default:
                    screen.WriteLine($"[phone] unknown command {command}");
                    break;
            }
        }

        private Element Find(string reference) => FindShown(reference).Element;

        /// <summary>The list that the shown element is in (or the first inside it) is scrolled to its end, or back to its start.</summary>
        private static void Scroll(Element shown, bool toStart)
        {
            var around = new List<Element>();
            for (var element = shown; element != null; element = element.Parent)
            {
                around.Add(element);
            }
            switch (around.Concat(Headless.Descendants(shown)).FirstOrDefault(e => e is ItemsView || e is Syncfusion.ListView.XForms.SfListView))
            {
                case Syncfusion.ListView.XForms.SfListView list when toStart:
                    list.ScrollToStart();
                    break;
                case Syncfusion.ListView.XForms.SfListView list:
                    list.LoadMore();
                    break;
                case ItemsView when toStart:
                    throw new InvalidOperationException("This list loads nothing at its start");
                case ItemsView items:
                    Headless.ScrollToEnd(items);
                    break;
                default:
                    throw new InvalidOperationException("That is not in a list");
            }
        }

        private (Element Element, string Text, int? Segment) FindShown(string reference)
        {
            if (reference.StartsWith("#") && int.TryParse(reference.Substring(1), out var number) && number >= 1 && number <= shown.Count)
            {
                return shown[number - 1];
            }
            var found = shown.FirstOrDefault(item => item.Element.AutomationId == reference);
            found = found.Element != null ? found : shown.FirstOrDefault(item => string.Equals(item.Text, reference, StringComparison.OrdinalIgnoreCase));
            return found.Element != null ? found : throw new InvalidOperationException($"Nothing on the screen is {reference}");
        }

        /// <summary>
        /// A fixed table gives the type, and any other extension gives text/plain. Android's
        /// MimeTypeMap knows many more extensions and gives null for an unknown one.
        /// </summary>
        private static string MimeType(string file) => Path.GetExtension(file).ToLowerInvariant() switch
        {
            ".pdf" => "application/pdf",
            ".jpg" or ".jpeg" => "image/jpeg",
            ".png" => "image/png",
            ".csv" => "text/csv",
            ".doc" => "application/msword",
            ".docx" => "application/vnd.openxmlformats-officedocument.wordprocessingml.document",
            _ => "text/plain",
        };

        private void ShowScreen()
        {
            var text = Screen();
            if (text != lastScreen)
            {
                lastScreen = text;
                screen.WriteLine(text);
            }
        }

        private string Screen()
        {
            var lines = new List<string>();
            shown = new List<(Element, string, int?)>();
            if (Top == null || !resumed.Contains(Top))
            {
                lines.Add("== (the app is in the background) ==");
            }
            else if (Top is FormsAppCompatActivity && Xamarin.Forms.Application.Current?.MainPage is Page main)
            {
                var page = main is Shell shell ? Headless.Children(shell).OfType<Page>().FirstOrDefault() ?? main : main;
                page = main.Navigation.ModalStack.LastOrDefault() ?? page;
                lines.Add($"== {page.Title} ({page.GetType().Name}) ==");
                Describe(page, lines);
            }
            else
            {
                lines.Add($"== {Top.GetType().Name} ==  {Top.Intent}");
            }
            lines.AddRange(dialogs.Select(dialog => dialog.Answers == null ? dialog.Text : $"{dialog.Text}  [{string.Join("] [", dialog.Answers)}]"));
            return string.Join(Environment.NewLine, lines);
        }

        /// <summary>Shows what is visible; a hidden view has its renderer all the same, as on the phone.</summary>
        private void Describe(Element element, List<string> lines, bool visible = true)
        {
            visible &= !(element is VisualElement { IsVisible: false });
            if (!visible)
            {
                if (element is Xamarin.Forms.WebView hidden)
                {
                    Render(hidden);
                }
            }
            else if (element.GetType().GetProperty("SelectedIndex", typeof(int)) is { } selected && element.GetType().GetProperty("ItemsSource")?.GetValue(element) is System.Collections.IEnumerable segments)
            {
                // A segmented control: each segment can be tapped; the selected one is marked.
                var index = 0;
                foreach (var segment in segments)
                {
                    // A combo box names its items by its display member.
                    var member = element.GetType().GetProperty("DisplayMember")?.GetValue(element) as string ?? "Text";
                    var name = (segment?.GetType().GetProperty(member)?.GetValue(segment) ?? segment)?.ToString();
                    shown.Add((element, name, index));
                    lines.Add($"#{shown.Count} Segment \"{name}\"{((int)selected.GetValue(element) == index ? " (selected)" : "")}");
                    index++;
                }
            }
            else if (Text(element) is var (kind, value))
            {
                shown.Add((element, value.Trim('"'), null));
                var automationId = string.IsNullOrEmpty(element.AutomationId) ? "" : $"  [{element.AutomationId}]";
                lines.Add($"#{shown.Count} {kind} {value}{automationId}");
            }
            if (visible && element is DevExpress.XamarinForms.Editors.AutoCompleteEdit { IsDropDownOpen: true } autoComplete)
            {
                // The open drop-down: each suggestion can be tapped.
                for (var index = 0; index < autoComplete.Suggestions.Count; index++)
                {
                    var item = autoComplete.Suggestions[index];
                    var name = (autoComplete.DisplayMember == null ? item : item?.GetType().GetProperty(autoComplete.DisplayMember)?.GetValue(item))?.ToString();
                    shown.Add((element, name, index));
                    lines.Add($"#{shown.Count} Suggestion \"{name}\"");
                }
            }
            foreach (var child in Headless.Children(element).ToList())
            {
                Describe(child, lines, visible);
            }
        }

        /// <summary>What the screen shows of the element, or null when it shows nothing to read or use.</summary>
        private (string Kind, string Value)? Text(Element element)
        {
            switch (element)
            {
                case Page:
                    return null;
                case Label label:
                    var labelText = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(span => span.Text)) : label.Text;
                    return string.IsNullOrWhiteSpace(labelText) ? null : ("Label", Quote(labelText));
                case Button button:
                    return ("Button", Quote(button.Text));
                case ImageButton imageButton:
                    return ("ImageButton", Quote((imageButton.Source as FontImageSource)?.Glyph));
                case InputView input:
                    var placeholder = input.GetType().GetProperty("Placeholder")?.GetValue(input) as string;
                    return (input.GetType().Name, Quote(input.Text) + (string.IsNullOrEmpty(placeholder) ? "" : $" ({placeholder})"));
                case Switch toggle:
                    return ("Switch", toggle.IsToggled ? "on" : "off");
                case Syncfusion.XForms.Buttons.SfSwitch switchButton:
                    return ("Switch", switchButton.IsOn == true ? "on" : "off");
                case DevExpress.XamarinForms.Editors.CheckEdit checkEdit:
                    return ("CheckEdit", checkEdit.IsChecked == true ? "checked" : "unchecked");
                case CheckBox check:
                    return ("CheckBox", check.IsChecked ? "checked" : "unchecked");
                case DatePicker date:
                    return ("DatePicker", date.Date.ToString("d", System.Globalization.CultureInfo.InvariantCulture));
                case TimePicker time:
                    return ("TimePicker", time.Time.ToString());
                case Picker picker:
                    return ("Picker", Quote(picker.SelectedItem?.ToString()));
                case Xamarin.Forms.WebView webView:
                    var native = Render(webView).Control;
                    return ("WebView", native.Url == null ? "(loading)" : $"{native.Url} \"{native.Title}\"");
                case View view:
                    // A control suite's editor shows its text or value, even empty, and its error; another view its text when it has one.
                    var error = view.GetType().GetProperty("HasError")?.GetValue(view) is true ? $"  ! {view.GetType().GetProperty("ErrorText")?.GetValue(view)}" : "";
                    if (ValueProperty(view) is { } shownValue)
                    {
                        return (view.GetType().Name, Quote(shownValue.GetValue(view) switch
                        {
                            DateTime time when shownValue.Name == "Time" => time.ToString("HH:mm"),
                            DateTime date => date.ToString("yyyy-MM-dd"),
                            var number => number?.ToString(),
                        }) + error);
                    }
                    var text = view.GetType().GetProperty("Text", typeof(string));
                    var value = text?.GetValue(view) as string;
                    if (text?.CanWrite == true && (view is Layout || !string.IsNullOrWhiteSpace(value)))
                    {
                        return (view.GetType().Name, Quote(value) + error);
                    }
                    return view.GestureRecognizers.Any() || !string.IsNullOrEmpty(view.AutomationId) ? (view.GetType().Name, "") : null;
                default:
                    return null;
            }
        }

        /// <summary>The value of a date, time or number editor.</summary>
        private static PropertyInfo ValueProperty(Element editor) => new[] { "Date", "Time", "Value" }
            .Select(name => editor.GetType().GetProperty(name))
            .FirstOrDefault(property => property?.PropertyType == typeof(DateTime?) || property?.PropertyType == typeof(decimal?));

        private static string Quote(string text) => "\"" + (text ?? "").Replace("\n", " ") + "\"";

        /// <summary>The web view's renderer: the one the app exports for web views, else Forms' own. The address bar shows each address the web view goes to.</summary>
        private WebViewRenderer Render(Xamarin.Forms.WebView webView)
        {
            if (!renderers.TryGetValue(webView, out var renderer))
            {
                var type = Headless.RendererType(typeof(Xamarin.Forms.WebView), app) ?? typeof(WebViewRenderer);
                renderer = (IVisualElementRenderer)Activator.CreateInstance(type, (Context)Top);
                renderers.Add(webView, renderer);
                webView.Navigating += (_, e) => screen.WriteLine($"[web] {e.Url.Split('?')[0]}");
                renderer.SetElement(webView);
            }
            return (WebViewRenderer)renderer;
        }

        private sealed class Dialog
        {
            public Dialog(string text, string[] answers, Action<string> answer)
            {
                Text = text;
                Answers = answers;
                Answer = answer;
            }

            public string Text { get; }

            public string[] Answers { get; }

            public Action<string> Answer { get; }
        }

        /// <summary>The app's main thread: what is posted to it runs in turn on the phone's loop.</summary>
        private sealed class MainThreadContext : SynchronizationContext
        {
            private readonly BlockingCollection<Action> queue;

            public MainThreadContext(BlockingCollection<Action> queue) => this.queue = queue;

            public override void Post(SendOrPostCallback callback, object state) => queue.Add(() => callback(state));

            public override void Send(SendOrPostCallback callback, object state)
            {
                if (Current == this)
                {
                    callback(state);
                    return;
                }
                using var done = new ManualResetEventSlim();
                queue.Add(() =>
                {
                    callback(state);
                    done.Set();
                });
                done.Wait();
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }
}
