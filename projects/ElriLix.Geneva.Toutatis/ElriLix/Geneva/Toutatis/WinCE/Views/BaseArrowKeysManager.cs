/*
 * Holds a grid of controls by column and row, filled through AddControlItem, and lets subclasses
 * pick which control an arrow key moves to from the current one.
 */
using System.Windows.Forms;
using ElriLix.Geneva.WinCE.Tools;

namespace ElriLix.Geneva.Toutatis.WinCE.Views
{
   public abstract class BaseArrowKeysManager
   {
      protected TwoDimensionsArray<Control> Controls { get; set; }

      public void AddControlItem(int column, int row, Control control)
      {
         Controls.AddItem(column, row, control);
      }

      public void RemoveControlItem(int column, int row)
      {
         Controls.RemoveItem(column, row);
      }

      /// <summary>
      /// Given the focused control and a key, returns the control to move to.
      /// </summary>
      public abstract Control GetTargetControl(Control currentControl, Keys key);

      protected ILogger Logger { get; set; }

      protected BaseArrowKeysManager(ILogger logger)
      {
         Logger = logger;
      }
   }
}
