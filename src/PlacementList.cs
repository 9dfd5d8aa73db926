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
}
