/*
 * Factory methods for default hardware settings: one burette and four syringe sizes. Each call
 * returns a new object, so a caller can edit what it receives without changing what later calls
 * return. ModelParameters.CreateFromModel uses the burette and the 10 mL or 5 mL syringe.
 */
using ElriLix.Geneva.Common.Data;


namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public static class ToutatisDefaultParameters
    {
        #region Burette parameters
        /// <summary>
        /// Only StepsPerMm is set; other BuretteParameters members keep their defaults.
        /// </summary>
        public static BuretteParameters CreateBurette()
        {
            return new BuretteParameters
            {
                StepsPerMm = 42666.666666666664
            };
        }
        #endregion Burette parameters

        #region Syringes parameters
        /// <summary>
        /// Every syringe preset uses one value for its filling, delivering and emptying flow rates
        /// and a stroke of 60. Only the name, volume, flow rate and offset stroke differ between
        /// presets.
        /// </summary>
        public static SyringeParameters CreateHamilton2Point5mLSyringe()
        {
            return new SyringeParameters
            {
                Name = "2.5mL (Hamilton)",
                Volume = 2.5,
                FillingFlowRate = 7.5,
                DeliveringFlowRate = 7.5,
                EmptyingFlowRate = 7.5,
                OffsetStroke = 3.5,
                Stroke = 60
            };
        }
        
        public static SyringeParameters CreateHamilton5mLSyringe()
        {
            return new SyringeParameters
            {
                Name = "5mL (Hamilton)",
                Volume = 5,
                FillingFlowRate = 15,
                DeliveringFlowRate = 15,
                EmptyingFlowRate = 15,
                OffsetStroke = 5,
                Stroke = 60
            };
        }
        
        public static SyringeParameters CreateHamilton10mLSyringe()
        {
            return new SyringeParameters
            {
                Name = "10mL (Hamilton)",
                Volume = 10,
                FillingFlowRate = 30,
                DeliveringFlowRate = 30,
                EmptyingFlowRate = 30,
                OffsetStroke = 2.5,
                Stroke = 60
            };
        }
        
        public static SyringeParameters CreateHamilton25mLSyringe()
        {
            return new SyringeParameters
            {
                Name = "25mL (Hamilton)",
                Volume = 25,
                FillingFlowRate = 37.5,
                DeliveringFlowRate = 37.5,
                EmptyingFlowRate = 37.5,
                OffsetStroke = 4.5,
                Stroke = 60
            };
        }
        #endregion Syringes parameters
    }
}
