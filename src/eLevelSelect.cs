public enum eLevelSelect
{
    /// <summary>
    /// Scenes casts a level's zero-based index to this. Its ten levels use Level_0 to Level_9.
    /// </summary>
    Level_0,
    Level_1,
    Level_2,
    Level_3,
    Level_4,
    Level_5,
    Level_6,
    Level_7,
    Level_8,
    Level_9,
    Level_10
}
