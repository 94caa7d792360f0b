// The phone that the stand-ins report to: its main loop (SynchronizationContext, timers), what it
// shows over the page (alert, loading message, action sheet, popups), its network switch, and what
// it would open, share, send or track. The host (stubs/Host) and the tests read and drive it.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using Acr.UserDialogs;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Stubs
{
    public static class Phone
    {
        public static readonly MainLoop Loop = new MainLoop();

        /// <summary>What the phone opened, shared, sent or tracked, in order.</summary>
        public static readonly List<string> Log = new List<string>();
        public static event Action<string> Said;

        /// <summary>The alerts open over the page, oldest first.</summary>
        public static readonly List<string> Alerts = new List<string>();
        public static string Loading { get; internal set; }
        public static ActionSheetConfig Sheet { get; set; }
        public static readonly List<Page> Popups = new List<Page>();

        /// <summary>Whether the phone has a mail client to compose an e-mail (a test may take it away).</summary>
        public static bool HasMailClient { get; set; } = true;

        /// <summary>Where the phone keeps the app's files: ALSAVEX_DATA, else the user's local data folder.</summary>
        public static string DataFolder
        {
            get
            {
                var folder = Environment.GetEnvironmentVariable("ALSAVEX_DATA");
                if (string.IsNullOrEmpty(folder)) folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ALSAVEX");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public static void Say(string line)
        {
            lock (Log) Log.Add(line);
            Said?.Invoke(line);
        }

        internal static void ShowAlert(string title, string message, string ok)
        {
            lock (Alerts) Alerts.Add(string.Join(" / ", new[] { title, message }.Where(s => !string.IsNullOrEmpty(s))) + " [" + ok + "]");
        }

        /// <summary>The phone boots: network on, nothing shown over the page, nothing pending.</summary>
        public static void Reset()
        {
            SetNetwork(true);
            Connectivity.Reset();
            Loop.Reset();
            DismissAlerts();
            Loading = null;
            Sheet = null;
            Popups.Clear();
            HasMailClient = true;
            lock (Log) Log.Clear();
        }

        /// <summary>The user closes the alerts.</summary>
        public static void DismissAlerts() { lock (Alerts) Alerts.Clear(); }

        static string server;

        /// <summary>The user switches the network on or off; the app hears ConnectivityChanged. While
        /// it is off, the app's requests (ALSAVEX_SERVER) go to a closed local port and fail, as
        /// they would on a phone with no network.</summary>
        public static void SetNetwork(bool on)
        {
            if (on == (Connectivity.NetworkAccess == NetworkAccess.Internet)) return;
            if (!on) server = Environment.GetEnvironmentVariable("ALSAVEX_SERVER");
            Environment.SetEnvironmentVariable("ALSAVEX_SERVER", on ? server : "http://127.0.0.1:9");
            Connectivity.Set(on ? NetworkAccess.Internet : NetworkAccess.None);
        }
    }

    /// <summary>The phone's main thread: posted work, awaited continuations and timers run here.</summary>
    public class MainLoop : SynchronizationContext
    {
        readonly ConcurrentQueue<(SendOrPostCallback Callback, object State)> queue = new ConcurrentQueue<(SendOrPostCallback, object)>();
        readonly List<(DateTime Due, TimeSpan Interval, Func<bool> Callback)> timers = new List<(DateTime, TimeSpan, Func<bool>)>();
        int running;
        int requests;

        public MainLoop()
        {
            // The phone's web requests in flight: work that will come back to the main thread.
            ActivitySource.AddActivityListener(new ActivityListener
            {
                ShouldListenTo = source => source.Name == "System.Net.Http",
                Sample = (ref ActivityCreationOptions<ActivityContext> options) => ActivitySamplingResult.AllData,
                ActivityStarted = activity => Interlocked.Increment(ref requests),
                ActivityStopped = activity => Interlocked.Decrement(ref requests)
            });
        }

        /// <summary>What crashed on the main thread (an unhandled exception in the app).</summary>
        public readonly List<Exception> Crashes = new List<Exception>();

        public void Install() { SetSynchronizationContext(this); }

        internal void Reset()
        {
            queue.Clear();
            lock (timers) timers.Clear();
            running = 0;
            Crashes.Clear();
        }

        public override void Post(SendOrPostCallback d, object state) { queue.Enqueue((d, state)); }
        public override void Send(SendOrPostCallback d, object state) { d(state); }
        public override void OperationStarted() { Interlocked.Increment(ref running); }
        public override void OperationCompleted() { Interlocked.Decrement(ref running); }

        internal void AddTimer(TimeSpan interval, Func<bool> callback)
        {
            lock (timers) timers.Add((DateTime.UtcNow + interval, interval, callback));
        }

        /// <summary>Runs posted work and due timers until nothing is pending and nothing new comes
        /// for <paramref name="quietMs"/>, or <paramref name="maxMs"/> has passed.</summary>
        public void RunUntilIdle(int quietMs = 300, int maxMs = 20000)
        {
            var total = Stopwatch.StartNew();
            var quiet = Stopwatch.StartNew();
            while (total.ElapsedMilliseconds < maxMs)
            {
                bool worked = false;
                while (queue.TryDequeue(out var work))
                {
                    worked = true;
                    Run(() => work.Callback(work.State));
                }
                worked |= RunDueTimers();
                if (worked || Volatile.Read(ref running) > 0 || Volatile.Read(ref requests) > 0) quiet.Restart();
                else if (quiet.ElapsedMilliseconds >= quietMs) return;
                Thread.Sleep(5);
            }
        }

        bool RunDueTimers()
        {
            List<(DateTime Due, TimeSpan Interval, Func<bool> Callback)> due;
            lock (timers)
            {
                due = timers.Where(t => t.Due <= DateTime.UtcNow).ToList();
                timers.RemoveAll(t => t.Due <= DateTime.UtcNow);
            }
            foreach (var timer in due)
                Run(() => { if (timer.Callback()) AddTimer(timer.Interval, timer.Callback); });
            return due.Count > 0;
        }

        void Run(Action action)
        {
            try { action(); }
            catch (Exception ex) { Crashes.Add(ex); Phone.Say("crash: " + ex.GetBaseException().Message); }
        }
    }
}
