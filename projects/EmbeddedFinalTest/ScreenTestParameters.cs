/*
 * Adds a screen test's interval in milliseconds and backlight level to TestParameters.
 */
using System;

namespace Embedded_FinalTest
{
    public class ScreenTestParameters:TestParameters
    {
        public int IntervalInMs { get; set;}
        public Double BacklightLevelNumber { get; set; }
    }
}
