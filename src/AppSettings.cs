/*
 * Keeps the app's switches and remembered window placements in static fields and moves them to and
 * from one XML file. Save writes a settings element holding the five switches in a fixed order and
 * then the placements element. Load reads them back in exactly that order, so the two must be
 * changed together.
 */
using System.Xml;

internal sealed partial class AppSettings
{
    /// <summary>
    /// Load replaces this list as a whole; MainForm looks up, adds and updates its entries by
    /// screen size.
    /// </summary>
    public static PlacementList placements = new PlacementList();
    public static bool clipboardEnabled = true;
    public static bool stripPaths = false;
    public static bool textPathEnabled = false;
    public static bool preferCopy = false;
    public static bool reserveFlag = false;

    /// <summary>
    /// Writes the switches and the placements to one XML file.
    /// </summary>
    public static void Save(string path)
    {
        XmlWriterSettings writerSettings = new XmlWriterSettings();
        writerSettings.Indent = true;
        using (XmlWriter writer = XmlWriter.Create(path, writerSettings))
        {
            writer.WriteStartElement("settings");
            writer.WriteElementString("clipboardEnabled", XmlConvert.ToString(clipboardEnabled));
            writer.WriteElementString("stripPaths", XmlConvert.ToString(stripPaths));
            writer.WriteElementString("textPathEnabled", XmlConvert.ToString(textPathEnabled));
            writer.WriteElementString("preferCopy", XmlConvert.ToString(preferCopy));
            writer.WriteElementString("reserveFlag", XmlConvert.ToString(reserveFlag));
            placements.Save(writer, "placements");
            writer.WriteEndElement();
        }
    }

    /// <summary>
    /// Reads back the file that Save writes.
    /// </summary>
    public static void Load(string path)
    {
        XmlReaderSettings readerSettings = new XmlReaderSettings();
        readerSettings.IgnoreWhitespace = true;
        using (XmlReader reader = XmlReader.Create(path, readerSettings))
        {
            reader.ReadStartElement("settings");
            // Each read expects that element name at the reader's position and throws otherwise;
            // since the fields are assigned one at a time, a throw partway leaves earlier switches
            // loaded and the rest as they were.
            clipboardEnabled = reader.ReadElementContentAsBoolean("clipboardEnabled", string.Empty);
            stripPaths = reader.ReadElementContentAsBoolean("stripPaths", string.Empty);
            textPathEnabled = reader.ReadElementContentAsBoolean("textPathEnabled", string.Empty);
            preferCopy = reader.ReadElementContentAsBoolean("preferCopy", string.Empty);
            reserveFlag = reader.ReadElementContentAsBoolean("reserveFlag", string.Empty);
            placements = new PlacementList(reader, "placements");
            reader.ReadEndElement();
        }
    }
}
