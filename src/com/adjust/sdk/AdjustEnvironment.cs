namespace com.adjust.sdk
{
    /// <summary>
    /// Enumerations defining the possibel values for Adjust environment.
    /// </summary>
    public enum AdjustEnvironment
    {
        /// <summary>
        /// Sandbox is for testing; Production is for released builds.
        /// </summary>
        Sandbox,
        Production,
    }
}
