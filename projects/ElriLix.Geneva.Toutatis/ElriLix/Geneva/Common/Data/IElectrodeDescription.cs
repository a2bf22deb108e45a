/*
 * Read-only view of an electrode's identity: its names, ParameterId, serial number, software
 * version, a nullable first-use date and two legacy adapter flags.
 */
using System;

namespace ElriLix.Geneva.Common.Data
{
  public interface IElectrodeDescription
  {
    string Name { get; }
    string ComName { get;}
    ParameterId ParameterId { get; }
    string SerialNumber { get; }
    string SoftwareVersion { get; }
    DateTime? FirstUsedDate { get; }
    bool IsLegacyAdapter { get; }
    bool IsLegacyAdapterAsIntelliCAL { get; }
  }
}
