using ElriLix.Geneva.Common.Data;
using ElriLix.Geneva.Toutatis.WinCE.Presenters.Properties;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Presenters
{
    static class Extensions
    {
        public static string GetDescription(this SyringeIdInView syringeIdInView)
        {
            switch (syringeIdInView)
            {
                case SyringeIdInView.One:
                    return EnumHelper.GetDescription(SyringeId.One);
                case SyringeIdInView.Two:
                    return EnumHelper.GetDescription(SyringeId.Two);
                case SyringeIdInView.All:
                    return Resources.AllSyringes;
            }
            return string.Empty;
        }
    }
}
