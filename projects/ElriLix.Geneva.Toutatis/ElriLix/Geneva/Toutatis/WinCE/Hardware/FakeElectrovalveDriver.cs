/*
 * Keeps the location and position from the most recent Drive call and exposes them through the
 * read-only Location and Position properties.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.Hardware
{
    using Common.Services;

    public class FakeElectrovalveDriver : IElectrovalveDriver
    {
        private ElectrovalvePosition _position;
        private ElectrovalveLocation _location;

        /// <summary>
        /// Each call overwrites both values; before the first call both hold their enum defaults.
        /// </summary>
        public void Drive(ElectrovalveLocation location, ElectrovalvePosition position)
        {
            _location = location;
            _position = position;
        }

        public ElectrovalveLocation Location
        {
            get { return _location; }
        }

        public ElectrovalvePosition Position
        {
            get { return _position; }
        }
    }
}
