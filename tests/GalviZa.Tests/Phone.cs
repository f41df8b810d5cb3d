using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text.RegularExpressions;
using DeviceStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalviZa.Tests
{
    /// <summary>
    /// Starts the records service replacement once, on a free loopback port, and points the app
    /// at it.
    /// </summary>
    public sealed class ServiceFixture : IDisposable
    {
        readonly Process service;

        public ServiceFixture()
        {
            Phone.SettingsFolders = Directory.CreateTempSubdirectory("galviza-tests").FullName;
            var url = FreeLoopbackUrl();
            Environment.SetEnvironmentVariable("GALVIZA_SERVICE_URL", url + "/restapi/");

            var dll = typeof(ServiceFixture).Assembly.GetCustomAttributes<AssemblyMetadataAttribute>().First(a => a.Key == "RecordsService").Value;
            service = Process.Start(new ProcessStartInfo("dotnet") { ArgumentList = { dll, "--urls", url }, RedirectStandardOutput = true });
            service.BeginOutputReadLine();
            using var client = new HttpClient();
            for (var attempt = 0; ; attempt++)
            {
                try
                {
                    client.GetAsync(url + "/restapi/credits").Wait();
                    break;
                }
                catch (AggregateException) when (attempt < 150)
                {
                    Thread.Sleep(200);
                }
            }
        }

        /// <summary>
        /// The URL of a loopback port that nothing listens on.
        /// </summary>
        public static string FreeLoopbackUrl()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return url;
        }

        public void Dispose()
        {
            service.Kill(true);
            Directory.Delete(Phone.SettingsFolders, true);
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<ServiceFixture>
    {
    }

    /// <summary>
    /// The app started as the device starts it (its MainLauncher activity), used through the
    /// device stand-in's screen as a user uses it.
    /// </summary>
    public sealed class Phone
    {
        public const string Prepaid = "prepaid@example.com";
        public const string PostPaid = "postpaid@example.com";

        /// <summary>
        /// Where each fresh install of this run keeps its settings folder.
        /// </summary>
        public static string SettingsFolders;

        readonly StringWriter output = new StringWriter();
        readonly Screen screen;

        /// <summary>
        /// A fresh install has a settings folder of its own; otherwise the last one is kept.
        /// </summary>
        public Phone(bool freshInstall = true)
        {
            if (freshInstall)
            {
                Environment.SetEnvironmentVariable("XDG_DATA_HOME", Directory.CreateDirectory(Path.Combine(SettingsFolders, Guid.NewGuid().ToString("N"))).FullName);
            }
            screen = new Screen(new StringReader(string.Empty), output);
            Shown = Capture(() => screen.Launch(typeof(GalviZa.Droid.MainActivity).Assembly));
        }

        /// <summary>
        /// What the screen printed for the last command.
        /// </summary>
        public string Shown { get; private set; }

        /// <summary>
        /// The page on display, as last printed.
        /// </summary>
        public string Page { get; private set; }

        public static Phone LoggedIn(string email)
        {
            var phone = new Phone();
            phone.LogIn(email, email == Prepaid ? "prepaid123" : "postpaid123");
            return phone;
        }

        string Capture(Action action)
        {
            var start = output.GetStringBuilder().Length;
            action();
            var text = output.ToString().Substring(start);
            var at = text.LastIndexOf("== ", StringComparison.Ordinal);
            Page = at >= 0 ? text.Substring(at) : Page;
            return Shown = text;
        }

        /// <summary>
        /// Runs a screen command; alerts it raises take the answers in order.
        /// </summary>
        public string Do(string command, params string[] answers)
        {
            screen.Input = new StringReader(string.Join("\n", answers) + "\n");
            return Capture(() => screen.Do(command));
        }

        /// <summary>
        /// The number of the first item on display whose line starts with the text.
        /// </summary>
        public int Item(string text)
        {
            var match = Regex.Match(Page, @"^\[(\d+)\] " + Regex.Escape(text), RegexOptions.Multiline);
            Assert.True(match.Success, "not on display: " + text + "\n" + Page);
            return int.Parse(match.Groups[1].Value);
        }

        public string Tap(string text, params string[] answers)
        {
            return Do(Item(text).ToString(), answers);
        }

        public string Type(string text, string value)
        {
            return Do(Item(text) + " " + value);
        }

        public string LogIn(string email, string password)
        {
            Type("entry \"Email Address\"", email);
            Type("entry \"Password\"", password);
            return Tap("button \"Login\"");
        }

        void ShowMenu()
        {
            if (!Page.Contains("row: Logout"))
            {
                Do("menu");
            }
        }

        /// <summary>
        /// Opens a side menu entry, opening the menu first when it is closed.
        /// </summary>
        public string Open(string entry, params string[] answers)
        {
            ShowMenu();
            return Tap("row: " + entry, answers);
        }

        /// <summary>
        /// Fills in a report page and taps its button, answering the report alert.
        /// </summary>
        public string RunReport(string value, string answer = "Yes")
        {
            Type("entry", value);
            Tap("switch off");
            return Tap("button \"GalviZa\"", answer);
        }

        /// <summary>
        /// The balance the menu header shows, read with the menu open.
        /// </summary>
        public string Balance()
        {
            ShowMenu();
            return Regex.Match(Page, @"Your balance is (?:R )?(.*?)( credits| owed)").Groups[1].Value;
        }
    }
}
