namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Outcome of writing an application file.
    /// </summary>
    public enum SerializerError
    {
        /// <summary>Written.</summary>
        NoError,
        /// <summary>The folder or the file may not be written.</summary>
        AccessForbidden,
        /// <summary>The file exists and is read-only.</summary>
        ReadOnly,
        /// <summary>The application could not be serialized or written.</summary>
        Serialization
    }
}
