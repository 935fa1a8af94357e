namespace ObroVik.Projects.Common
{
    /// <summary>
    /// The registry view that registration writes to.
    /// </summary>
    public enum OBDELIXTargetRegistryHive
    {
        trh32Bits = 0,
        trh64Bits = 1
    }
}
