/*
 * Base for a processing module that gets platform-specific options when it is created and runs its
 * RunProcess under a state machine. Every Run and RunAsync overload ends in the same RunAsync
 * body, which calls RunProcess directly and waits for its result. Completed, canceled or failed
 * modules are reset to an initialized state before they run again. A second run while one is in
 * progress is rejected. A successful result is registered with the OnionContainer together with
 * the module's Info and Options.
 */
using System;

using Quest.Schema.Common.Interfaces.Actions.Layers;
using Quest.Schema.Common.Interfaces.OnionMechanism;
using Quest.Schema.Common.Interfaces.Options;
using Quest.Shared;
using Quest.Shared.Processing;

namespace Quest.Schema.Common.OnionMechanism.Modules
{
    public abstract class Module
    {
        private bool m_lastResult;
        private Exception m_lastResultException;
        private readonly ProviderPlatforms m_platform;
        private readonly OptionsStorage m_options;

        #region Options members

        public abstract ModuleInfo Info { get; }

        protected abstract LayerList RunProcess(ICallBack callback, OnionContainer container);

        protected Module(ProviderPlatforms platform)
        {
            m_platform = platform;
            // Options are generated once for the module's platform, and SetInitializeState then
            // compares them with the defaults.
            m_options= Info.GenerateOptions(platform);
            SetInitializeState();
        }

        public ProviderPlatforms Platform { get { return m_platform; } }
        public bool HasOptions { get { return Info.HasOptions; } }
        public OptionsStorage Options { get { return m_options; } }

        #endregion

        #region Process
        public ModuleStates State { get; internal set; }

        protected bool LastResult
        {
            get { return m_lastResult; }
        }

        protected Exception LastResultException
        {
            get { return m_lastResultException; }
        }

        public void Run(OnionContainer container)
        {
            Run(null, container);
        }

        public void Run(ICallBack callback,OnionContainer container)
        {
            RunAsync(callback, container);
        }

        public void RunAsync(OnionContainer container)
        {
            RunAsync(null, container);
        }

        public void RunAsync(ICallBack callback, OnionContainer container, params object[] args)
        {
            switch (State)
            {
                case ModuleStates.Running:
                    throw new ApplicationException("Module process is already running");

                case ModuleStates.Completed:
                case ModuleStates.Canceled:
                case ModuleStates.ExceptionOccurred:
                    // Resetting picks DefaultInitialized or Initialized from the current options,
                    // and the goto then starts the run.
                    SetInitializeState();
                    goto case ModuleStates.DefaultInitialized;

                case ModuleStates.DefaultInitialized:
                case ModuleStates.Initialized:
                    // Passed by ref so InitCallBack may replace the callback before it is used
                    // below.
                    CallBack.InitCallBack(ref callback);
                    State = ModuleStates.Running;
                    LayerList result;
                    try
                    {
                        result = RunProcess(callback,container);
                    }
                    catch (Exception ex)
                    {
                        State = ModuleStates.ExceptionOccurred;
                        // State stays ExceptionOccurred, EndProcess is not called, and the
                        // original exception is wrapped in CallStackSaverException.
                        throw new CallStackSaverException(ex);
                    }
                    // On abort, any result is discarded and nothing is added to the container.
                    if (callback.IsAborted)
                    {
                        State = ModuleStates.Canceled;
                        result = null;
                    }
                    else
                    {
                        // Set before the null check so that a thrown null-result error leaves the
                        // module in ExceptionOccurred rather than Running.
                        State = ModuleStates.ExceptionOccurred;
                        if (ReferenceEquals(result, null))
                            throw new ApplicationException("Result of module's process is null");

                        State=ModuleStates.Completed;
                        container.AddModule(Info, Options,result);
                    }

                    // Called after both cancel and success, but not after an exception from
                    // RunProcess.
                    callback.EndProcess();
                    break;
                default:
                    throw new ApplicationException("Unknown module state");
            }
        }


        #endregion

        internal void SetInitializeState()
        {
            // Example: if the options still equal the defaults, the state becomes
            // DefaultInitialized; any changed option gives Initialized.
            State = Info.IsOptionsDefault(m_options) ? ModuleStates.DefaultInitialized : ModuleStates.Initialized;
        }
    }
}
