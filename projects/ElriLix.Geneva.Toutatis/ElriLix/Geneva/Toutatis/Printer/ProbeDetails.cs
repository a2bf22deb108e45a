/*
 * Describes a probe for printing: electrode selection, port, serial number and software version,
 * plus a first-use date that may stay null.
 */
using System;
using ElriLix.Geneva.Common.Data;

namespace ElriLix.Geneva.Toutatis.Printer
{
    public class ProbeDetails : CalibrationDetails
    {
        public ElectrodeSelectionParameters Electrode { get; set; }
        public string Port { get; set; }
        public string SerialNumber{ get; set; }
        public DateTime? FirstUsedDate { get; set; }
        public string SoftwareVersion { get; set; }
    }
}
