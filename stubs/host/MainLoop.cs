// Part of the stand-in for the Android head: the app's one main (UI) thread, as a single-thread
// synchronization context. Work posted to it runs in order; RunUntilIdle runs it until the app has
// nothing left to do: no queued work, no request on the wire, and no async handler still running
// except those waiting on an open alert.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace evvovel.host
{
    public sealed class MainLoop : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback callback, object state)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread thread;
        int runningHandlers;
        int requestsInFlight;

        public MainLoop()
        {
            thread = Thread.CurrentThread;
            DiagnosticListener.AllListeners.Subscribe(new RequestCounter(this));
        }

        /// <summary>Dialogs the user has not answered yet; each holds up the handler that awaits it.</summary>
        public int OpenDialogs { get; set; }

        /// <summary>Unhandled exceptions of the app's code, as a phone would report a crash.</summary>
        public List<Exception> Crashes { get; } = new List<Exception>();

        public bool IsMainThread => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsMainThread)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Post(s => { try { d(s); } finally { done.Set(); } }, state);
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;

        public override void OperationStarted() => Interlocked.Increment(ref runningHandlers);

        public override void OperationCompleted() => Interlocked.Decrement(ref runningHandlers);

        /// <summary>
        /// Runs posted work until the app is idle for a short quiet spell, or the timeout passes.
        /// Returns false on timeout.
        /// </summary>
        public bool RunUntilIdle(TimeSpan timeout, Action onQuiet = null)
        {
            var clock = Stopwatch.StartNew();
            var quiet = Stopwatch.StartNew();
            while (clock.Elapsed < timeout)
            {
                if (queue.TryTake(out var work, 10))
                {
                    Run(work);
                    quiet.Restart();
                    continue;
                }
                onQuiet?.Invoke();
                if (queue.Count > 0)
                {
                    continue;
                }
                bool busy = Volatile.Read(ref requestsInFlight) > 0 || Volatile.Read(ref runningHandlers) > OpenDialogs;
                if (busy)
                {
                    quiet.Restart();
                }
                else if (quiet.ElapsedMilliseconds >= 60)
                {
                    return true;
                }
            }
            return false;
        }

        void Run((SendOrPostCallback callback, object state) work)
        {
            try
            {
                work.callback(work.state);
            }
            catch (Exception e)
            {
                Crashes.Add(e);
                Console.Error.WriteLine("unhandled exception: " + e);
            }
        }

        /// <summary>Counts the app's HTTP requests between their start and stop events.</summary>
        sealed class RequestCounter : IObserver<DiagnosticListener>, IObserver<KeyValuePair<string, object>>
        {
            readonly MainLoop loop;

            public RequestCounter(MainLoop loop) => this.loop = loop;

            public void OnNext(DiagnosticListener listener)
            {
                if (listener.Name == "HttpHandlerDiagnosticListener")
                {
                    listener.Subscribe(this, name => name.StartsWith("System.Net.Http.HttpRequestOut"));
                }
            }

            public void OnNext(KeyValuePair<string, object> evt)
            {
                if (evt.Key.EndsWith(".Start"))
                {
                    Interlocked.Increment(ref loop.requestsInFlight);
                }
                else if (evt.Key.EndsWith(".Stop"))
                {
                    Interlocked.Decrement(ref loop.requestsInFlight);
                }
            }

            public void OnCompleted() { }

            public void OnError(Exception error) { }
        }
    }
}
