/*
 * Records which smart probes matched one method and which of them is selected. The constructor
 * copies the candidates into its own list and preselects a probe only when exactly one was found.
 * HasConflict reports a choice still to be made, and ToString sums up the state as one line of
 * text.
 */
#region

using System;
using System.Collections.Generic;
using ElriLix.Geneva.Common.Services;
using ElriLix.Geneva.Toutatis.WinCE.Data;
using ElriLix.Geneva.WinCE.Tools;

#endregion

namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
  #region SmartProbeResolution

  internal class SmartProbeResolution
  {
    #region Constructors and Destructors

    /// <summary>
    ///   Constructor.
    /// </summary>
    public SmartProbeResolution(Method method, IEnumerable<ISmartProbe> smartProbes)
    {
      this.Method = method;
      // The list is a copy, so later changes to the passed sequence do not alter FoundProbes.
      this.FoundProbes = new List<ISmartProbe>(smartProbes);

      // With zero or several candidates nothing is selected; for example, three probes leave the
      // selection null, which HasConflict reports.
      this.SelectedSmartProbe = this.FoundProbes.Count == 1 ?
        this.FoundProbes[0] :
          null;

    }

    #endregion

    #region Public Properties

    public readonly Method Method;

    public readonly List<ISmartProbe> FoundProbes;

    public ISmartProbe SelectedSmartProbe;

    public bool HasConflict
    {
      get
      {
        // Zero or one candidate is never a conflict, even with no selection, so an empty list
        // gives false.
        if (this.FoundProbes.Count < 2)
        {
          return false;
        }
        return this.SelectedSmartProbe == null;
      }
    }

    #endregion

    #region Public Methods and Operators

    public override string ToString()
    {
      // An unselected probe is printed as the text "null".
      return string.Format(System.Globalization.CultureInfo.InvariantCulture,
                           "Resolution: meth={0}, probes.nb={1}, sel.probe={2}",
                           this.Method.Name,
                           this.FoundProbes.Count,
                           (this.SelectedSmartProbe != null ? this.SelectedSmartProbe.Name : null) ?? "null");
    }

    #endregion
  }

  #endregion
}
