public static class MApplication
{
    // Static, so both are kept across scene loads.
    public static int CurrentLevel = 1;
    public static Constants.MenuState MenuState;
}
