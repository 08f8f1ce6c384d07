// Stand-in for the phone (Xamarin.Forms' Android renderer and the platform project), not part of
// the product: a console that gives Forms its platform services, registers in FreshIOC what the
// platform project hands the app, starts the app, sends Appearing/Disappearing as pages come and go,
// shows alerts and action sheets, and reads input lines from stdin. Start:
//   dotnet run --project stubs/DorreRo.Host -- DATAFOLDER   (DATAFOLDER/appsettings.json is read)
// Inputs: scan CODE | camera CODE | tap TEXT | type N TEXT | pick N INDEX | toggle N | item N |
//   menu N TEXT (row N's long-press menu) | refresh (pull a list down) | back | show | wait MS | quit; while an alert or action
//   sheet is open: yes/no, a button text or its number.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using FreshMvvm;
using Soltetia.BELVERIX.DorreRo;
using Soltetia.BELVERIX.DorreRo.Services;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DorreRo.Host
{
    public static class Program
    {
        // Quiet time after which an input counts as done, and the longest wait while a page is busy.
        const int SettleMs = 300, BusyMaxMs = 5000;

        static readonly BlockingCollection<string> lines = new BlockingCollection<string>();
        static readonly List<object> dialogs = new List<object>();
        static int dialogsShown;
        static Page shownPage, renderedPage;
        static readonly HashSet<NavigationPage> hooked = new HashSet<NavigationPage>();
        static bool quit;

        public static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: DorreRo.Host <datafolder>  (input lines on stdin)");
                return 2;
            }
            var reader = Start(args[0]);
            new Thread(() =>
            {
                string line;
                while ((line = Console.In.ReadLine()) != null)
                {
                    lines.Add(line);
                }
                lines.CompleteAdding();
            }) { IsBackground = true }.Start();

            Settle();
            Render();

            while (!quit)
            {
                var line = NextLine();
                if (line == null)
                {
                    break;
                }
                Console.WriteLine("> " + line);
                if (dialogs.Count > 0 && Answer(line))
                {
                    Settle();
                    Render();
                    continue;
                }
                try
                {
                    Execute(line.Trim(), reader);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("! " + ex.GetType().Name + ": " + ex.Message);
                }
                if (!quit)
                {
                    Settle();
                    Render();
                }
            }
            Console.Out.Flush();
            Environment.Exit(0);
            return 0;
        }

        /// <summary>
        /// Does what the platform project does before and at the app's start, on the calling
        /// thread, which becomes the main thread; answers the barcode reader handed to the app.
        /// </summary>
        public static IBarcodeDatasource Start(string dataFolderArg)
        {
            var dataFolder = Path.GetFullPath(dataFolderArg);
            Directory.CreateDirectory(dataFolder);
            Environment.SetEnvironmentVariable("DORRERO_APPDATA", Path.Combine(dataFolder, "appdata"));
            Console.OutputEncoding = Encoding.UTF8;

            Dispatcher.Install();
            Device.PlatformServices = new HostPlatformServices();
            Device.Info = new HostDeviceInfo();
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, HostSystemResources>();

            var reader = new HostBarcodeReader();
            FreshIOC.Container.Register<IDeviceInfo>(new HostDevice(dataFolder));
            FreshIOC.Container.Register<ISysLog>(new HostSysLog());
            FreshIOC.Container.Register<IAudioService>(new HostAudio());
            FreshIOC.Container.Register<IBarcodeDatasource>(reader);

            MessagingCenter.Subscribe<Page, AlertArguments>(reader, Page.AlertSignalName, (p, a) => dialogs.Add(a));
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(reader, Page.ActionSheetSignalName, (p, a) => dialogs.Add(a));

            var app = new Soltetia.BELVERIX.DorreRo.Application();
            Xamarin.Forms.Application.Current = app;
            app.ModalPushed += (s, e) => TrackPages();
            app.ModalPopped += (s, e) => TrackPages();
            app.SendStart();
            return reader;
        }

        static void Execute(string line, IBarcodeDatasource reader)
        {
            var space = line.IndexOf(' ');
            var verb = (space < 0 ? line : line.Substring(0, space)).ToLowerInvariant();
            var rest = space < 0 ? "" : line.Substring(space + 1);
            var screen = Renderer.Walk(VisiblePage());
            switch (verb)
            {
                case "":
                case "show":
                    break;
                case "scan":
                    MessagingCenter.Send<IBarcodeDatasource, string>(reader, IBarcodeDatasourceMessages.ScanData.ToString(), rest);
                    break;
                case "camera":
                    screen.Camera(rest);
                    break;
                case "tap":
                    screen.Tap(rest);
                    break;
                case "type":
                    var parts = rest.Split(new[] { ' ' }, 2);
                    screen.Type(int.Parse(parts[0]), parts.Length > 1 ? parts[1] : "");
                    break;
                case "pick":
                    var pick = rest.Split(' ');
                    screen.Pick(int.Parse(pick[0]), int.Parse(pick[1]));
                    break;
                case "toggle":
                    screen.Toggle(int.Parse(rest));
                    break;
                case "item":
                    screen.Item(int.Parse(rest));
                    break;
                case "menu":
                    var menu = rest.Split(new[] { ' ' }, 2);
                    screen.Menu(int.Parse(menu[0]), menu.Length > 1 ? menu[1] : "");
                    break;
                case "refresh":
                    screen.Refresh();
                    break;
                case "back":
                    Back();
                    break;
                case "wait":
                    var until = Stopwatch.StartNew();
                    while (until.ElapsedMilliseconds < int.Parse(rest))
                    {
                        Pump(50, true);
                    }
                    break;
                case "quit":
                    quit = true;
                    break;
                default:
                    Console.WriteLine("! unknown input: " + line);
                    break;
            }
        }

        // The hardware back key: the top page may handle it, else the top modal page is popped;
        // a NavigationPage pops its own stack in its SendBackButtonPressed.
        static void Back()
        {
            var modals = Xamarin.Forms.Application.Current.MainPage.Navigation.ModalStack;
            var top = modals.Count > 0 ? modals[modals.Count - 1] : Xamarin.Forms.Application.Current.MainPage;
            if (!top.SendBackButtonPressed())
            {
                if (modals.Count > 0)
                {
                    Xamarin.Forms.Application.Current.MainPage.Navigation.PopModalAsync();
                }
                else
                {
                    Console.WriteLine("(back: the app would close; ignored)");
                }
            }
        }

        // The page on screen: the top modal page or the main page, down through navigation pages.
        public static Page VisiblePage()
        {
            var main = Xamarin.Forms.Application.Current.MainPage;
            var modals = main.Navigation.ModalStack;
            var page = modals.Count > 0 ? modals[modals.Count - 1] : main;
            while (page is IPageContainer<Page> container && container.CurrentPage != null)
            {
                page = container.CurrentPage;
            }
            return page;
        }

        // Like a renderer: every page on a stack is "on the platform" (so alerts are sent), and
        // Appearing/Disappearing go out when the page on screen changes.
        // Pushes and pops are followed at once, as a renderer does, so a page has appeared before
        // the navigation task that showed it completes.
        static bool TrackPages()
        {
            var main = Xamarin.Forms.Application.Current.MainPage;
            foreach (var page in new[] { main }.Concat(main.Navigation.ModalStack))
            {
                page.IsPlatformEnabled = true;
                if (page is NavigationPage nav)
                {
                    if (hooked.Add(nav))
                    {
                        nav.Pushed += (s, e) => TrackPages();
                        nav.Popped += (s, e) => TrackPages();
                        nav.PoppedToRoot += (s, e) => TrackPages();
                    }
                    foreach (var inner in nav.Navigation.NavigationStack)
                    {
                        inner.IsPlatformEnabled = true;
                    }
                }
            }
            var changed = false;
            for (var guard = 0; guard < 10; guard++)
            {
                var visible = VisiblePage();
                if (visible == shownPage)
                {
                    break;
                }
                var old = shownPage;
                shownPage = visible;
                changed = true;
                visible.IsPlatformEnabled = true;
                old?.SendDisappearing();
                visible.SendAppearing();
            }
            return changed;
        }

        // Runs queued work for up to timeoutMs; in idle mode prints a page change or a new dialog.
        static bool Pump(int timeoutMs, bool print)
        {
            var ran = Dispatcher.RunOne(timeoutMs);
            // A push followed from the navigation's own events has already changed shownPage.
            if ((TrackPages() || shownPage != renderedPage) && print)
            {
                Render();
            }
            else if (print && dialogsShown < dialogs.Count)
            {
                ShowDialogs();
            }
            return ran;
        }

        // Runs the dispatcher until it has been quiet for SettleMs and the page is not busy.
        public static void Settle()
        {
            var quiet = Stopwatch.StartNew();
            var total = Stopwatch.StartNew();
            while (true)
            {
                if (Pump(20, false))
                {
                    quiet.Restart();
                    continue;
                }
                if (quiet.ElapsedMilliseconds >= SettleMs
                    && (dialogs.Count > 0 || total.ElapsedMilliseconds >= BusyMaxMs || !Renderer.Walk(VisiblePage()).Busy))
                {
                    return;
                }
            }
        }

        // Waits for the next input line while the app keeps running.
        static string NextLine()
        {
            while (true)
            {
                if (lines.TryTake(out var line))
                {
                    return line;
                }
                if (lines.IsCompleted)
                {
                    return null;
                }
                Pump(50, true);
            }
        }

        static void Render()
        {
            TrackPages();
            renderedPage = shownPage;
            foreach (var text in Renderer.Walk(VisiblePage()).Lines)
            {
                Console.WriteLine(text);
            }
            dialogsShown = 0;
            ShowDialogs();
        }

        static void ShowDialogs()
        {
            for (; dialogsShown < dialogs.Count; dialogsShown++)
            {
                if (dialogs[dialogsShown] is AlertArguments alert)
                {
                    Console.WriteLine(alert.Accept == null
                        ? $"!! ALERT {alert.Title}: {alert.Message} [{alert.Cancel}]"
                        : $"!! ALERT {alert.Title}: {alert.Message} [yes={alert.Accept} / no={alert.Cancel}]");
                }
                else if (dialogs[dialogsShown] is ActionSheetArguments sheet)
                {
                    var buttons = sheet.Buttons.Select((b, i) => $"{i + 1}) {b}").ToList();
                    if (sheet.Destruction != null) buttons.Add("destruction: " + sheet.Destruction);
                    if (sheet.Cancel != null) buttons.Add("cancel: " + sheet.Cancel);
                    Console.WriteLine($"!! ACTIONSHEET {sheet.Title}: {string.Join(" | ", buttons)}");
                }
            }
        }

        // Answers the oldest open dialog; a line that is no answer dismisses it (false, or no choice
        // for a sheet) and returns false so that the line runs as a command.
        static bool Answer(string line)
        {
            var text = line.Trim();
            var dialog = dialogs[0];
            dialogs.RemoveAt(0);
            if (dialog is AlertArguments alert)
            {
                bool Is(params string[] names) => names.Any(n => n != null && string.Equals(n, text, StringComparison.OrdinalIgnoreCase));
                if (alert.Accept != null && Is("yes", "y", alert.Accept))
                {
                    alert.SetResult(true);
                    return true;
                }
                if (Is("no", "n", "ok", alert.Cancel) || (alert.Accept == null && Is("yes", "y")))
                {
                    alert.SetResult(false);
                    return true;
                }
                alert.SetResult(false);
            }
            else if (dialog is ActionSheetArguments sheet)
            {
                var buttons = sheet.Buttons.ToList();
                var choice = int.TryParse(text, out var n) && n >= 1 && n <= buttons.Count ? buttons[n - 1]
                    : buttons.Concat(new[] { sheet.Destruction, sheet.Cancel }).FirstOrDefault(b => b != null && string.Equals(b, text, StringComparison.OrdinalIgnoreCase));
                if (choice == null && string.Equals(text, "cancel", StringComparison.OrdinalIgnoreCase))
                {
                    choice = sheet.Cancel;
                }
                if (choice != null)
                {
                    sheet.SetResult(choice);
                    return true;
                }
                sheet.SetResult(null);
            }
            Console.WriteLine("(dialog dismissed)");
            return false;
        }
    }

    // The main thread's message loop: work posted from any thread runs here, in order.
    public static class Dispatcher
    {
        static readonly BlockingCollection<Action> queue = new BlockingCollection<Action>();
        static Thread mainThread;

        public static bool IsMainThread => Thread.CurrentThread == mainThread;

        public static void Install()
        {
            mainThread = Thread.CurrentThread;
            SynchronizationContext.SetSynchronizationContext(new MainThreadContext());
        }

        public static void Post(Action action) => queue.Add(action);

        public static bool RunOne(int timeoutMs)
        {
            if (!queue.TryTake(out var action, timeoutMs))
            {
                return false;
            }
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // On the phone this would end the app; here it is shown and the loop goes on.
                Console.Error.WriteLine("[crash] " + ex);
                Console.WriteLine("! unhandled " + ex.GetType().Name + ": " + ex.Message);
            }
            return true;
        }

        class MainThreadContext : SynchronizationContext
        {
            public override void Post(SendOrPostCallback d, object state) => Dispatcher.Post(() => d(state));

            public override void Send(SendOrPostCallback d, object state)
            {
                if (IsMainThread)
                {
                    d(state);
                    return;
                }
                using (var done = new ManualResetEventSlim())
                {
                    Dispatcher.Post(() => { try { d(state); } finally { done.Set(); } });
                    done.Wait();
                }
            }

            public override SynchronizationContext CreateCopy() => this;
        }
    }

    class HostPlatformServices : IPlatformServices
    {
        public bool IsInvokeRequired => !Dispatcher.IsMainThread;

        public string RuntimePlatform => Device.Android;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public void BeginInvokeOnMainThread(Action action) => Dispatcher.Post(action);

        public Ticker CreateTicker() => new HostTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) => Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: case NamedSize.Caption: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: case NamedSize.Header: return 20;
                case NamedSize.Title: return 24;
                case NamedSize.Subtitle: return 18;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => new System.Net.Http.HttpClient().GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException("no isolated storage in the host");

        public void OpenUriAction(Uri uri) => Console.WriteLine("[open] " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Dispatcher.Post(() =>
            {
                if (!callback())
                {
                    timer.Dispose();
                }
            }), null, interval, interval);
        }

        public void QuitApplication() => Environment.Exit(0);

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(100, 20));
    }

    class HostTicker : Ticker
    {
        Timer timer;

        protected override void EnableTimer() => timer = new Timer(_ => Dispatcher.Post(() => SendSignals()), null, 16, 16);

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    class HostDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(720, 1280);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 2;
    }

    class HostSystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    class HostDevice : IDeviceInfo
    {
        readonly string dataFolder;

        public HostDevice(string dataFolder)
        {
            this.dataFolder = dataFolder;
        }

        public string GetDeviceName() => "ConsoleHost";

        // One id per data folder, as one id per phone.
        public string GetDeviceId(string appName) => appName + "-" + Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(dataFolder))).Substring(0, 12).ToLowerInvariant();

        public string GetDeviceOEMInfo() => "DorreRo console host";

        public string ExternalStorageDirectory => dataFolder;

        public string ExternalDocumentsDirectory => dataFolder;
    }

    class HostSysLog : ISysLog
    {
        public void Write(SysLogSeverity severity, string message) => Console.Error.WriteLine($"[syslog {severity}] {message}");
    }

    class HostAudio : IAudioService
    {
        public bool EffectsOn { get; set; } = true;

        public float EffectsVolume { get; set; } = 1;

        public string SoundPath { get; set; }

        public Task<bool> PlaySound(string filename, VibrateEnum vibrate = VibrateEnum.none)
        {
            Console.WriteLine($"[sound] {filename} {vibrate}");
            return Task.FromResult(true);
        }
    }

    // The hardware barcode reader: `scan CODE` sends CODE as the reader's ScanData message.
    class HostBarcodeReader : IBarcodeDatasource
    {
        public string Info => "console barcode reader";
    }
}
