/*
 * Builds one Pump per installed pump from PumpsParameters, each with its own PumpDriver, and keys
 * them by PumpId in a dictionary that does not change after construction. Start and stop calls
 * look the pump up and return false for any id that is not installed, while the all-pumps calls
 * loop over every entry. Each pump's PumpingElapsed event is caught and raised again from the
 * container with the pump's id, so callers subscribe once here. Started state lives in the pumps;
 * the container only reads it.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Common.Data;
    using Common.Services;
    using ElriLix.Geneva.WinCE.Tools;

    /// <summary>
    /// Pumps container driver.
    /// </summary>
    public class PumpsContainer : IPumpsContainer
    {
        private const string ClassName = "PumpsContainer";
        /// <summary>
        /// Holds only installed pumps; for every lookup below, a PumpId missing here means "not
        /// installed".
        /// </summary>
        private readonly Dictionary<PumpId, IPump> _pumpDictionary;

        /// <summary>
        /// Initializes a new instance of the PumpsContainer class.
        /// </summary>
        /// <param name="pumpsParameters">model.</param>
        /// <param name="logger">logger.</param>
        public PumpsContainer(PumpsParameters pumpsParameters, ILogger logger)
        {
            logger.Log(LoggerSeverity.Notice, ClassName, "CTOR");
            _pumpDictionary = new Dictionary<PumpId, IPump>();

            if (pumpsParameters.NumberOneInstalled)
            {
                _pumpDictionary.Add(PumpId.One, new Pump(new PumpDriver(), PumpId.One, logger));
            }

            // NumberTwo needs NumberOne. For example, NumberOne false with NumberTwo true throws
            // NotSupportedException, while true/true/false gives two pumps and a Count of 2.
            // External has no such dependency.
            if (pumpsParameters.NumberTwoInstalled)
            {
                if (!pumpsParameters.NumberOneInstalled)
                {
                    throw new NotSupportedException("Impossible pump configuration");
                }

                _pumpDictionary.Add(PumpId.Two, new Pump(new PumpDriver(), PumpId.Two, logger));
            }

            if (pumpsParameters.ExternalInstalled)
            {
                _pumpDictionary.Add(PumpId.External, new Pump(new PumpDriver(), PumpId.External, logger));
            }

            // events handling
            foreach (var pump in _pumpDictionary)
            {
                // Every pump shares this one handler; the sender tells them apart.
                pump.Value.PumpingElapsed += this.PumpingElapsedHandler;
            }
        }

        /// <summary>
        /// Finalizes an instance of the PumpsContainer class.
        /// </summary>
        ~PumpsContainer()
        {
            // event unsubscribe
            foreach (var pump in _pumpDictionary)
            {
                pump.Value.PumpingElapsed -= this.PumpingElapsedHandler;
            }
        }

        /// <summary>
        /// Start pump.
        /// </summary>
        /// <param name="pumpId">pump identifier.</param>
        /// <returns>true if pump is started, false otherwise.</returns>
        public bool StartPump(PumpId pumpId)
        {
            IPump pump;
            // TryGetValue keeps an unknown id from throwing and turns it into a false result
            // instead.
            if (!_pumpDictionary.TryGetValue(pumpId, out pump))
            {
                return false;
            }
            return pump.Start();
        }

        /// <summary>
        /// Start pump during a defined time.
        /// </summary>
        /// <param name="pumpId">pump identifier.</param>
        /// <param name="seconds">pump running duration.</param>
        /// <returns>true if pump is started, false otherwise.</returns>
        public bool StartPump(PumpId pumpId, double seconds)
        {
            IPump pump;
            if (!_pumpDictionary.TryGetValue(pumpId, out pump))
            {
                return false;
            }

            return pump.Start(seconds);
        }

        /// <summary>
        /// Start all pumps.
        /// </summary>
        /// <returns>true if pumps are started, false otherwise.</returns>
        public bool StartAllPumps()
        {
            // With no pumps installed nothing can start, so false is returned rather than the true
            // the loop below would leave.
            if (this.Count == 0)
            {
                return false;
            }

            bool anyStarted = true;
            foreach (var pump in _pumpDictionary)
            {
                // The non-short-circuit &= still calls Start on every pump after one fails. The
                // result is true only if all of them started.
                anyStarted &= pump.Value.Start();
            }
            return anyStarted;
        }

        /// <summary>
        /// Stop pump.
        /// </summary>
        /// <param name="pumpId">pump identifier.</param>
        /// <returns>true if pump is stopped, false otherwise.</returns>
        public bool StopPump(PumpId pumpId)
        {
            IPump pump;
            if (!_pumpDictionary.TryGetValue(pumpId, out pump))
            {
                return false;
            }
            return pump.Stop();
        }

        /// <summary>
        /// Stop all pumps.
        /// </summary>
        /// <returns>true if pumps are stopped, false otherwise.</returns>
        public bool StopAllPumps()
        {
            // There is no count check here, so with no pumps installed this returns true. The same
            // &= rule as in StartAllPumps applies: every pump is stopped, and one false makes the
            // result false.
            bool anyStopped = true;
            foreach (var pump in _pumpDictionary)
            {
                anyStopped &= pump.Value.Stop();
            }

            return anyStopped;
        }

        /// <summary>
        /// Pump count.
        /// </summary>
        public int Count
        {
            get
            {
                // LINQ Count over the entries, which equals the number of installed pumps.
                return _pumpDictionary.Count();
            }
        }

        /// <summary>
        /// Gets installed pumps.
        /// </summary>
        public ReadOnlyCollection<PumpId> InstalledPumps
        {
            get
            {
                // The keys are copied into a new list on each call.
                return new ReadOnlyCollection<PumpId>(_pumpDictionary.Keys.ToList());
            }
        }

        /// <summary>
        /// Gets started pumps.
        /// </summary>
        public ReadOnlyCollection<PumpId> StartedPumps
        {
            get
            {
                var result = new List<PumpId>();
                foreach (var item in _pumpDictionary)
                {
                    if (item.Value.Started)
                    {
                        // The id comes from the pump itself, which matches the key it was added
                        // under.
                        result.Add(item.Value.PumpId);
                    }
                }

                return new ReadOnlyCollection<PumpId>(result);
            }
        }

        /// <summary>
        /// pumping elapsed event.
        /// </summary>
        public event EventHandler<PumpingElapsedEventArgs> PumpingElapsed;

        /// <summary>
        /// event handling.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="args">event args.</param>
        private void PumpingElapsedHandler(object sender, EventArgs args)
        {
            // Copied to a local so that a subscriber removed between the null check and the call
            // cannot cause a null invocation.
            var handler = this.PumpingElapsed;
            if (handler == null)
            {
                return;
            }

            // Only senders of type Pump are forwarded; any other sender, even another IPump, is
            // dropped silently.
            var pump = sender as Pump;
            if (pump == null)
            {
                return;
            }

            // Subscribers see the container, not the pump, as the sender.
            handler(this, new PumpingElapsedEventArgs(pump.PumpId));
        }
    }
}
