/*
 * Balance reading screen whose seven members are all write-only setters. The presenter pushes in
 * weight, unit, messages and status and cannot read them back.
 */
using System;
using ElriLix.Geneva.Toutatis.WinCE.Views;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
    public interface IBalanceView : IView
    {
        string AdditionalInformationLine { set; }
        string StatusMessage { set; }
        String WeightFromBalance { set; }
        String UnitFromBalance { set; }
        string AdditionalInformationLine2 { set; }
        string ResponseFromBalance { set; }
        StatusIndicator DescriptionStatus { set; }
    }
}
