/*
 * Finds where a titration curve crosses each configured target ordinate and records each crossing
 * as an equivalence point. Each call to DetectEQP scans the newest curve segments, interpolates
 * the exact crossing, and fills in volume, ordinate, temperature and time on the matching working
 * entry. The working collection persists between calls and is reset only when the curve is empty,
 * so each target is recorded at most once per run. After every scan the working entries are copied
 * into the found collection, which is logged once termination is requested.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    using Common.Data;
    using Common.MathExtension;
    using Data;
    using System.Linq;


    internal class EPDetectionWorker : DetectionWorker
    {
        #region Construction
        public EPDetectionWorker( DetectionParameters parameter, TitrationDebugger titrationDebugger )
            : base( parameter, titrationDebugger )
        {
        }
        #endregion

        #region Internal methods
        internal override void DetectEQP( TitrationCurve titrationCurve, FirstDerivativeCurve derivativeCurve, TitrationData titrationData )
        {
            var count = this.Parameters.EPOrdinates.Count;
            var curveSize = titrationCurve.Curve.LineBound;
            // An empty curve marks the start of a run: one default entry per target is created so
            // working indices line up with EPOrdinates indices.
            if( curveSize == 0 )
            {
                WorkingEQPCollection.Clear();
                for( var index = 0; index < count; index++ )
                {
                    this.WorkingEQPCollection.Add( TitrationTools.CreateDefaultOrdinate(titrationData.OrdinateUnit) );
                }
            }

            var lastIndex = curveSize - titrationCurve.InterpolationBaseOffset;
            // With the correction below this rounds lastIndex down, e.g. 7.6 gives 7, while -0.5
            // truncates to 0 and is then stepped to -1.
            int nextEQPIndex = (int)lastIndex;
            if( nextEQPIndex > lastIndex )
            {
                --nextEQPIndex;
            }

            // Below index 1 there is no segment of two points to test, but the found collection is
            // still rebuilt.
            if( nextEQPIndex < 1 )
            {
                BuildValidEQPCollection( titrationData.TerminateRequest );
                return;
            }

            // On termination the scan runs through curveSize, so the tail held back by the
            // interpolation offset is also checked, e.g. curveSize 10 and offset 2 scan 8..8
            // normally but 8..10 when stopping.
            var scanEndIndex = titrationData.TerminateRequest ? curveSize : nextEQPIndex;

            // Set before any Point_ItoV call so every interpolation below uses the configured
            // base.
            titrationCurve.Curve.Base.BaseType = titrationCurve.InterpolationBaseType;
            titrationCurve.Curve.Base.W_Coef = titrationCurve.InterpolationBaseWCoef;

            // Each pass tests the segment between index - 1 and index; column 1 is read as the
            // ordinate and column 0 as the volume.
            for( int index = nextEQPIndex; index <= scanEndIndex; index++ )
            {
                var lastInterpolationIndex = index - 1;
                double bottomOrdinate = 0.0;
                double lastOrdinate = 0.0;
                titrationCurve.Curve.Point_ItoV( 1, (double)lastInterpolationIndex, ref bottomOrdinate );
                titrationCurve.Curve.Point_ItoV( 1, (double)index, ref lastOrdinate );
                // Set at most once per segment and never cleared inside it; it also gates the stop
                // check after the loop.
                var ordinateValidated = false;
                for( int eqpIndex = 0; eqpIndex < count; eqpIndex++ )
                {
                    if( WorkingEQPCollection[eqpIndex].Status == EquivalencePoint.States.NotDetected )
                    {
                        var testOrdinate = this.Parameters.EPOrdinates[eqpIndex];
                        var targetMatched = false;
                        if( titrationData.Direction == TitrationDirection.Increasing )
                        {
                            // Bounds are inclusive, so with bottom 4.0 and last 5.0 a target of
                            // 4.5 or exactly 5.0 matches on a rising curve.
                            if( testOrdinate >= bottomOrdinate && testOrdinate <= lastOrdinate )
                            {
                                targetMatched = true;
                            }
                        }
                        else
                        {
                            if( testOrdinate <= bottomOrdinate && testOrdinate >= lastOrdinate )
                            {
                                targetMatched = true;
                            }
                        }
                        if( targetMatched )
                        {
                            ordinateValidated = true;
                            double interpolationIndex = 0.0;
                            double extrapolatedOrdinate = 0.0;
                            // Refines from the segment's lower index and returns the fractional
                            // index of the crossing.
                            bool pointFound = titrationCurve.Curve.Point_VtoI_Refine( 1, lastInterpolationIndex, testOrdinate, ref interpolationIndex, ref extrapolatedOrdinate );
                            if( pointFound )
                            {
                                double eqpVolume = 0.0;
                                titrationCurve.Curve.Point_ItoV( 0, interpolationIndex, ref eqpVolume );
                                // With an absolute predose, crossings inside the predosed volume
                                // are ignored, e.g. predose 2 mL and crossing at 1.5 mL leave the
                                // target NotFound for a later segment.
                                if( (titrationData.Predose.Type != Common.Data.PredoseType.Volume) || !(eqpVolume < titrationData.Predose.Volume) )
                                {
                                    var ep = WorkingEQPCollection[eqpIndex];
                                    ep.Volume = new Volume( eqpVolume );
                                    var tmp = testOrdinate;
                                    ep.Ordinate.Value = tmp;
                                    titrationCurve.Curve.Point_ItoV( 2, interpolationIndex, ref tmp );
                                    titrationCurve.Curve.Point_ItoV( 3, interpolationIndex, ref tmp );  // temperature
                                    ep.Temperature = new Celsius( tmp );
                                    titrationCurve.Curve.Point_ItoV( 4, interpolationIndex, ref tmp );
                                    // Column 4 holds the elapsed time, interpreted in seconds.
                                    ep.Time = new Duration( tmp, DurationUnit.s );
                                    titrationCurve.Curve.Point_ItoV( 5, interpolationIndex, ref tmp );
                                    ep.Status = EquivalencePoint.States.Accepted;
                                    ep.EQPIndex = eqpIndex;

                                    this.CanSkip = true;

                                    this.TitrationDebugger.LogTitrationEQP( ep );
                                    this.TitrationDebugger.DrawTitrationEQP( ep );
                                }
                            }
                        }
                    }
                }

                // Termination is requested only in a segment where a target matched, and only once
                // every working entry is Found.
                if( ordinateValidated && titrationData.StopAfterLastEQP )
                {
                    if( this.WorkingEQPCollection.All( equivalencePoint => (equivalencePoint.Status == EquivalencePoint.States.Accepted) ) )
                    {
                        titrationData.TerminateRequest = true;
                        titrationData.StopCause = TitrationStopCause.LastEQPReached;
                        this.TitrationDebugger.LogStopCause( "EPDetectionWorker.Regulate", "EQP found", titrationData );
                    }
                }
            }

            this.BuildValidEQPCollection( titrationData.TerminateRequest );
        }
        #endregion

        #region Non public methods
        /// <summary>
        /// Copies every working entry, including NotFound placeholders, so the found collection
        /// always mirrors the working one.
        /// </summary>
        private void BuildValidEQPCollection( bool logToMonitor )
        {
            this.FoundEQPCollection.Clear();
            foreach( var equivalencePoint in this.WorkingEQPCollection )
            {
                FoundEQPCollection.Add( equivalencePoint );
            }

            if( logToMonitor )
            {
                TitrationDebugger.LogAllValidEP( this.FoundEQPCollection );
            }
        }
        #endregion

        #region Non public accessors
        /// <summary>
        /// Yields null unless the detection parameters are EPDetectionParameters, in which case
        /// DetectEQP fails at its first line.
        /// </summary>
        private EPDetectionParameters Parameters { get { return this.DetectionParameters as EPDetectionParameters; } }
        #endregion
    }
}
