namespace ElriLix.Geneva.Toutatis.WinCE.Data.PCCommunication
{
    /// <summary>
    /// This class describes a Choice and the list of possible values that can be chose
    /// </summary>
    public class Choice
    {
        /// <summary>
        /// a short description describing the choice
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The list of possible values for this choice
        /// </summary>
        public string[] ChoiceValueList { get; set; }
    }
}
