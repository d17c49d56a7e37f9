public enum eEnemyTypes
{
    /// <summary>
    /// The order matches Scenes.Short, whose index gives these values.
    /// </summary>
    Anti_Aircraft_Gun,
    Fighter_Jet,
    helicopter,
    Ship,
    Tank
}
