namespace ZaltaTix.Util.ConfigurationManager
{
    /// <summary>
    /// The answers an <see cref="ErrorCallback"/> gives when a namespace or a property clashes with one that
    /// is already loaded.
    /// </summary>
    public enum ErrorAction
    {
        /// <summary>The new namespace or property takes the place of the old one.</summary>
        ReplaceOld,

        /// <summary>The old namespace or property stays and the new one is dropped.</summary>
        KeepOld,

        /// <summary>The new properties or values are added to the old ones.</summary>
        Merge,

        /// <summary>The clash is reported with an exception.</summary>
        ThrowException
    }
}
