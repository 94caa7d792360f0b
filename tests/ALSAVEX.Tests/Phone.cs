using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using ALSAVEX;
using ALSAVEX.Database;
using Stubs.Host;
using Stubs.Server;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ALSAVEX.Tests
{
    /// <summary>
    /// The app started as the host starts it, against the web services stand-in started in process,
    /// with its files in a fresh folder; the user's commands go through the host's screen.
    /// </summary>
    public class Phone
    {
        /// <summary>
        /// Runs once per test run: one data folder and one in-process server shared by all tests.
        /// </summary>
        static Phone()
        {
            Environment.SetEnvironmentVariable("ALSAVEX_DATA", Directory.CreateTempSubdirectory("alsavex").FullName);
            // Port 0 lets the system pick a free port; the listener is stopped so the server can
            // bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            var server = "http://127.0.0.1:" + port;
            StubServer.Build(new[] { "--urls", server }).StartAsync().Wait();
            // Set only after the server is listening, so the app never calls it before it is up.
            Environment.SetEnvironmentVariable("ALSAVEX_SERVER", server);
        }

        public readonly Screen Screen;
        public string Text { get; private set; }

        /// <summary>A new start of the app, with nothing stored and no setting kept.</summary>
        public Phone(Action<ToDoDatabase> stored = null)
        {
            // The store is emptied before the hook so the hook starts from nothing.
            var database = new ToDoDatabase();
            database.DeleteVols();
            database.DeleteVille();
            database.DeleteCompagnies();
            database.DeleteVolByCompagnie();
            database.DeleteActualites();
            stored?.Invoke(database);
            // Deleting settings makes first-visit hints show again.
            File.Delete(Path.Combine(Stubs.Phone.DataFolder, "settings.json"));
            // type_ is static and would otherwise carry the last test's tab into this one.
            NewHorairesPage.type_ = 1;
            Screen = Screen.Start(() => new App());
            Text = Screen.Render();
        }

        /// <summary>Runs a command of the host and returns the screen.</summary>
        public string Do(string command)
        {
            // A command that fails or crashes the loop fails the test at once.
            Assert.Null(Screen.Execute(command));
            Assert.Empty(Stubs.Phone.Loop.Crashes);
            return Text = Screen.Render();
        }

        /// <summary>Touches the first thing on the screen whose text holds <paramref name="text"/>.</summary>
        public string Tap(string text) { return Do("tap " + Number(text)); }

        public string Type(string field, string text) { return Do("type " + Number(field) + " " + text); }

        public int Number(string text)
        {
            var number = Screen.Find(text);
            Assert.True(number > 0, "nothing to touch with \"" + text + "\" on:\n" + Screen.Render());
            return number;
        }

        /// <summary>The rows of the lists shown, in order.</summary>
        public string[] Rows
        {
            // List rows are indented "  [n] text"; "  [7] AT 555 | ..." gives "AT 555 | ...".
            get { return Text.Split('\n').Where(l => l.StartsWith("  [")).Select(l => l.Substring(l.IndexOf(']') + 2).Trim()).ToArray(); }
        }

        /// <summary>
        /// Log is read under a lock on itself.
        /// </summary>
        public bool Said(string line) { lock (Stubs.Phone.Log) return Stubs.Phone.Log.Any(l => l.Contains(line)); }
    }
}
