namespace ElriLix.Geneva.Toutatis.WinCE.Business.Processes
{
    /// <summary>
    /// Whether an application file found on the flash drive can be imported.
    /// </summary>
    public enum LoadableState
    {
        /// <summary>Can be imported; not chosen by the user yet.</summary>
        Undefined,
        /// <summary>Chosen by the user: to be imported.</summary>
        Loadable,
        /// <summary>Same as Loadable.</summary>
        Loading = Loadable,
        Corrupted,
        /// <summary>Same as Corrupted.</summary>
        AlreadyLoaded = Corrupted,
        UnvalidSignature,
        /// <summary>Same as UnvalidSignature.</summary>
        Invalid = UnvalidSignature,
        DataModelTooRecent,
        /// <summary>Same as DataModelTooRecent.</summary>
        TooNewModel = DataModelTooRecent,
        HardwareIncompatible,
        /// <summary>Same as HardwareIncompatible.</summary>
        Hardware = HardwareIncompatible,
        BadSyringe,
        /// <summary>Same as BadSyringe.</summary>
        IncompatibleSyringe = BadSyringe,
        Obsolete
    }
}
