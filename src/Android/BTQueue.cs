/*
 * Runs commands one at a time. Add appends a RiseAction and, when nothing is in flight, invokes
 * the head at once and starts an 8000 ms timer. Continue advances the queue: it retires the head,
 * checking device state first for commands whose method name contains "Connect". It then invokes
 * the new head and restarts the timer, or stops the timer once the queue is empty. CanContinue,
 * Actions and the timer are shared static state, and Add, Continue, Clear and
 * RemoveActionsAssosciatedWithProvidedAddress each hold queueLock while changing it.
 * OnCollectionChanged reacts to every change, and the timer only raises Timeout without removing
 * or retrying anything.
 */
using System;
using System.Timers;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace CyviRo.Android
{
    public static class BTQueue
    {
        /// <summary>
        /// The single lock for all queue mutations. The head action is invoked while this lock is
        /// held, and C# locks are re-entrant, so an action that calls Add or Continue on the same
        /// thread does not deadlock.
        /// </summary>
        private static object queueLock = new object();
        /// <summary>
        /// True only while nothing is in flight. OnCollectionChanged sets it back to true when the
        /// queue empties, removing the in-flight head sets it too, and Clear() also resets it.
        /// </summary>
        private static bool CanContinue = true;
        /// <summary>
        /// 8000 ms, which is 8 seconds. System.Timers.Timer repeats by default, so Timeout fires
        /// again every 8 s until Continue stops or restarts the timer.
        /// </summary>
        private const int MS_UNTIL_TIMEOUT = 8000;
        /// <summary>
        /// Null until the first command is started. InitTimeOutTimer creates it once and reuses it
        /// afterwards.
        /// </summary>
        public static System.Timers.Timer TimeoutTimer;
        /// <summary>
        /// Index 0 is the command that is running, or the next one to run if the in-flight head was
        /// removed.
        /// </summary>
        private static ObservableCollection<RiseAction> Actions = new ObservableCollection<RiseAction>();
        /// <summary>
        /// Raised from OnCollectionChanged with a null sender each time the collection becomes
        /// empty, and raised inside queueLock.
        /// </summary>
        public static EventHandler<EventArgs> Empty;
        public static EventHandler<EventArgs> Timeout;
        /// <summary>
        /// IsEmpty and Count read Actions without taking queueLock.
        /// </summary>
        public static bool IsEmpty { get { return Count == 0; } }
        public static int Count { get { return Actions.Count; } }

        static BTQueue()
        {
            // Clear replaces Actions and repeats this subscription, so every collection in use
            // keeps driving CanContinue and Empty.
            Actions.CollectionChanged += OnCollectionChanged;            
        }

        /// <summary>
        /// For example, on an empty queue Add(A) appends A, sets CanContinue to false, invokes A
        /// and starts the timer. A later Add(B) only appends B, which waits for Continue. If A
        /// throws, the exception leaves Add with CanContinue still false and no timer started.
        /// </summary>
        public static void Add(RiseAction riseAction)
        {
            lock (queueLock)
            {
                Console.WriteLine("Adding to queue, count: {0}, cancontinue: {1}", Actions.Count, CanContinue);
                Actions.Add(riseAction);

                if (CanContinue)
                {
                    CanContinue = false;
                    Actions[0].Action.Invoke();
                    InitTimeOutTimer();
                }
            }
        }

        /// <summary>
        /// Matches on a substring of the delegate's method name, so any method whose name contains
        /// "Connect", including one named Disconnect, counts as a connect action.
        /// </summary>
        private static bool IsConnectAction(RiseAction a)
        {
            if (a.Action.Method.Name.Contains("Connect"))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Stops at the first match and returns false for an empty queue. Unlike the public
        /// mutators, it reads Actions without taking queueLock.
        /// </summary>
        private static bool ContainsConnectAction()
        {
            bool isConnecting = false;

            foreach (var action in Actions)
            {
                if (IsConnectAction(action))
                {
                    isConnecting = true;
                    break;
                }
            }

            return isConnecting;
        }

        public static void Continue()
        {
            lock (queueLock)
            {
                // A head that has not run yet (its in-flight predecessor was removed) is started,
                // not retired.
                if (!IsEmpty && !CanContinue)
                {
                    // The head is about to be retired only after its effect is confirmed. Where a
                    // device cast is made, action.Target must be a Device, or the cast throws.
                    var action = Actions[0].Action;

                    // For a method name containing "Connect", the head is removed only when its
                    // device reports Connecting or Connected. In any other state it stays at index
                    // 0 and is invoked again below.
                    if (action.Method.Name.Contains("Connect"))
                    {
                        var dev = (Device)action.Target;

                        switch(dev.ConnectionState)
                        {
                            // Connecting is enough to retire the command, since the connect has
                            // already started on the device.
                            case ConnectionState.Connecting:
                            case ConnectionState.Connected:
                                Actions.RemoveAt(0);
                                break;
                        }
                    }
                    else if (action.Method.Name.Contains("Disconnect"))
                    {
                        var dev = (Device)action.Target; 

                        switch(dev.ConnectionState)
                        {
                            case ConnectionState.Disconnecting:
                            case ConnectionState.Disconnected:
                                Actions.RemoveAt(0);
                                break;
                        }
                    }
                    else
                    {
                        // Commands that are not connect-related are retired without any state
                        // check.
                        Actions.RemoveAt(0);
                    }
                }


                // Example: with [A, B] and A in flight, A is a plain command, so it is removed and
                // B is invoked with a fresh 8 s timer. Removing the last entry fires
                // OnCollectionChanged first, which sets CanContinue and raises Empty, so the else
                // branch is taken.
                if (!IsEmpty)
                {
                    CanContinue = false;
                    Actions[0].Action.Invoke();
                    InitTimeOutTimer();
                }
                else
                {
                    // Stops the repeating Timeout once nothing is left to wait for.
                    if (TimeoutTimer != null)
                        TimeoutTimer.Stop();
                }
            }
        }

        /// <summary>
        /// Drops all pending commands under queueLock. The timer is not stopped, so a
        /// timeout already pending can still fire. The Empty event is not raised, because the
        /// replacement collection is new.
        /// </summary>
        public static void Clear()
        {
            lock (queueLock)
            {
                CanContinue = true;
                Actions = new ObservableCollection<RiseAction>();
                // Without this, the new collection would never reset CanContinue or raise Empty
                // when it empties.
                Actions.CollectionChanged += OnCollectionChanged; 
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread, outside queueLock. It raises Timeout with a null sender
        /// and changes no queue state.
        /// </summary>
        private static void TimerCallback(Object src, ElapsedEventArgs args)
        {
            Timeout?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// Runs synchronously inside whichever locked method changed Actions. A set of CanContinue
        /// here is seen by the rest of that method, and Empty handlers run while queueLock is held.
        /// </summary>
        private static void OnCollectionChanged(object src, NotifyCollectionChangedEventArgs e)
        {
            if (Actions.Count == 0)
            {
                DebugInfo.Log("Queue empty");
                CanContinue = true;
                Empty?.Invoke(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Stop followed by Start restarts the countdown, so each newly invoked head gets a full
        /// 8000 ms. Elapsed is subscribed only when the timer is created, so callbacks are never
        /// doubled.
        /// </summary>
        private static void InitTimeOutTimer()
        {
            if (TimeoutTimer != null)
            {
                TimeoutTimer.Stop();
            }

            if (TimeoutTimer == null)
            {
                TimeoutTimer = new System.Timers.Timer();
                TimeoutTimer.Interval = MS_UNTIL_TIMEOUT;
                TimeoutTimer.Elapsed += TimerCallback;
            }

            TimeoutTimer.Start();
        }

        /// <summary>
        /// Removes queued commands for one address, including the in-flight head; the next
        /// Continue() or Add() then starts the new head. Entries with a null Address never match.
        /// When exceptConnectActions is true, actions whose method name contains "Connect" are
        /// kept, and that includes Disconnect.
        /// </summary>
        public static void RemoveActionsAssosciatedWithProvidedAddress(string address, bool exceptConnectActions = false)
        {
            lock (queueLock)
            {
                var actionsToRemove = new System.Collections.Generic.List<RiseAction>();

                foreach (var action in Actions)
                {
                    if (action != null)
                    {
                        if (action.Address != null)
                        {
                            if (action.Address.Equals(address))
                            {
                                // An entry is removed unless both exceptConnectActions is true and
                                // it has a non-null Action whose method name contains "Connect".
                                // Entries with a null Action are always removed.
                                if (!exceptConnectActions || action.Action == null || !action.Action.Method.Name.Contains("Connect"))
                                    actionsToRemove.Add(action);
                            }
                        }
                    }
                }

                // The head is captured before removal so the code can tell afterwards whether the
                // running command was one of those removed. Example: with [A(x) running, B(y)],
                // removing x drops A, and CanContinue becomes true.
                var inFlight = !CanContinue && !IsEmpty ? Actions[0] : null;
                foreach (var action in actionsToRemove)
                {
                    Actions.Remove(action);
                }
                if (inFlight != null && !Actions.Contains(inFlight))
                {
                    CanContinue = true;
                }
            }
        }
    }
}
