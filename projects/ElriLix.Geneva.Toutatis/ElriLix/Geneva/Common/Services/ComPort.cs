/*
 * ComOrder marks a port as first, second or unknown. ComPort is an immutable value pairing that
 * order with a port name.
 */
namespace ElriLix.Geneva.Common.Services
{
    /// <summary>
    /// Order of the ComPort
    /// </summary>
    public enum ComOrder
    {
        /// <summary>
        /// Pinned to 0, so Second is 1 and Unknown is 2.
        /// </summary>
        First = 0,
        Second,
        Unknown
    }

    public struct ComPort
    {
        private readonly ComOrder _order;
        private readonly string _name;

        public ComPort(ComOrder order, string name)
        {
            _name = name;
            _order = order;
        }

        public ComOrder Order
        {
            get { return this._order; }
        }

        public string Name
        {
            get { return this._name; }
        }
    }
}
