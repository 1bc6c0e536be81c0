namespace OBTAVEL_Prototype
{
    /// <summary>
    /// The game's scenes, named as in the build; GetCurrentScene parses the active scene's name.
    /// </summary>
    public enum Scenes
    {
        Scene1,
        Scene2,
        Scene3minigame,
        Scene4,
        Scene4minigame,
        Scene5,
        Scene6_1,
        Scene7minigame,
        Scene6_2,
        Scene6_3,
        Scene8minigame4,
        Scene8minigame4door,
        Scene9minigame,
        Scene10,
        Scene10_1,
        Scene6_4,
        Scene11minigames,
        Scene12,
        Scene14map,
        Scene16minigame9,
        Scene16minigame10,
        Scene16,
        Scene17minigame11,
        Scene18minigame12walk,
        Scene18minigame12scratch,
        EraserMiniGame11,
        Scene19
    }
}
