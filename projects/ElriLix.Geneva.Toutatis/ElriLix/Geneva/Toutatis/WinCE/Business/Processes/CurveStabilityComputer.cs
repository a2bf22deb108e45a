using System;

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    internal class CurveStabilityComputer
    {
        private readonly double[] _buffer;
        private readonly int _bufferSize;
        private int _bufferCount;
        private readonly double _stabilityCriteria;

        public CurveStabilityComputer(int lenght, double stabilityCriteria)
        {
            _buffer = new double[lenght];
            _bufferSize = lenght;
            _stabilityCriteria = stabilityCriteria;
            Reset();
        }

        public void Reset()
        {
            _bufferCount = 0;
        }

        public bool CheckStability(double point)
        {
            if (double.IsNaN(_stabilityCriteria) || _stabilityCriteria <= 0) return true;

            //Decale les mesures dans le buffer afin de ne conserver que la deniere mesure à chaque appel
            // EX pour buffer de dimension 4
            // Appel i   [ A1 A2 A3 A4]
            // Appel i+1 [ A2 A3 A4 xx ]
            // Appel i+2 [ A3 A4 xx yy ]
            for (var i = 1; i < _bufferSize; i++)
            {
                _buffer[i - 1] = _buffer[i];
            }
            _buffer[_bufferSize - 1] = point;

            if (_bufferCount < _bufferSize) _bufferCount++;
            if (_bufferCount < _bufferSize) return false;

            // the curve can only be stable if every buffered value is within the stability criteria
            foreach (double val in _buffer)
            {
                if (Math.Abs(val) > _stabilityCriteria) return false;
            }

            //  Epsilon = |(-3A1 + 6A4 - 4A2 + 5A3)/4 |
            var eps = -3 * _buffer[0] + 6 * _buffer[3] - 4 * _buffer[1] + 5 * _buffer[2];
            eps = Math.Abs(eps) / 4;
            return eps <= _stabilityCriteria;
        }
    }
}
