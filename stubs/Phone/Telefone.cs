// Stand-in for the Android phone and the Xamarin.Forms platform, which this machine does not have:
// it does what Forms.Init and LoadApplication do on the phone, with no renderer. Each page shown is
// marked as on screen, and alerts are written out and answered by the user's next line.
using Admin;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Phone
{
    public static class Telefone
    {
        static readonly object assinante = new object();

        /// <summary>The app's data folder, where its database file lives.</summary>
        public static string Pasta { get; private set; }

        /// <summary>The button the user presses on an alert.</summary>
        public static Func<string> Resposta { get; set; } = Console.ReadLine;

        public static App Iniciar(string pasta)
        {
            Pasta = pasta;
            Device.PlatformServices = new Servicos();
            Device.Info = new Aparelho();
            DependencyService.Register<ISystemResourcesProvider, Recursos>();

            MessagingCenter.Unsubscribe<Page, AlertArguments>(assinante, Page.AlertSignalName);
            MessagingCenter.Subscribe<Page, AlertArguments>(assinante, Page.AlertSignalName, (pagina, alerta) =>
            {
                var botoes = string.Join("|", new[] { alerta.Accept, alerta.Cancel }.Where(b => b != null));
                Console.WriteLine($"ALERT {alerta.Title}: {alerta.Message} [{botoes}]");
                var resposta = Resposta();
                alerta.SetResult(resposta != null && resposta == alerta.Accept);
            });

            var app = new App();
            app.DescendantAdded += (s, e) => MostrarNaTela(e.Element);
            foreach (var pagina in app.MainPage.Navigation.NavigationStack.Append(app.MainPage))
            {
                MostrarNaTela(pagina);
            }
            return app;
        }

        static void MostrarNaTela(Element elemento)
        {
            if (elemento is Page pagina)
            {
                pagina.IsPlatformEnabled = true;
            }
        }

        class Servicos : IPlatformServices
        {
            public bool IsInvokeRequired => false;

            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public string RuntimePlatform => Device.Android;

            /// <summary>
            /// Runs the action at once on the calling thread, where Android's Forms platform posts
            /// it to the UI thread instead.
            /// </summary>
            public void BeginInvokeOnMainThread(Action action) => action();

            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) =>
                size == NamedSize.Micro ? 10 : size == NamedSize.Medium ? 17 : size == NamedSize.Large ? 22 : 14;

            public Color GetNamedColor(string name) => Color.Default;

            public void OpenUriAction(Uri uri) => Console.WriteLine("OPEN " + uri);

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ =>
                {
                    if (!callback())
                    {
                        timer.Dispose();
                    }
                }, null, interval, interval);
            }

            public void QuitApplication()
            {
            }

            /// <summary>
            /// Every view measures as zero size here, unlike Android, where the native view is
            /// measured.
            /// </summary>
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();

            // No animation, image download or isolated storage happens without a renderer.
            public Ticker CreateTicker() => throw new NotSupportedException();

            public string GetHash(string input) => throw new NotSupportedException();

            public string GetMD5Hash(string input) => throw new NotSupportedException();

            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
        }

        class Aparelho : DeviceInfo
        {
            public override Size PixelScreenSize => new Size(1080, 1920);

            public override Size ScaledScreenSize => new Size(360, 640);

            public override double ScalingFactor => 3;
        }

        class Recursos : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources() => new ResourceDictionary();
        }
    }
}
