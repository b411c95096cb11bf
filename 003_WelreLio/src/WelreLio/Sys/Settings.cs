namespace WelreLio.Sys
{
    /// <summary>
    /// Facts about the system the program runs on.
    /// </summary>
    public static class Settings
    {
        public static bool IsWindows => Utils.IsWindows;
    }
}
