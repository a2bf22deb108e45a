/*
 * Extends ActionMethod with a pump identifier and a Duration-typed time value.
 */
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.WinCE.Data
{
    public class LevelingMethod : ActionMethod
    {
        public PumpId PumpId { get; set; }

        public Duration Time { get; set; }
    }
}
