// Stands in for Android's main (UI) thread with its Looper and Handler: one thread runs the queued work in
// order, awaits started on it come back to it (its SynchronizationContext), and Device.StartTimer callbacks
// run on it. It also tells when the app has gone quiet, so the host can draw the screen.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using System.Threading.Tasks;

namespace TerminalHost
{
    /// <summary>The device's main thread: a queue of work run one item at a time on one thread.</summary>
    sealed class MainThread : SynchronizationContext
    {
        static int s_HttpInFlight;
        static ActivityListener s_HttpListener;

        readonly BlockingCollection<Action> m_Queue = new BlockingCollection<Action>();
        readonly Thread m_Thread;
        readonly Action<Exception> m_OnCrash;
        readonly List<Timer> m_Timers = new List<Timer>();
        readonly Dictionary<Timer, DateTime> m_TimerDue = new Dictionary<Timer, DateTime>();
        int m_Running;

        /// <summary>Runs after every item, on the main thread (the renderers' layout pass).</summary>
        public Action AfterEach { get; set; }

        public MainThread(Action<Exception> onCrash)
        {
            m_OnCrash = onCrash;
            WatchHttp();
            m_Thread = new Thread(Loop) { IsBackground = true, Name = "main" };
            m_Thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == m_Thread;

        public void Post(Action action)
        {
            if (!m_Queue.IsAddingCompleted)
                m_Queue.Add(action);
        }

        public override void Post(SendOrPostCallback d, object state) => Post(() => d(state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
                d(state);
            else
                Invoke(() => { d(state); return 0; });
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs the function on the main thread and waits for its result.</summary>
        public T Invoke<T>(Func<T> function)
        {
            if (IsCurrent)
                return function();
            var done = new TaskCompletionSource<T>(TaskCreationOptions.RunContinuationsAsynchronously);
            Post(() =>
            {
                try { done.SetResult(function()); }
                catch (Exception ex) { done.SetException(ex); }
            });
            return done.Task.GetAwaiter().GetResult();
        }

        /// <summary>Device.StartTimer: the callback runs on the main thread each interval while it returns true.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Post(() =>
            {
                bool again = false;
                try
                {
                    again = callback();
                }
                finally
                {
                    lock (m_Timers)
                    {
                        if (again && !m_Queue.IsAddingCompleted)
                        {
                            m_TimerDue[timer] = DateTime.UtcNow + interval;
                            timer.Change(interval, Timeout.InfiniteTimeSpan);
                        }
                        else
                        {
                            m_TimerDue.Remove(timer);
                            m_Timers.Remove(timer);
                            timer.Dispose();
                        }
                    }
                }
            }), null, Timeout.Infinite, Timeout.Infinite);
            lock (m_Timers)
            {
                m_Timers.Add(timer);
                m_TimerDue[timer] = DateTime.UtcNow + interval;
                timer.Change(interval, Timeout.InfiniteTimeSpan);
            }
        }

        /// <summary>
        /// Waits (off the main thread) until the app is idle: the queue is empty, nothing runs on the main
        /// thread, no HTTP call is out, no timer is due within a second and the thread pool is idle, all
        /// for the whole quiet period. Returns false when maxWait passes first.
        /// </summary>
        public bool WaitIdle(TimeSpan quiet, TimeSpan maxWait)
        {
            var started = Stopwatch.StartNew();
            var still = Stopwatch.StartNew();
            long poolCount = ThreadPool.CompletedWorkItemCount;
            while (started.Elapsed < maxWait)
            {
                Thread.Sleep(10);
                long nowPool = ThreadPool.CompletedWorkItemCount;
                ThreadPool.GetAvailableThreads(out int available, out _);
                ThreadPool.GetMaxThreads(out int max, out _);
                int working = max - available - (Thread.CurrentThread.IsThreadPoolThread ? 1 : 0);
                bool busy = m_Queue.Count > 0 || Volatile.Read(ref m_Running) != 0 || Volatile.Read(ref s_HttpInFlight) > 0
                    || ThreadPool.PendingWorkItemCount > 0 || working > 0 || nowPool != poolCount || IsTimerDueSoon();
                poolCount = nowPool;
                if (busy)
                    still.Restart();
                else if (still.Elapsed >= quiet)
                    return true;
            }
            return false;
        }

        public void Stop()
        {
            m_Queue.CompleteAdding();
            lock (m_Timers)
            {
                foreach (var timer in m_Timers)
                    timer.Dispose();
                m_Timers.Clear();
                m_TimerDue.Clear();
            }
        }

        bool IsTimerDueSoon()
        {
            var soon = DateTime.UtcNow.AddSeconds(1);
            lock (m_Timers)
            {
                foreach (var due in m_TimerDue.Values)
                    if (due <= soon)
                        return true;
            }
            return false;
        }

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var action in m_Queue.GetConsumingEnumerable())
            {
                Volatile.Write(ref m_Running, 1);
                try
                {
                    action();
                    AfterEach?.Invoke();
                }
                catch (Exception ex)
                {
                    m_OnCrash(ex);
                }
                finally
                {
                    Volatile.Write(ref m_Running, 0);
                }
            }
        }

        /// <summary>Counts the HttpClient calls under way (their activities), so the host waits for the back end.</summary>
        static void WatchHttp()
        {
            if (s_HttpListener != null)
                return;
            s_HttpListener = new ActivityListener
            {
                ShouldListenTo = source => source.Name == "System.Net.Http",
                Sample = (ref ActivityCreationOptions<ActivityContext> options) => ActivitySamplingResult.PropagationData,
                ActivityStarted = activity => Interlocked.Increment(ref s_HttpInFlight),
                ActivityStopped = activity => Interlocked.Decrement(ref s_HttpInFlight)
            };
            ActivitySource.AddActivityListener(s_HttpListener);
        }
    }
}
