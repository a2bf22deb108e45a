/*
 * Drives a burette dispense test as a step machine over BuretteTestStep. Completion events from
 * the burette and the sampler push it forward. ExecuteStep starts the action for the current step.
 * The handlers call ExecuteNextStep, which moves to the next enum value and calls ExecuteStep
 * again, so the sequence follows the enum's declared order. Steps that need no hardware advance at
 * once through that same recursive call. PurgeAll runs its own initial sequence, and the burette
 * handler drives it while _purgeAll is set. The public static flags are shared by all instances
 * and can be read from outside.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using Embedded_FinalTest;
using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    public class VolumeDispenseWorker
    {
        private  bool _loopAgain;
        public readonly ILogger _logger;
        private readonly BalanceSerial _balance;
        private IBurette _burette;
        private BuretteTestStep _buretteTestStep;
        public static bool EndOfTest = false;
        public static bool PurgeCompleted = false;
        private readonly bool _samplerReady;
        private readonly SamplerSerial _sampler;
        private readonly ToutatisInstrument _instrument;
        private SyringeId _syringeId;
        private SyringeVolume _volume;
        private ISmartProbeConnector _smartProbeConnector;
        private SyringeTestMode _testMode;
        private double _initVolumeToBeDelivered;
        public static List<string> DispensedVolumeList;
        private bool _purgeAll;

        /// <summary>
        /// The sampler and balance are created here, not passed in. If sampler identification
        /// fails, _samplerReady stays false and every later sampler move is skipped.
        /// </summary>
        public VolumeDispenseWorker(ILogger logger, IBurette burette, ToutatisInstrument instrument, ISmartProbeConnector smartProbes)
        {
            _logger = logger;
            SamplerSerial sampler = new SamplerSerial();
            BalanceSerial balance = new BalanceSerial();
            // Starting at PurgeSyringes makes the first PurgeAll call run a purge.
            _buretteTestStep = BuretteTestStep.PurgeSyringes;

            _samplerReady = false;
            _burette = burette;
            _sampler = sampler;
            _balance = balance;
            _smartProbeConnector = smartProbes;
            _instrument = instrument;
            
            if (!_sampler.IdentificationSampler())
            {
                return;
            }
            _samplerReady = true;
            _sampler.SetTravel(1600);
            _sampler.MoveToTop();
        }

        /// <summary>
        /// Replaces the burette and connector, rewinds to the purge step and subscribes both
        /// completion handlers.
        /// </summary>
        public void InitializeProbes(IBurette burette, ISmartProbeConnector smartProbeConnector)
        {
            _burette = burette;
            _smartProbeConnector = smartProbeConnector;
            _buretteTestStep = BuretteTestStep.PurgeSyringes;
            

            _burette.OperationCompleted += BuretteOperationCompletedHandler;
            if (_samplerReady)
            {
                _sampler.OperationCompleted+=SamplerOperationCompletedHandler;    
            }
        }

        /// <summary>
        /// Hardware steps start a burette action and return, then wait for
        /// BuretteOperationCompletedHandler to advance the step and call back in. The sampler and
        /// tare steps only set the next step and loop round straight away.
        /// </summary>
        public void PurgeAll(SyringeId syringeId)
        {
            
            while (true)
            {
                _syringeId = syringeId;
                // A tenth of the syringe size, for example 1 for a size of 10.
                _initVolumeToBeDelivered = (_burette.GetSyringeSize(_syringeId)*10)/100;
                switch (_buretteTestStep)
                {
                    case BuretteTestStep.PurgeSyringes:
                        // Must be set before the purge starts, so the completion event takes the
                        // purge branch of the handler.
                        _purgeAll = true;  
                        _burette.PurgeOne(_syringeId);
                        _logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture,"Purge of the system completed"),
                        "Balance");
                        return;
                    case BuretteTestStep.FillInit:
                        _burette.Fill();
                        _logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture,"Deliver of initial volume completed"),
                        "Balance");
                        return;
                    case BuretteTestStep.DeliverInit:
                        _burette.Deliver(syringeId, _initVolumeToBeDelivered);
                        // Only the whole part is sent to the balance, for example 2.7 becomes "2".
                        string volumeToSend = string.Format("{0}", (int)_initVolumeToBeDelivered);
                        _balance.SendDebugMeassage(volumeToSend);
                        _logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture,"Deliver of initial volume completed"),
                        "Balance");
                        return;
                    case BuretteTestStep.SamplerBottomInit:
                        if (_samplerReady)
                        {
                            _sampler.MoveToBottom();    
                        }
                        _buretteTestStep = BuretteTestStep.SamplerTopInit;
                        _logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture,"Removing of drop in completed."),
                        "Balance");
                        break;
                    case BuretteTestStep.SamplerTopInit:
                        if (_samplerReady)
                        {
                            _sampler.MoveToTop();    
                        }

                        _buretteTestStep = BuretteTestStep.BalanceTare;
                        break;
                    case BuretteTestStep.BalanceTare:
                        _buretteTestStep = BuretteTestStep.FillInit;
                        break;
                    // Any step outside the purge sequence ends the call and starts nothing.
                    default:
                        return;
                }
                
            }
            
        }

       

        /// <summary>
        /// The arguments are stored so that ExecuteNextStep and StopExecution can repeat the call
        /// with the same syringe, volume and mode.
        /// </summary>
        public void ExecuteStep(SyringeId syringeId, SyringeVolume volume, SyringeTestMode syringeTestMode)
        {
            _volume = volume;
            _syringeId = syringeId;
            _testMode = syringeTestMode;
            _initVolumeToBeDelivered = (_burette.GetSyringeSize(_syringeId)*10)/100;
            

            // Removing before adding means repeated calls, including the recursive ones through
            // ExecuteNextStep, do not stack extra subscriptions.
            _burette.OperationCompleted -= BuretteOperationCompletedHandler;
            _burette.OperationCompleted += BuretteOperationCompletedHandler;
            if (_samplerReady)
            {
                _sampler.OperationCompleted -= SamplerOperationCompletedHandler;
                _sampler.OperationCompleted += SamplerOperationCompletedHandler;   
            }
            // Repeats only if the burette handler set _loopAgain during the pass; each pass clears
            // it first.
            do
            {
                _loopAgain = false;
                EndOfTest = false;
                switch (_buretteTestStep)
                {
                    case BuretteTestStep.Deliver:
                        _burette.Deliver(syringeId, volume.Value);
                        _logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture, "Volume delivered:{0}", volume.Value),
                        "Balance");
                        break;
                    case BuretteTestStep.SamplerBottom:
                        if (_samplerReady)
                        {
                            _sampler.MoveToBottom();    
                        }
                        else
                        {
                            // Without a sampler no completion event will come, so the step is
                            // advanced here instead.
                            ExecuteNextStep();
                        }
                        break;
                    case BuretteTestStep.SamplerTop:
                        if (_samplerReady)
                        {
                            _sampler.MoveToTop();    
                        }
                        else
                        {
                            ExecuteNextStep();    
                        }
                        
                        break;
                    // ReadWeight and Computation start no action here and only advance.
                    case BuretteTestStep.ReadWeight:
                        ExecuteNextStep();
                        break;
                    case BuretteTestStep.Fill:
                        _burette.Fill();
                        break;
                    case BuretteTestStep.Computation:
                        ExecuteNextStep();
                        break;
                    // Steps not listed in this switch, such as the purge steps, do nothing here.
                    case BuretteTestStep.End:
                        if (_samplerReady)
                        {
                            _sampler.OperationCompleted -= SamplerOperationCompletedHandler;    
                        }
                        
                        EndOfTest = true;
                        // Rewinding to Deliver lets the next ExecuteStep start a new dispense. The
                        // burette handler stays subscribed until it sees EndOfTest.
                        _buretteTestStep = BuretteTestStep.Deliver;
                        _logger.Log(LoggerSeverity.Information, string.Format(CultureInfo.InvariantCulture, "Dispnese of volume completed"),
                        "Balance");
                        break;
                }
            } while (_loopAgain);
        }

        /// <summary>
        /// Outside a purge, a completion that arrives while the burette is not Idle is ignored
        /// after a 200 ms pause on the event's thread. The step then waits for another event.
        /// </summary>
        private void BuretteOperationCompletedHandler(object sender, EventArgs e)
        {
            if (!_purgeAll)
            {
                if (_burette.State != BuretteState.Idle)
                {
                    Thread.Sleep(200);
                    return;
                }

                if (!EndOfTest)
                {
                    _loopAgain = true;
                    ExecuteNextStep();
                }
                else
                {
                    // On the first completion after End, the handler rewinds the step and
                    // unsubscribes itself.
                    _loopAgain = false;
                    _buretteTestStep = BuretteTestStep.Deliver;
                    _burette.OperationCompleted -= BuretteOperationCompletedHandler;
                }
            }
            else
            {
                // In a purge, each burette completion moves to the next enum value and re-enters
                // PurgeAll. Reaching FillInit ends the purge and sets PurgeCompleted.
                if (_buretteTestStep != BuretteTestStep.FillInit)
                {
                    _buretteTestStep += 1;
                    PurgeAll(_syringeId);
                }
                else
                {
                    PurgeCompleted = true;
                    _purgeAll = false;
                    _buretteTestStep = BuretteTestStep.Deliver;
                }
            }
            
        }

        /// <summary>
        /// Any sampler completion advances the step, whichever move caused it.
        /// </summary>
        private void SamplerOperationCompletedHandler(object sender, EventArgs e)
        {
            ExecuteNextStep();
        }

        /// <summary>
        /// The recursion deepens by one for each step that advances at once without hardware.
        /// </summary>
        public void ExecuteNextStep()
        {
            _buretteTestStep += 1;
            ExecuteStep(_syringeId, _volume, _testMode);
        }

        /// <summary>
        /// Stops the burette and jumps to End, so the test closes and the step rewinds to Deliver.
        /// </summary>
        public void StopExecution()
        {
            _burette.StopOperation();
            _buretteTestStep = BuretteTestStep.End;
            ExecuteStep(_syringeId, _volume, _testMode);
        }
    }


}
