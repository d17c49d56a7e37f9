public enum eControllerType
{
    /// <summary>
    /// Each level picks one of these, and the levels alternate between them.
    /// </summary>
    Aircraft,
    Helicopter
}
