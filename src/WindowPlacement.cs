using System.Drawing;
using System.Windows.Forms;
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

    internal WindowPlacement(XmlReader reader, string elementName)
    {
        Load(reader, elementName);
    }

    internal WindowPlacement(int screenWidth, int screenHeight)
    {
        this.screenWidth = screenWidth;
        this.screenHeight = screenHeight;
    }

    /// <summary>
    /// Tells whether this entry belongs to a screen of the given size.
    /// </summary>
    internal bool IsFor(int screenWidth, int screenHeight)
    {
        return this.screenWidth == screenWidth && this.screenHeight == screenHeight;
    }

    /// <summary>
    /// Records the window's position and size.
    /// </summary>
    internal void Set(int left, int top, int width, int height)
    {
        this.left = left;
        this.top = top;
        this.width = width;
        this.height = height;
    }

    /// <summary>
    /// Gives the form the recorded size, and the recorded position when there is one.
    /// </summary>
    internal void Restore(Form form)
    {
        form.Size = new Size(width, height);
        if (left != -1 || top != -1)
        {
            form.Location = new Point(left, top);
        }
    }

    /// <summary>
    /// Reads the element the reader stands on and moves past it.
    /// </summary>
    private void Load(XmlReader reader, string elementName)
    {
        reader.ReadStartElement(elementName);
        screenWidth = reader.ReadElementContentAsInt("screenWidth", string.Empty);
        screenHeight = reader.ReadElementContentAsInt("screenHeight", string.Empty);
        left = reader.ReadElementContentAsInt("left", string.Empty);
        top = reader.ReadElementContentAsInt("top", string.Empty);
        width = reader.ReadElementContentAsInt("width", string.Empty);
        height = reader.ReadElementContentAsInt("height", string.Empty);
        reader.ReadEndElement();
    }

    /// <summary>
    /// Writes the element that Load reads.
    /// </summary>
    internal void Save(XmlWriter writer, string elementName)
    {
        writer.WriteStartElement(elementName);
        writer.WriteElementString("screenWidth", XmlConvert.ToString(screenWidth));
        writer.WriteElementString("screenHeight", XmlConvert.ToString(screenHeight));
        writer.WriteElementString("left", XmlConvert.ToString(left));
        writer.WriteElementString("top", XmlConvert.ToString(top));
        writer.WriteElementString("width", XmlConvert.ToString(width));
        writer.WriteElementString("height", XmlConvert.ToString(height));
        writer.WriteEndElement();
    }
}
