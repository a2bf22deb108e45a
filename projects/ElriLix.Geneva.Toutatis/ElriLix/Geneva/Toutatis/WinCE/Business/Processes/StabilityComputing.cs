namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    using System;

    /// <summary>
    /// Drift evaluation into stablity measure points
    /// </summary>
    internal class DriftEvaluation
    {
        private readonly StabilityMeasurePoint[] _points;
        private double _tG;
        private double _mG;
        private double _A;
        private double _B;

        private readonly int _indexB;
        private readonly int _indexI;
        private readonly int _dIndex;

        public DriftEvaluation(StabilityMeasurePoint[] points, int iB, int iC)
        {
            _points = points;
            _indexB = iB;
            _indexI = iC;

            _dIndex = _indexI - _indexB;
            if (_dIndex < 0)
            {
                _dIndex = StabilityComputer.MaximumPoints - iB + iC; // same points should be added
            }

            _dIndex++;
            Calculate_tGmG();
            CalculateAB();
        }

        private void Calculate_tGmG()
        {
            _tG = 0.0d;
            _mG = 0.0d;

            int i;
            for (i = _indexB; i != _indexI; i = ++i % StabilityComputer.MaximumPoints)
            {
                _tG += _points[i].Time;
                _mG += _points[i].Measure;
            }

            // include point C also 
            _tG += _points[i].Time;
            _mG += _points[i].Measure;

            _tG /= _dIndex;
            _mG /= _dIndex;
        }

        private void CalculateAB()
        {
            int i;
            double sum_t = 0.0d;
            double sum_m = 0.0d;
            for (i = _indexB; i != _indexI; i = ++i % StabilityComputer.MaximumPoints)
            {
                double tux = _points[i].Time - _tG;
                sum_t += Math.Abs(tux);
                
                sum_m += (_points[i].Measure - _mG) * (tux < 0 ? -1 : 1);
            }

            // include point C 
            double tux2 = _points[i].Time - _tG;
            sum_t += Math.Abs(tux2);
            sum_m += (_points[i].Measure - _mG) * (tux2 < 0 ? -1 : 1);

            _A = sum_m / sum_t;
            _B = _mG - _A * _tG;
        }

        /// <summary>
        /// Gets A, expected to be mV/sec
        /// </summary>
        protected double A
        {
            get { return _A; }
        }

        /// <summary>
        /// This methos return and convert A in mV/min
        /// </summary>
        public virtual double GetDrift()
        {
            return 60 * _A;
        }

        public virtual double InterpolatedValue()
        {
            return (0.4 * _mG + (_A * _points[_indexI].Time + _B)) / 1.4;
        }

    }

    /// <summary>
    /// Conductivity drift evaluation (mV)
    /// </summary>
    internal class ConductivityDriftEvaluation : DriftEvaluation
    {
        //Le critère de stabilité se calcule de la manière suivante : 
        //1/ Calculer la dérivée jusqu'à avoir une valeur inférieure à un seuil typé ; K
        //1.1 : si conductance inférieure à ce seuil, on ne divise pas L'égal à dmV/dt / volume*4
        //1.2 : si conductance supérieure, on divisera par 4xK/(conductance dans la cellule)
        //Le seuil K est exprimé en S(Siemens) ; il est indiqué pour 40mL, mais il se corrige avec le volume ; 

        private const double ThresHoldConductance = 40e-08; // Siemens

        internal ConductivityDriftEvaluation(StabilityMeasurePoint[] points, int iB, int iC)
            : base(points, iB, iC)
        {
        }

        public override double GetDrift()
        {
            double conductivity = this.InterpolatedValue(); // uS/cm => 10 ^6 S/cm 

            if (conductivity > ThresHoldConductance)
            {
                return 6000.0d * this.A / conductivity;
            }

            return (6000.0d * this.A) / ThresHoldConductance;
        }
    }
}
