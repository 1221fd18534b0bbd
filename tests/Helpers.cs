/*
 * Test support. Ui runs each test body on one shared STA thread with a Windows Forms message loop,
 * reads form controls by private field name and polls conditions. PageServer serves HTML files
 * from the pages folder on a free loopback port and records each requested path. Parallel runs are
 * disabled: every test shares that UI thread, and several tests reuse the same session code and
 * file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using Obsalin;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public static class Ui
    {
        /// <summary>
        /// Created once, on first use of Ui; every Run posts its work to this control's thread.
        /// </summary>
        private static readonly Control Host = StartHost();

        private static Control StartHost()
        {
            Control host = null;
            var ready = new ManualResetEventSlim();
            // The control is created on the new thread, so its handle and BeginInvoke belong to
            // that thread's message loop; ready lets the initializer wait until the control
            // exists.
            var thread = new Thread(() =>
            {
                host = new Control();
                host.CreateControl();
                ready.Set();
                Application.Run();
            }) { IsBackground = true };
            // Windows Forms controls and dialogs need a single-threaded apartment.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            ready.Wait();
            return host;
        }

        public static void Run(Func<Task> body)
        {
            var done = new TaskCompletionSource<bool>();
            // The async body starts on the UI thread, so its awaits resume there too; Run blocks
            // the test thread until the body ends and rethrows any exception from it.
            Host.BeginInvoke(new Action(async () =>
            {
                try { await body(); done.SetResult(true); }
                catch (Exception e) { done.SetException(e); }
            }));
            done.Task.GetAwaiter().GetResult();
        }

        public static T Get<T>(object form, string name)
        {
            // The controls are private designer fields, so reflection is used; an unknown name
            // makes GetField return null and the call then throws.
            return (T)form.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(form);
        }

        public static async Task Until(Func<bool> done)
        {
            // Polls every 100 ms and throws after 601 waits, about a minute.
            for (int i = 0; !done(); i++)
            {
                if (i > 600) throw new TimeoutException();
                await Task.Delay(100);
            }
        }

        public static AppSession Session(string code)
        {
            // Deleting the saved file gives each test a fresh session, and zero page and detail
            // intervals keep those steps from pausing.
            File.Delete(FrmWithCallBack.SessionFile(code));
            var cfg = new AppSettings { IntervalNextPageMin = 0, IntervalNextPageMax = 0, IntervalDetailMin = 0, IntervalDetailMax = 0 };
            return new AppSession(code, code, cfg);
        }
    }

    public sealed class PageServer : IDisposable
    {
        private readonly HttpListener listener = new();
        public readonly List<string> Requests = new();
        public string Url { get; }

        public PageServer()
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
            probe.Stop();
            listener.Prefixes.Add(Url);
            listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context = await listener.GetContextAsync();
                // Only the path without its leading slash is recorded, so tests compare names such
                // as list2.html.
                string name = context.Request.Url.AbsolutePath.TrimStart('/');
                lock (Requests) Requests.Add(name);
                string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "pages", name);
                if (File.Exists(path))
                {
                    // Each {host} in a page is replaced by this server's base URL, so the page's
                    // links point back here.
                    byte[] body = Encoding.UTF8.GetBytes(File.ReadAllText(path).Replace("{host}", Url));
                    context.Response.ContentType = "text/html";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                }
                else
                {
                    // Unknown files answer 404 but are still recorded, so a request for any path
                    // shows up in Requests.
                    context.Response.StatusCode = 404;
                }
                context.Response.Close();
            }
        }

        public void Dispose()
        {
            // Closing the listener makes the pending GetContextAsync fail, which ends Serve's
            // loop.
            listener.Close();
        }
    }
}
