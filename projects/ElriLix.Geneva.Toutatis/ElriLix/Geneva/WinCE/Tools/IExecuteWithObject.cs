namespace ElriLix.Geneva.WinCE.Tools
{
	/// <summary>
	/// Wrapper for RelayCommand.
	/// </summary>
	public interface IExecuteWithObject
	{
		/// <summary>
		/// Gets the Target.
		/// </summary>
		object Target
		{
			get;
		}

		/// <summary>
		/// Executes the command with that target
		/// </summary>
		void ExecuteWithObject(object parameter);

		/// <summary>
		/// Marks for deletion.
		/// </summary>
		void MarkForDeletion();
	}
}
