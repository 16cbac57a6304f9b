/// <summary>
/// What the menus' buttons do beyond their own menu.
/// </summary>
public static class MenuFunctions
{
    /// <summary>
    /// Leaves the run for the main menu.
    /// </summary>
    public static void EXITTOMENU()
    {
        GameControls.god.LoadMainMenu("Menu");
    }
}
