public static class Constants
{
    public enum Scenes
    {
        Menu,
        Race
    }

    public enum MenuState
    {
        NONE,
        MAIN,
        LEVELS
    }
}
