// Stand-in for the phone's side of Xamarin.Essentials: the package's netstandard assembly only
// throws, and on a phone the platform build replaces it at run time. This one does it here, with
// only the members the pages call. Clipboard, share and vibration act on this machine: the
// clipboard is kept in memory and echoed, a share is written out, and there is no vibrator.
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Clipboard
    {
        static string texto;

        public static Task SetTextAsync(string text)
        {
            texto = text;
            Console.WriteLine("CLIPBOARD " + text);
            return Task.CompletedTask;
        }

        public static Task<string> GetTextAsync() => Task.FromResult(texto);
    }

    // The values are the package's, which the app's compiled comparisons carry.
    public enum NetworkAccess
    {
        None = 1,
        Internet = 4
    }

    public static class Connectivity
    {
        /// <summary>
        /// Internet when this machine has an operational network interface other than loopback;
        /// a test may set it.
        /// </summary>
        public static NetworkAccess NetworkAccess { get; set; } =
            NetworkInterface.GetAllNetworkInterfaces().Any(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback
                && n.OperationalStatus == OperationalStatus.Up) ? NetworkAccess.Internet : NetworkAccess.None;
    }

    public class ShareRequestBase
    {
        public string Title { get; set; }
    }

    public class ShareTextRequest : ShareRequestBase
    {
        public string Text { get; set; }
    }

    public static class Share
    {
        public static Task RequestAsync(ShareTextRequest request)
        {
            Console.WriteLine($"SHARE {request.Title}: {request.Text}");
            return Task.CompletedTask;
        }
    }

    public static class AppInfo
    {
        public static Version Version => Assembly.GetEntryAssembly()?.GetName().Version;
    }

    public class FeatureNotSupportedException : NotSupportedException
    {
        public FeatureNotSupportedException(string message) : base(message)
        {
        }
    }

    public static class Vibration
    {
        public static void Vibrate() => throw new FeatureNotSupportedException("This machine has no vibrator.");

        public static void Vibrate(TimeSpan duration) => Vibrate();
    }
}
