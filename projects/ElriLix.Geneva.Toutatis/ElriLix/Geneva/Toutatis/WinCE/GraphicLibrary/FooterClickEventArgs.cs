/*
 * Tells a Footer Click subscriber which of the two side buttons was tapped.
 */
namespace ElriLix.Geneva.Toutatis.WinCE.GraphicLibrary
{
	#region Using directives

	using System;

	#endregion

	public class FooterClickEventArgs : EventArgs
	{
		public FooterButtonType ButtonType { get; private set; }

		public FooterClickEventArgs(FooterButtonType buttonType)
		{
			this.ButtonType = buttonType;
		}
	}
}
