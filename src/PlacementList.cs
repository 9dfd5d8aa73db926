using System.Collections.Generic;
using System.Xml;

internal sealed partial class PlacementList : List<WindowPlacement>
{
    internal PlacementList()
    {
    }

    /// <summary>
    /// Fills the list from the given XML element as it is read.
    /// </summary>
    internal PlacementList(XmlReader reader, string elementName)
    {
        Load(reader, elementName);
    }

    /// <summary>
    /// Returns the entry for the screen size, adding a new one when there is none.
    /// </summary>
    internal WindowPlacement Find(int screenWidth, int screenHeight)
    {
        foreach (WindowPlacement placement in this)
        {
            if (placement.IsFor(screenWidth, screenHeight))
            {
                return placement;
            }
        }
        WindowPlacement added = new WindowPlacement(screenWidth, screenHeight);
        Add(added);
        return added;
    }

    private void Load(XmlReader reader, string elementName)
    {
        reader.ReadStartElement(elementName);
        while (reader.IsStartElement("placement"))
        {
            Add(new WindowPlacement(reader, "placement"));
        }
        reader.ReadEndElement();
    }

    /// <summary>
    /// Writes the element that Load reads, one child element per entry.
    /// </summary>
    internal void Save(XmlWriter writer, string elementName)
    {
        writer.WriteStartElement(elementName);
        foreach (WindowPlacement placement in this)
        {
            placement.Save(writer, "placement");
        }
        writer.WriteFullEndElement();
    }
}
