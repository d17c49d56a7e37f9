public enum eEnvironments
{
    /// <summary>
    /// Each level stores one of these beside all three environment objects.
    /// </summary>
    Water_Only,
    Military_Base,
    Sea_Port
}
