/*
 * Event arguments carrying an integer speed, set at construction and settable afterwards.
 */
namespace ElriLix.Geneva.Common.Services
{
    using System;

    public class SpeedModifiedEventArgs : EventArgs
    {
        public SpeedModifiedEventArgs(int speed)
        {
            Speed = speed;
        }

        public int Speed { get; set; }
    }
}
