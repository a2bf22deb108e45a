namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Common.Data;
    using Common.Services;

    public class FakePumpsContainer : IPumpsContainer
    {
        private readonly List<PumpId> _installed = new List<PumpId>();
        /// <summary>
        /// The parameterless form installs pumps One and External but not Two.
        /// </summary>
        public FakePumpsContainer() : this(true, false, true)
        {
        }

        public FakePumpsContainer(bool one, bool two, bool external)
        {
            if (one) _installed.Add(PumpId.One);
            if (two) _installed.Add(PumpId.Two);
            if (external) _installed.Add(PumpId.External);

            // The empty handler keeps the event non-null for any code that invokes it.
            PumpingElapsed += (s, e) => { };
        }

        #region IPumpsContainer Members

        public bool StartPump(PumpId pumpId)
        {
            return true;
        }

        public bool StartPump(PumpId pumpId, double seconds)
        {
            return true;
        }

        public bool StopPump(PumpId pumpId)
        {
            return true;
        }

        public bool StartAllPumps()
        {
            return true;
        }

        public bool StopAllPumps()
        {
            return true;
        }

        public int Count
        {
            get { return InstalledPumps.Count; }
        }

        public ReadOnlyCollection<PumpId> InstalledPumps
        {
            // A new read-only wrapper is built on each read; it reflects the live list rather than
            // a copy.
            get { return new ReadOnlyCollection<PumpId>(_installed); }
        }

        #endregion

        #region Event PumpingElapsed

        public event EventHandler<PumpingElapsedEventArgs> PumpingElapsed;

        #endregion

        public ReadOnlyCollection<PumpId> StartedPumps
        {
            get
            {
                List<PumpId> startedPumps = new List<PumpId>();
                return new ReadOnlyCollection<PumpId>(startedPumps);
            }
        }
    }
}
