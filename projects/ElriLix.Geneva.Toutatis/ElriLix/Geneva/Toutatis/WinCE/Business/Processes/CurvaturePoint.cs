/*
 * Describes one notable point found on a titration curve: the kind of point (minimum, up crossing,
 * maximum, down crossing), its indices, the volume where it lies and the curvature there.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes {
    internal class CurvaturePoint {
        public enum State {
            Minimum,
            CrossingUp,
            Maximum,
            CrossingDown
        }


        public State Status { get; set; }
        public int CurveIndex { get; set; }
        public int SingularIndex { get; set; }
        public double Volume { get; set; }
        public double Curvature { get; set; }


        /// <summary>
        /// The format arguments are numbered out of order so that status comes first, then volume
        /// in mL, curvature, singular index and curve index.
        /// </summary>
        public override string ToString() {
            return string.Format("Sts={4}, x={0:0.000}mL, y={1:0.000}, singular idx={3}, curve idx={2}",
                Volume, Curvature, CurveIndex, SingularIndex, Status);
        }
    }
}
