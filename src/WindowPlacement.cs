using System.Xml;

internal sealed partial class WindowPlacement
{
    private int screenWidth;
    private int screenHeight;
    /// <summary>
    /// Minus one for left and top marks a position that has not been recorded yet.
    /// </summary>
    private int left = -1;
    private int top = -1;
    private int width = 340;
    private int height = 256;

    internal WindowPlacement()
    {
    }

    internal WindowPlacement(XmlReader reader, string elementName)
    {
        Load(reader, elementName);
    }
}
