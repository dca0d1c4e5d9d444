/*
 * Connects the client to the evtedor logic context: commands from Commands pass through the
 * processing queue into DoExecute, which runs them in the context, records them as batch items and
 * replays the returned changes into GameData by path. Batch, switch and server-command responses
 * feed their changes, services and clan changes back into the context, GameData and ClanData. Tick
 * schedulers are paused while switches and server round trips are pending, and the UI is locked
 * while commands are queued. Init must come first, then SetDefs before InitState, which starts the
 * session; Reset drops the queue and most subscribers.
 */
using System;
using System.Collections.Generic;
using Elravan.Common;
using Elravan.Gui;
using Elravan.Log;
using Elravan.Server;
using Elravan.SharedLogic;
using Rambo.Common;
using Rambo.Gui.Controllers;
using Rambo.Utils;
using lanvetor;
using lanvetor.rambo.defData;
using lanvetor.rambo.gameData;
using Elravan.Auth;
using System.Linq;
using Rambo.Services.ModelServices;
using Rambo.Services.ModelServices.Events;
using lanvetor.rambo.clanData;
using Rambo.Services.PendingManager;
using Rambo.Services.ViewServices;
using Rambo.Gui;
using Test.StateTools;

namespace Rambo.SharedLogic
{
    public class NativeSharedLogic : ServiceBase, ISharedLogic
    {
        /// <summary>
        /// One entry of a clanChanges payload, kept with its version so DoApplyClanChanges can sort
        /// the entries and compare each against Clan.version; HxChange holds the raw entry and is
        /// only used in the warning log.
        /// </summary>
        private class ClanChange
        {
            public int Version { get; set; }
            public haxe.root.Array Changes { get; set; }
            public object HxChange { get; set; }
        }
        /// <summary>
        /// Starts as an empty lambda rather than null so ApplyChanges and DoApplyClanChanges can
        /// invoke it without a null check; Reset restores the empty lambdas for the same reason.
        /// </summary>
        public event Action ApplyChangesStarted = () =>
        {
        };

        public event Action ApplyChangesCompleted = () =>
        {
        };

        /// <summary>
        /// Parsed definitions stored by SetDefs and handed to _context.init in InitState, so
        /// SetDefs has to run before InitState.
        /// </summary>
        private object _defData;
        private int _lastDefVersionLoaded = -1;
        private string[] _lastGroupsLoaded = new string[0];
        /// <summary>
        /// Single logic context behind commands, queries, switches and server change application;
        /// created once in the constructor with a logger tagged LOGIC.
        /// </summary>
        private readonly evtedor.Context _context;
        /// <summary>
        /// Assigned by Init and set to null by Reset; SessionId, SendBatch, Switch and the command
        /// paths use it without a null check, so Init must have run first.
        /// </summary>
        private ProcessingQueue _processingQueue;
        /// <summary>
        /// Map-tick pause taken in OnSwitchStarted; it is released only by SwitchToSelf or replaced
        /// at the next switch start, so after switching to another player's map, map ticks stay
        /// paused.
        /// </summary>
        private IDisposable _switchMapTicksPauseToken;
        /// <summary>
        /// Global-tick pause taken in OnSwitchStarted and released in ReleaseSwitchTask on either
        /// completion or error of the switch task.
        /// </summary>
        private IDisposable _switchGlobalTicksPauseToken;
        private readonly evtedor.client.ClientApi _api;
        /// <summary>
        /// Ids of services already applied, used to drop repeats both from server responses in
        /// UseServices and from client useServices commands in Execute; Reset empties it.
        /// </summary>
        private List<string> _usedServiceIds = new List<string>();

        public NativeSharedLogic()
        {
            // GetTime on this provider supplies the timestamps of client commands in DoExecute and
            // of server commands in GetServerCommandParams.
            TimeProvider = new TimeProvider();
            _context = new evtedor.Context(new LogicLogger(TagType.LOGIC));
            // Built on the same context, so the skill definitions and perk providers it returns
            // reflect the current logic state.
            _api = evtedor.client.ClientApi.create(_context);
            // Client commands go through Execute, which routes them via the processing queue
            // before they reach DoExecute.
            Commands = new GameCommandAPI((name, args, callback) => Execute(name, args, callback));
            Queries = new lanvetor.QueryAPI(new evtedor.client.Queries(_context));
            // Server commands go to ServerExecute, which sends them directly rather than executing
            // them in the local context first.
            ServerCommands = new ServerCommandAPI<ServerCommandTask>((name, args, callback) =>
                ServerExecute(name, args, callback));
        }

        /// <summary>
        /// Runs the base setup first, then shares Commands in the container so other services can
        /// resolve the same command API instance.
        /// </summary>
        public override void OnContainerSet()
        {
            base.OnContainerSet();
            ShareContainer(Commands);
        }

        public int Ver { get; set; }
        public string SessionId
        {
            get
            {
                return _processingQueue.SessionId;
            }
        }
        public event Action CommandExecuted;
        public event Action<string> CommandFailed;
        public event Action<ClanData> ClanChanged;
        public event Action<ServerCommandTask> ClanCommandExecute;
        public event Action<ServerCommandTask> ClanCommandComplete;
        public event Action<ServerCommandTask> ClanCommandError;
        public event Action<IProcessingTask> ProcessingQueueError;
        public event Action<ClanData, bool> ClanRemoved;
        public event Action<string> ClanCreateError;
        public event Action ClanRequestRejected;
        public event Action<int> ClanDonateLevelReached;
        public event Action<string> ClanJoined;
        public event Action<ChainEvent> ChainEventSpawned;
        public event Action<int> HeroAbilitiesChanged;
        public event Action<string, string> OfferGenerated; // arg = tier id, arg2 = slot id
        public event Action<string, string, int, int> NameChanged; // args: oldName, newName, renameCount, cost
        public event Action<int, string> OfferwallAwardReceived; // args: amount, currency
        public event Action<VideoRewardReceivedData> VideoRewardReceived; // args: details about video reward. Might be null
        public event Action<string> SubscriptionRenewed; 
        
        public event Action BatchChangesApplied;
        public event Action<string> ServiceUsed; // arg: service type
        public event Action<GameData> DataCreated;
        public event Action<GameData> DataInited;

        /// <summary>
        /// Both schedulers are looked up from ITickingService on every access; pausing both is how
        /// the class freezes timed logic during server round trips and switches.
        /// </summary>
        public ITickScheduler GlobalTicks { get { return Use<ITickingService>().Global; } }
        public ITickScheduler MapTicks { get { return Use<ITickingService>().Local; } }

        public TimeProvider TimeProvider { get; private set; }

        public GameCommandAPI Commands { get; private set; }
        public lanvetor.QueryAPI Queries { get; private set; }
        public evtedor.modules.maplayouts.MapLayoutQuerires MapLayoutQuerires { get { return _context.modules.mapLayouts.mapLayoutQuerires; } }

        public ServerCommandAPI<ServerCommandTask> ServerCommands { get; private set; }

        public DefData Defs { get; private set; }
        public GameData Data { get; private set; }
        public ClanData Clan { get; private set; }
        /// <summary>
        /// Snapshot taken through Queries just before a batch response is applied, so it holds the
        /// state as it was before that response's changes.
        /// </summary>
        public string SerializedStateBeforeLastBatch { get; private set; }

        /// <summary>
        /// Hooks the queue's switch, queued, complete and error events and gives Commands the same
        /// queue; call before InitState, Switch or any command.
        /// </summary>
        public void Init(ProcessingQueue processingQueue)
        {
            _processingQueue = processingQueue;
            _processingQueue.SwitchRoomTaskStarted += OnSwitchStarted;
            _processingQueue.CommandQueued += OnCommandQueued;
            _processingQueue.QueueComplete += OnQueueComplete;
            _processingQueue.ProcessingTaskError += OnQueueError;

            Commands.Init(_processingQueue);
        }

        private void OnQueueError(IProcessingTask task)
        {
            if (ProcessingQueueError != null)
            {
                ProcessingQueueError(task);
            }
        }

        /// <summary>
        /// Locks the UI with this instance as owner whenever a command enters the queue;
        /// OnQueueComplete releases that same lock.
        /// </summary>
        private void OnCommandQueued()
        {
            UiLockController.Lock(this);
        }

        private void OnQueueComplete()
        {
            UiLockController.Lock(this, false);
        }

        /// <summary>
        /// Keeps the parsed definitions for _context.init in InitState and wraps them as Defs, once
        /// their registry of def classes is set for the wrappers. The groups are the player's AB
        /// groups from the world response.
        /// </summary>
        public void SetDefs(object defsJson, string[] groups)
        {
            _defData = defsJson;
            _lastGroupsLoaded = groups;
            evtedor.CastTools.defTypeRegistry = haxe.lang.Runtime.getField(defsJson, "_defIdToDef", 1904399113, true);
            Defs = new DefData(defsJson);
        }

        /// <summary>
        /// Order matters: the context is initialised with state, the stored defs and the services,
        /// then Data wraps the same state object, DataCreated fires, and only after any initial
        /// services are used does StartSession run; the callback arrives once the session-start
        /// command completes.
        /// </summary>
        public void InitState(object stateHaxe, object servicesHaxe, string platform, Action callback)
        {
            var services = (haxe.root.Array)servicesHaxe;

            _context.init(stateHaxe, _defData, services);

            Data = new GameData(stateHaxe);
            if (DataCreated != null)
                DataCreated(Data);

            // Removing before adding keeps exactly one handler attached even when InitState runs
            // more than once on the same queue.
            _processingQueue.BatchTaskComplete -= OnBatchTaskComplete;
            _processingQueue.BatchTaskComplete += OnBatchTaskComplete;

            // Initial services are not filtered through _usedServiceIds; once the
            // UseInitialServices command finishes, OnServicesUsed records all of their ids so
            // later responses cannot apply them again.
            if (services.length > 0)
            {
                Commands.UseInitialServices(() =>
                    {
                        OnServicesUsed(services, true);
                        StartSession(callback);
                    });
            }
            else
            {
                StartSession(callback);
            }
        }

        /// <summary>
        /// Sends SessionStart with the device UTC offset rounded to whole hours but expressed in
        /// milliseconds, then raises DataInited and dispatches DataInitedEvent in the command
        /// callback before calling the caller's callback.
        /// </summary>
        private void StartSession(Action callback)
        {
            // Now and UtcNow are read separately, so the difference can be off by a few
            // milliseconds; the rounding below absorbs that.
            double offset = (DateTime.Now - DateTime.UtcNow).TotalMilliseconds;
            // Worked example: at UTC+5:45 the offset is 20,700,000 ms, divided by 3,600,000 gives
            // 5.75, RoundToInt gives 6, and the value sent is 21,600,000 ms.
            int offsetHours = (UnityEngine.Mathf.RoundToInt((float)(offset / 3600000f))) * 3600000;
            Commands.SessionStart(offsetHours, () => {
                if (DataInited != null)
                    DataInited(Data);
                Use<IEventDispatcher>().Dispatch(new DataInitedEvent());
                if (callback != null)
                    callback();
            });

            // DayChanged is attached once the session-start command is issued, not when it
            // completes; the remove-then-add keeps a single handler across repeated sessions.
            var ticks = Use<ITickingService>();
            ticks.DayChanged -= DayChanged;
            ticks.DayChanged += DayChanged;
        }

        /// <summary>
        /// Each day change from the ticking service issues NextDayStart with no callback.
        /// </summary>
        private void DayChanged()
        {
            Commands.NextDayStart(null);
        }

        /// <summary>
        /// Handles every completed batch: a null response is ignored; otherwise the state snapshot
        /// is saved first, then server changes, new services and clan changes are applied in that
        /// order before BatchChangesApplied fires.
        /// </summary>
        private void OnBatchTaskComplete(IProcessingTask task)
        {
            if (task.Response == null)
                return;

            SaveSerializedState();

            object changes;
            if (task.Response.TryGetValue("changes", out changes))
            {
                // The server's changes are applied to the context and the resulting change list is
                // dispatched into Data, wrapped in ApplyChangesStarted/Completed.
                ApplyChanges(changes);
            }
            object services;
            if (task.Response.TryGetValue("services", out services))
            {
                // The JsonFx object is written back to JSON so UseServices can parse it with
                // haxe.Json into haxe objects; ids are recorded as used.
                UseServices(JsonFx.Json.JsonWriter.Serialize(services), true);
            }
            object clanChanges;
            if (task.Response.TryGetValue("clanChanges", out clanChanges))
            {
                // Clan changes are handed to the queue through StartGenericTask rather than
                // applied inline.
                ApplyClanChanges(clanChanges);
            }
            
            if (BatchChangesApplied != null)
                BatchChangesApplied();
        }

        public void SaveSerializedState()
        {
            SerializedStateBeforeLastBatch = Queries.GetSerializedState();
        }

        /// <summary>
        /// Returns null if Init has not run or Reset has cleared the queue, so a caller that
        /// disposes the returned token has to allow for null.
        /// </summary>
        public IDisposable DisableBatchAutoSending(string reason)
        {
            return _processingQueue != null ? _processingQueue.DisableAutoSending(reason) : null;
        }

        public IProcessingTask SendBatch()
        {
            return _processingQueue.SendBatch();
        }

        /// <summary>
        /// Same as SendBatch but passes true to the queue, the same flag DoExecute uses when a
        /// server command must go out at once.
        /// </summary>
        public IProcessingTask SendBatchForce()
        {
            return _processingQueue.SendBatch(true);
        }

        /// <summary>
        /// The switch itself starts in the queue, which raises SwitchRoomTaskStarted and so
        /// OnSwitchStarted pauses ticks; the handlers attached here finish or undo that when the
        /// task ends.
        /// </summary>
        public IProcessingTask Switch(string mapId, bool isNpc)
        {
            var task = _processingQueue.SendSwitch(mapId, isNpc);

            task.Error += OnSwitchError;
            task.Complete += OnSwitchComplete;

            return task;
        }

        private void OnSwitchError(IProcessingTask task)
        {
            ReleaseSwitchTask(task);
        }

        /// <summary>
        /// The state belongs to the player exactly when it has no "owner" key; that choice selects
        /// switchToSelf or switchToOther and also decides whether the response's service ids are
        /// recorded as used.
        /// </summary>
        private void OnSwitchComplete(IProcessingTask task)
        {
            // The state is re-serialized to JSON so it can be parsed by haxe.Json into haxe
            // objects for the context.
            var stateJson = JsonFx.Json.JsonWriter.Serialize(task.Response["state"]);
            var own = !((Dictionary<string, object>)task.Response["state"]).ContainsKey("owner");
            if (own)
            {
                SwitchToSelf(stateJson);
            }
            else
            {
                SwitchToOther(stateJson);
            }

            if (task.Response.ContainsKey("services"))
            {
                UseServices(JsonFx.Json.JsonWriter.Serialize(task.Response["services"]), own);
            }

            // Handlers are detached and the global pause released before notifications are
            // processed.
            ReleaseSwitchTask(task);
            
            GameStateManager.UseNotifications(task);
        }

        /// <summary>
        /// Detaching both handlers means the task cannot call back into this class again; only the
        /// global pause is released here, the map pause is left to SwitchToSelf or the next switch.
        /// </summary>
        private void ReleaseSwitchTask(IProcessingTask task)
        {
            task.Complete -= OnSwitchComplete;
            task.Error -= OnSwitchError;
            if (_switchGlobalTicksPauseToken != null)
                _switchGlobalTicksPauseToken.Dispose();
            _switchGlobalTicksPauseToken = null;
        }
        
        /// <summary>
        /// Resumes map ticks before the new state's changes are dispatched; a missing token is only
        /// logged, and the switch still proceeds.
        /// </summary>
        private void SwitchToSelf(string stateJson)
        {
            if (_switchMapTicksPauseToken != null)
            {
                _switchMapTicksPauseToken.Dispose();
            }
            else
            {
                UnityEngine.Debug.LogError("Attention: switchMapTicksPauseToken is NULL somehow!");
            }
            
            _switchMapTicksPauseToken = null;
            // The context returns the changes that the switch produced, and those are dispatched
            // into Data like command changes.
            DispatchChanges(_context.switchToSelf(haxe.Json.parse(stateJson)));
        }

        private void SwitchToOther(string stateJson)
        {
            DispatchChanges(_context.switchToOther(haxe.Json.parse(stateJson)));
        }

        /// <summary>
        /// Drops services whose id is already used, then adds the rest to the context and sends the
        /// useServices command; when nothing remains it returns without touching the context.
        /// </summary>
        private void UseServices(string servicesJson, bool addServicesToUsed)
        {
            var services = (haxe.root.Array)haxe.Json.parse(servicesJson);
            // Walking backwards keeps indices of not-yet-visited entries valid after a removal:
            // with ids [a, b, c] and b used, i=2 keeps c, i=1 removes b, i=0 still finds a.
            for (var i = services.length - 1; i >= 0; i--)
            {
                var id = (string) haxe.root.Reflect.field(services[i], "id");
                if (_usedServiceIds.Contains(id))
                {
                    services.remove(services[i]);
                }
            }

            if (services.length <= 0)
                return;

            _context.addServices(services);
            Commands.UseServices(() => OnServicesUsed(services, addServicesToUsed));
        }

        /// <summary>
        /// Records the ids only when asked to, then raises ServiceUsed once per service with that
        /// service's "type" field.
        /// </summary>
        private void OnServicesUsed(haxe.root.Array services, bool addServicesToUsed)
        {
            if (addServicesToUsed)
            {
                for (var i = 0; i < services.length; i++)
                {
                    var id = (string) haxe.root.Reflect.field(services[i], "id");
                    _usedServiceIds.Add(id);
                }
            }

            for (var i = 0; i < services.length; i++)
            {
                if (ServiceUsed != null)
                {
                    var type = (string)haxe.root.Reflect.field(services[i], "type");
                    ServiceUsed(type);
                }
            }
        }

        public string GetBuildId()
        {
            return evtedor.Context.getBuildId();
        }

		/// <summary>
		/// useServices arguments get the same used-id filtering as UseServices before going to
		/// ExecuteServicesCommand; every other command goes to ExecuteCommand. Both receive
		/// DoExecute to run the command when the queue reaches it.
		/// </summary>
		private void Execute(string name, haxe.root.Array args, Action<object> callback)
        {
            if (name == "useServices")
            {
                for (var i = args.length - 1; i >= 0; i--)
                {
                    var id = (string)haxe.root.Reflect.field(args[i], "id");
                    if (_usedServiceIds.Contains(id))
                    {
                        args.remove(args[i]);
                    }
                }
                _processingQueue.ExecuteServicesCommand(name, args, callback, DoExecute);
            }
            else
            {
                _processingQueue.ExecuteCommand(name, args, callback, DoExecute);
            }
		}
	
		/// <summary>
		/// The command id is one past the last id stored in Data, so with lastCommandId 41 the
		/// command runs as 42. A throwing command is logged and reported through CommandFailed,
		/// adds no batch item and never calls the callback.
		/// </summary>
		private void DoExecute(string name, haxe.root.Array args, Action<object> callback)
        {
            var commandId = LastCommandId + 1;
            var now = TimeProvider.GetTime();
            Tracer.Log("Executing command " + name + " with args " + args + " and time " + now, TagType.PROCESSING_QUEUE);

            object result = null;
            var failed = false;
            try
            {
                result = _context.execute(commandId, now, name, args);
            }
            catch (Exception e)
            {
                failed = true;
                Tracer.LogException(e, TagType.LOGIC);
                if (CommandFailed != null)
                    CommandFailed(e.Message);
            }

            if (!failed)
            {
                // The batch item carries the same id, time, JSON arguments, result hash and change
                // description that the local run produced.
                _processingQueue.AddBatchItem(new BatchItem(commandId, now, name, haxe.Json.stringify(args),
                    Convert.ToInt32(haxe.root.Reflect.field(result, "hash")), (string) haxe.root.Reflect.field(result, "changesDescription")));

                // Dispatching the changes also reports whether any of them was an
                // ExecuteServerCommand change.
                var serverCommandExecuted = DispatchChanges((haxe.root.Array) haxe.root.Reflect.field(result, "changes"));

                if (CommandExecuted != null)
                    CommandExecuted();
            
                // Such a command cannot finish locally: both tick schedulers are paused, the UI
                // locked, and the batch force-sent; the callback runs only after that batch
                // completes, and on error only the pauses and the UI lock are released.
                if (serverCommandExecuted)
                {
                    Tracer.Log("Sending batch with a command that executed server command", TagType.PROCESSING_QUEUE);
                    var globalTicksToken = GlobalTicks.Pause();
                    var mapTicksToken = MapTicks.Pause();

                    OnClanCommandExecute(null);

                    _processingQueue.SendBatch(true, t =>
                    {
                        t.Complete += _ =>
                        {
                            globalTicksToken.Dispose();
                            mapTicksToken.Dispose();
                            callback(haxe.root.Reflect.field(result, "result"));
                            OnClanCommandComplete(null);
                        };
                        t.Error += _ =>
                        {
                            globalTicksToken.Dispose();
                            mapTicksToken.Dispose();
                            OnClanCommandError(null);
                        };
                    });
                }
                else
                {
                    callback(haxe.root.Reflect.field(result, "result"));
                }
            }
		}

        /// <summary>
        /// Locks the UI and raises ClanCommandExecute; OnClanCommandComplete and OnClanCommandError
        /// both release the lock. The task argument is null when the call comes from DoExecute.
        /// </summary>
        private void OnClanCommandExecute(ServerCommandTask task)
        {   
            UiLockController.Lock(this);
            
            if (ClanCommandExecute != null)
                ClanCommandExecute(task);
        }

        private void OnClanCommandComplete(ServerCommandTask task)
        {
            UiLockController.Lock(this, false);

            if (ClanCommandComplete != null)

                ClanCommandComplete(task);
        }

        private void OnClanCommandError(ServerCommandTask task)
        {
            UiLockController.Lock(this, false);
            
            if (ClanCommandError != null)
                ClanCommandError(task);
        }

        /// <summary>
        /// Turns the context's change list into Data updates: Set passes its new value, Delete
        /// passes null, service, stat and server-command changes are skipped, client events are
        /// routed, and any other tag throws, stopping the rest of the list. Returns whether an
        /// ExecuteServerCommand change was present.
        /// </summary>
        private bool DispatchChanges(haxe.root.Array changes)
		{
            bool isServerCommand = false;

            for (var i = 0; i < changes.length; i++)
            {
                var change = (evtedor.core.Change)changes[i];
                haxe.root.Array path;
                object newValue;
                switch (change.getTag())
                {
                    case "Set":
                        var setChange = (evtedor.core.Change_Set) change;
                        path = setChange.path;
                        newValue = setChange.newValue;
                        break;
                    case "Delete":
                        var deleteChange = (evtedor.core.Change_Delete) change;
                        path = deleteChange.path;
                        newValue = null;
                        break;
                    case "UseService":
                        continue;
                    case "CreateService":
                        continue;
                    case "Stat":
                        continue;
                    case "ExecuteServerCommand":
                        isServerCommand = true;
                        continue;
                    case "ClientEvent":
                        var clientEventChange = (evtedor.core.Change_ClientEvent) change;
                        ProcessClientEvent(clientEventChange.@event);
                        continue;
                    default:
                        throw new Exception("Invalid change");
                }

                // Pushing the path from its last element to its first leaves the first key on top:
                // ["heroes","h1","level"] pushes level, h1, heroes, so Pop yields heroes first.
                var keys = new Stack<string>(path.length);
                for (var ii = path.length; ii-- > 0; )
                {
                    keys.Push((string) path[ii]);
                }
                Data.Dispatch(keys, newValue);
            }
            return isServerCommand;
		}

        /// <summary>
        /// Throws if the global pause from the last switch is still held, meaning that switch has
        /// neither completed nor failed. The old map pause is released before Clear drops scheduled
        /// map ticks and a fresh pause is taken.
        /// </summary>
        private void OnSwitchStarted(IProcessingTask processingTask)
        {
			if (_switchGlobalTicksPauseToken != null)
                throw new Exception("Previous OnSwitchStarted global ticks pause tokens is still in place");
            if (_switchMapTicksPauseToken != null)
                _switchMapTicksPauseToken.Dispose();
            MapTicks.Clear();
            _switchMapTicksPauseToken = MapTicks.Pause();
            _switchGlobalTicksPauseToken = GlobalTicks.Pause();
        }

        /// <summary>
        /// Reads from Data, so it is only valid between InitState and Reset.
        /// </summary>
        private int LastCommandId
        {
            get { return Data.self.options.lastCommandId; }
        }

        /// <summary>
        /// Maps client events from the logic to the matching .NET events. Most cases cast and raise
        /// only when someone is subscribed, but ClanCreated and ClanRemoved update Clan regardless.
        /// Unknown tags are only logged, unlike unknown change tags in DispatchChanges, which
        /// throw.
        /// </summary>
        private void ProcessClientEvent(object data)
        {
            var clientEvent = (evtedor.client.ClientEvent)data;
            switch (clientEvent.getTag())
            {
                case "OfferGenerated":
                    {
                        if (OfferGenerated != null)
                        {
                            var offerGenerated = (evtedor.client.ClientEvent_OfferGenerated)clientEvent;
                            OfferGenerated(offerGenerated.tier, offerGenerated.slot);
                        }
                        break;
                    }
                case "ClanCreated":
                    {
                        var clanCreated = (evtedor.client.ClientEvent_ClanCreated)clientEvent;
                        // The cast to object selects the overload that wraps the raw clan in a
                        // ClanData.
                        SetClanData((object)clanCreated.clan);
                        if (ClanJoined != null && clanCreated.join)
                            ClanJoined(Clan.id);
                        break;
                    }
                case "ClanRemoved":
                    {
                        // The previous clan is captured before clearing so ClanRemoved handlers
                        // still receive the clan that was left.
                        var clanPrev = Clan;
                        SetClanData((ClanData)null);
                        if (ClanRemoved != null)
                        {
                            var clanRemoved = (evtedor.client.ClientEvent_ClanRemoved)clientEvent;
                            ClanRemoved(clanPrev, clanRemoved.kicked);
                        }
                        break;
                    }
                case "ClanCreateError":
                    {
                        if (ClanCreateError != null)
                        {
                            var clanCreateError = (evtedor.client.ClientEvent_ClanCreateError)clientEvent;
                            ClanCreateError(clanCreateError.error);
                        }
                        break;
                    }
                case "ClanRequestRejected":
                    {
                        if (ClanRequestRejected != null)
                        {
                            ClanRequestRejected();
                        }
                        break;
                    }
                case "ClanDonateLevelReached":
                    {
                        if (ClanDonateLevelReached != null)
                        {
                            var clanDonateLevelReached = (evtedor.client.ClientEvent_ClanDonateLevelReached)clientEvent;
                            ClanDonateLevelReached(clanDonateLevelReached.level);
                        }
                        break;
                    } 
                case "NameChanged":
                    {
                        if (NameChanged != null)
                        {
                            var nameChanged = (evtedor.client.ClientEvent_NameChanged)clientEvent;
                            NameChanged(nameChanged.oldName, nameChanged.newName, nameChanged.renameCount, nameChanged.cost);
                        }
                        break;
                    }
                case "NpcChainSpawned":
                    {
                        if (ChainEventSpawned != null)
                        {
                            var chainEventSpawned = (evtedor.client.ClientEvent_NpcChainSpawned) clientEvent;
                            var chainEvent = new ChainEvent(chainEventSpawned.@event);
                            ChainEventSpawned(chainEvent);
                        }
                        break;
                    }
                case "HeroAbilitiesChanged":
                    {
                        if (HeroAbilitiesChanged != null)
                        {
                            var heroAbilitiesChanged = (evtedor.client.ClientEvent_HeroAbilitiesChanged) clientEvent;
                            HeroAbilitiesChanged(heroAbilitiesChanged.heroId);
                        }
                        break;
                    }
                case "OfferwallAwardReceived":
                    {
                        if (OfferwallAwardReceived != null)
                        {
                            var awardData = (evtedor.client.ClientEvent_OfferwallAwardReceived)clientEvent;
                            OfferwallAwardReceived(awardData.amount, awardData.currency);
                        }
                        break;
                    }
                case "VideoRewardReceived":
                    {
                        if (VideoRewardReceived != null)
                        {
                            var videoRewardEvent = (evtedor.client.ClientEvent_VideoRewardReceived)clientEvent;
                            var videoRewardReceivedData = videoRewardEvent.videoRewardReceivedData;
                            VideoRewardReceivedData videoRewardReceivedDataWrapper = null;
                            if (videoRewardReceivedData != null)
                            {
                                videoRewardReceivedDataWrapper = new VideoRewardReceivedData(videoRewardReceivedData);
                            }
                            VideoRewardReceived(videoRewardReceivedDataWrapper);
                        }
                        break;
                    }
                // Hero ids arrive as untyped values and are converted by parsing their string
                // form; a null list yields an empty one.
                case "DefenceHeroesRemoved":
                    var parms = (evtedor.client.ClientEvent_DefenceHeroesRemoved) clientEvent;
                    var removedHeroes = parms.removedHeroes;
                    List<int> removedHeroesList = new List<int>();
                    if (removedHeroes != null)
                    {
                        for (int i = 0; i < removedHeroes.length; ++i)
                        {
                            removedHeroesList.Add(int.Parse(removedHeroes[i].ToString()));
                        }
                    }
                    // The dialog is deferred until the pending manager reports Idle, so it appears
                    // only after the current activity settles.
                    Use<IPendingManager>().Await(PendingEvent.Idle, () =>
                    {
                        var dialog = Use<IGuiManager>().ShowDialog<HeroRemovedDialog>();
                        dialog.Init(removedHeroesList, parms.reasonText);
                    });
                    break;
                case "SubscriptionRenewed":
                {
                    var subscriptionRenewed = (evtedor.client.ClientEvent_SubscriptionRenewed) clientEvent;
                    if (SubscriptionRenewed != null)
                    {
                        SubscriptionRenewed(subscriptionRenewed.productId);
                    }
                    break;
                }
                default:
                    Tracer.LogWarning("Unknown client event " + clientEvent, TagType.PROCESSING_QUEUE);
                    break;
            }
        }

        public evtedor.battle.skills.SkillDef GetBattleHeroSkillDef(string skillId)
        {
            return _api.getBattleHeroSkillDef(skillId);
        }

        #region Server command handling

        /// <summary>
        /// Raises ClanChanged on every call, including when the clan is cleared to null.
        /// </summary>
        public void SetClanData(ClanData clanData)
        {
            Clan = clanData;
            if (ClanChanged != null)
                ClanChanged(Clan);
        }

        /// <summary>
        /// Null maps to null, so clearing through either overload behaves the same.
        /// </summary>
        public void SetClanData(object clanData)
        {
            SetClanData(clanData == null ? null : new ClanData(clanData));
        }

        /// <summary>
        /// Sends the command with GetServerCommandParams to obtain its id and time; the setup
        /// callback pauses both tick schedulers until the task ends. task is declared before the
        /// call so the handlers, which run later, can read its Response.
        /// </summary>
        private ServerCommandTask ServerExecute(string name, haxe.root.Array args, Action<object> callback)
        {
            ServerCommandTask task = null;
            task = _processingQueue.SendServerCommand(GetServerCommandParams, name, haxe.Json.stringify(args),
                t => 
                {
                    var globalTicksToken = GlobalTicks.Pause();
                    var mapTicksToken = MapTicks.Pause();
                    var unpauseTicks = new Action(() =>
                        {
                            globalTicksToken.Dispose();
                            mapTicksToken.Dispose();
                        });
                    // After resuming ticks, the remaining work runs as a queue task; a
                    // clanStateVersion above the local one (response 12 against Clan.version 10)
                    // opens the reload dialog, yet completion and the callback still follow.
                    t.Complete += _ =>
                        {
                            unpauseTicks();
                            _processingQueue.StartGenericTask(cb =>
                                {
                                    object clanStateVersionObj;
                                    if (Clan != null && task.Response.TryGetValue("clanStateVersion", out clanStateVersionObj) &&
                                        (int)clanStateVersionObj > Clan.version)
                                    {
                                        GameStateManager.ReloadAppDialog(new ComplexErrorCode(Rambo.Utils.GameErrorCode.ClanStateVersionError), true);
                                    }

                                    OnClanCommandComplete(task);

                                    if (callback != null)
                                    {
                                        object result;
                                        if (!task.Response.TryGetValue("result", out result))
                                            result = null;
                                        // The result is re-serialized and parsed with haxe.Json so
                                        // the callback receives haxe objects, the same form
                                        // command results have.
                                        callback(haxe.Json.parse(JsonFx.Json.JsonWriter.Serialize(result)));
                                    }

                                    cb();
                                });
                        };
                    // On error the ticks resume and any clanChanges in the response are applied at
                    // once rather than queued, before ClanCommandError is raised.
                    t.Error += _ =>
                        {
                            unpauseTicks();
                            object clanChanges;
                            if (task.Response != null && task.Response.TryGetValue("clanChanges", out clanChanges))
                            {
                                DoApplyClanChanges(clanChanges);
                            }
                            OnClanCommandError(task);
                        };
                });
            OnClanCommandExecute(task);

            return task;
        }

        /// <summary>
        /// Uses the same id rule as DoExecute: one past Data's lastCommandId, stamped with the
        /// current provider time.
        /// </summary>
        private void GetServerCommandParams(out int commandId, out long commandTime)
        {
            commandId = LastCommandId + 1;
            commandTime = TimeProvider.GetTime();
        }

        /// <summary>
        /// The JSON round trip turns the JsonFx payload into a haxe array; the context applies it
        /// and returns the change list to dispatch into Data.
        /// </summary>
        private void ApplyChanges(object changes)
        {
            ApplyChangesStarted();
            var hxChanges = _context.applyChanges((haxe.root.Array)haxe.Json.parse(JsonFx.Json.JsonWriter.Serialize(changes)));
            DispatchChanges(hxChanges);
            ApplyChangesCompleted();
        }

        private void ApplyClanChanges(object clanChanges)
        {
            _processingQueue.StartGenericTask(cb =>
                {
                    DoApplyClanChanges(clanChanges);
                    cb();
                });
        }

        /// <summary>
        /// Does nothing, not even ApplyChangesStarted, while there is no clan. Entries are sorted
        /// by version; older ones are skipped with a warning, a newer one opens the reload dialog
        /// and returns without ApplyChangesCompleted, and equal ones are dispatched into Clan by
        /// path.
        /// </summary>
        private void DoApplyClanChanges(object clanChanges)
        {
            if (Clan == null)
                return;

            ApplyChangesStarted();

            var hxChanges = (haxe.root.Array) haxe.Json.parse(JsonFx.Json.JsonWriter.Serialize(clanChanges));
            var list = new List<ClanChange>();
            for (var i = 0; i < hxChanges.length; i++)
            {
                var c = hxChanges[i];
                list.Add(new ClanChange
                {
                    HxChange = c,
                    Version = (int) haxe.root.Reflect.field(c, "version"),
                    Changes = (haxe.root.Array) haxe.root.Reflect.field(c, "changes")
                });
            }
            // With Clan.version 5 and entries [6,5,4], sorting gives [4,5,6]: 4 is skipped, 5 is
            // applied, and 6 is then compared to whatever version Clan holds after 5's changes.
            list.Sort((c1, c2) => c1.Version.CompareTo(c2.Version));
            foreach (var clanChange in list)
            {
                if (Clan.version > clanChange.Version)
                {
                    Tracer.LogWarning("Got clan change for lower version. Clan.version=" + Clan.version + ", change=" + clanChange.HxChange, TagType.PROCESSING_QUEUE);
                    continue;
                }
                if (Clan.version < clanChange.Version)
                {
                    GameStateManager.ReloadAppDialog(new ComplexErrorCode(Rambo.Utils.GameErrorCode.ClanStateVersionError), true);
                    return;
                }

                var changes = clanChange.Changes;
                for (var i = 0; i < changes.length; i++)
                {
                    var change = changes[i];
                    var path = (haxe.root.Array) haxe.root.Reflect.field(change, "path");
                    var newValue = haxe.root.Reflect.field(change, "value");
                    var keys = new Stack<string>(path.length);
                    for (var ii = path.length; ii-- > 0; )
                    {
                        keys.Push((string) path[ii]);
                    }
                    Clan.Dispatch(keys, newValue);
                }
            }

            ApplyChangesCompleted();
        }
        #endregion

        #region Dispose

        /// <summary>
        /// Detaches the day-change handler from the ticking service, then runs Reset to drop the
        /// queue and subscribers.
        /// </summary>
        protected override void OnDispose()
        {
            base.OnDispose();
            
            Use<ITickingService>().DayChanged -= DayChanged;
            Reset();
        }

        public evtedor.modules.perks.IPerksProvider GetTargetPerkProvider()
        {
            return _api.getTargetPerkProvider();
        }

        public evtedor.modules.perks.IPerksProvider GetSelfPerkProvider()
        {
            return _api.getSelfPerkProvider();
        }

        /// <summary>
        /// Converts each inner dictionary into a haxe DynamicObject, then the outer map, so the
        /// context receives nested dynamic objects; a null map is passed straight through as null.
        /// </summary>
        public evtedor.modules.perks.IPerksProvider GetClanPerkProvider(Dictionary<string, Dictionary<string, int>> trees)
        {
            if (trees == null)
            {
                return _api.getClanPerkProvider(null);
            }
            var trs = trees.Select(kvp => new KeyValuePair<string, haxe.lang.DynamicObject>(kvp.Key, kvp.Value.DicToDynObj())).ToDictionary(kvp => kvp.Key, kvp => kvp.Value);
            var dyn = trs.DicToDynObj<haxe.lang.DynamicObject>();
            return _api.getClanPerkProvider(dyn);
        }

        public evtedor.modules.perks.IPerksProvider GetEmptyPerkProvider()
        {
            return evtedor.modules.perks.EmptyPerkProvider.instance;
        }
        
        /// <summary>
        /// Unhooks and disposes the queue, clears the subscribers listed below, drops Data and
        /// forgets used service ids so a later session can apply them again. ApplyChangesStarted
        /// and ApplyChangesCompleted are reset to empty lambdas, not null, because they are invoked
        /// without null checks.
        /// </summary>
        public void Reset()
        {
            if (_processingQueue != null)
            {
                _processingQueue.CommandQueued -= OnCommandQueued;
                _processingQueue.QueueComplete -= OnQueueComplete;
                _processingQueue.ProcessingTaskError -= OnQueueError;
                _processingQueue.SwitchRoomTaskStarted -= OnSwitchStarted;
                _processingQueue.SwitchRoomTaskComplete -= OnSwitchComplete;
                _processingQueue.Dispose();
                _processingQueue = null;
            }

            ProcessingQueueError = null;
            DataInited = null;
            CommandFailed  = null;
            ClanChanged = null;
            ClanCommandExecute = null;
            ClanCommandComplete = null;
            ClanCommandError = null;
            ClanRemoved = null;
            ClanCreateError = null;
            ClanRequestRejected = null;
            ClanDonateLevelReached = null;
            ClanJoined = null;
            ChainEventSpawned = null;
            HeroAbilitiesChanged = null;
            OfferGenerated = null;
            NameChanged = null;
            OfferwallAwardReceived = null;
            VideoRewardReceived = null;
            BatchChangesApplied = null;
            ServiceUsed = null;
            DataCreated = null;
            SubscriptionRenewed = null;
            
            Data = null;

            ApplyChangesStarted  = () => { };
            ApplyChangesCompleted = () => { };

            _usedServiceIds.Clear();
        }
        #endregion

        /// <summary>
        /// Adapts the logic's Logger interface to Tracer, writing every trace message under the tag
        /// fixed at construction.
        /// </summary>
        public class LogicLogger : evtedor.core.Logger
        {
            private readonly Elravan.Log.TagType _tag;

            public LogicLogger(Elravan.Log.TagType tag)
            {
                _tag = tag;
            }

            public void trace(string msg)
            {
                Elravan.Log.Tracer.Log(msg, _tag);
            }
        }
    }
}
