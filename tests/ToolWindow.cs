using System;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Obsalin.Tests
{
    /// <summary>The tool window as the program runs it, with the stand-in site up. Every window of the tests lives
    /// on one thread with a message loop, since Mono's WinForms hands all awaits on to the first such thread.</summary>
    public sealed class ToolWindow : IDisposable
    {
        public const string SiteUrl = "http://localhost:5081/";

        private static readonly Lazy<Form> UiThread = new Lazy<Form>(() =>
        {
            Form host = null;
            var ready = new ManualResetEventSlim();
            var thread = new Thread(() =>
            {
                host = new Form();
                _ = host.Handle;
                // the loops of a window that a test closed may still wake up and fail on it
                Application.ThreadException += (s, e) => { };
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return host;
        });

        private static readonly Lazy<Process> Site = new Lazy<Process>(() =>
        {
            // the site stops when its input closes, as this process ends
            var site = Process.Start(new ProcessStartInfo("mono", "Site.exe 5081") { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardInput = true });
            site.StandardOutput.ReadLine();
            return site;
        });

        public ToolWindow(AppSession session)
        {
            _ = Site.Value;
            Form = OnUi(() =>
            {
                var form = new FrmPropertycloudMu(session, new Account(), Menu);
                form.Show();
                return form;
            });
        }

        public FrmPropertycloudMu Form { get; }
        public FrmMenuStandIn Menu { get; } = new FrmMenuStandIn();

        public static T OnUi<T>(Func<T> action) => (T)UiThread.Value.Invoke(action);

        public static void OnUi(Action action) => UiThread.Value.Invoke(action);

        /// <summary>A session whose options hold the site's account with the password given.</summary>
        public static AppSession Session(string password)
        {
            var session = new AppSession("Test", "Test", new AppSettings());
            session.Cfg.Username = "agent@example.com";
            session.Cfg.Password = password.EncryptRSA("");
            session.Cfg.IntervalNextPageMin = 0;
            session.Cfg.IntervalNextPageMax = 0;
            return session;
        }

        public static T Get<T>(object form, string field)
        {
            return (T)form.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
        }

        public T Get<T>(string field) => Get<T>(Form, field);

        public static void Until(Func<bool> condition, int seconds)
        {
            DateTime end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end) throw new TimeoutException();
                Thread.Sleep(250);
            }
        }

        public void Dispose()
        {
            OnUi(() => Form.Close());
        }
    }
}
