namespace Newtonsoft.Json
{
    /// <summary>
    /// Specifies which constructor may be used when creating objects.
    /// </summary>
    public enum ConstructorHandling
    {
        Default = 0,
        /// <summary>
        /// Allows creating types whose parameterless constructor is not public.
        /// </summary>
        AllowNonPublicDefaultConstructor = 1
    }
}
