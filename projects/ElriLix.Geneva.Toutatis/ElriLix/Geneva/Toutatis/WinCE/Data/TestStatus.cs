namespace ElriLix.Geneva.Toutatis.WinCE.Data
{

    /// <summary>
    /// Describes the different statuses a method can have 
    /// </summary>
    public enum TestStatus
    {
        /// <summary>
        /// Test Passed.
        /// </summary>
        Passed, 
        
        /// <summary>
        /// Test Failed.
        /// </summary>
        Failed, 
        
        /// <summary>
        /// Test Canceled.
        /// </summary>
        Canceled, 
        
        /// <summary>
        /// Test In Progress.
        /// </summary>
        InProgress, 
        
        /// <summary>
        /// All Replicates Dispensed.
        /// </summary>
        AllReplicatesDispensed
    }
}
