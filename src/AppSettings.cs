internal sealed partial class AppSettings
{
    public AppSettings()
    {
    }

    /// <summary>
    /// One entry per screen size, found by width and height of the screen bounds.
    /// </summary>
    public static PlacementList placements = new PlacementList();
    /// <summary>
    /// These switches are read by ClipboardWatcher on every clipboard change.
    /// </summary>
    public static bool clipboardEnabled = true;
    public static bool stripPaths = false;
    public static bool textPathEnabled = false;
    public static bool preferCopy = false;
    public static bool reserveFlag = false;
}
