/*
 * Drives a shown MainForm through the real clipboard. A copied file list should gain its paths as
 * text, and copied text that names files should gain a list of those that exist. Record hooks the
 * form's private ClipboardWatcher so a test also sees each content it reports. CopyFiles places a
 * FileDrop list beside a stream under a second format, which Effect reads back. Settings are
 * changed mid-test to switch how the next clipboard change is handled.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Xunit;

/// <summary>
/// Explorer's side of a copy runs in this process, since Mono carries FileDrop only inside one.
/// </summary>
public class ClipboardTests
{
    /// <summary>
    /// These paths need not exist, since only the FileDrop list is checked; the expected text joins
    /// them with CRLF and ends with a NUL.
    /// </summary>
    private static readonly string[] files = { Path.Combine(Path.GetTempPath(), "a.txt"), Path.Combine(Path.GetTempPath(), "b.txt") };

    private static List<string> Record(MainForm form)
    {
        List<string> contents = new List<string>();
        // This reaches the private field by reflection, so it depends on that field's name; the
        // handler keeps every reported content in order, null ones included.
        TestUi.Field<ClipboardWatcher>(form, "clipboardWatcher").AddHandler(new EventHandler<ClipboardEventArgs>((sender, e) => contents.Add(e.GetContent())));
        return contents;
    }

    private static void CopyFiles()
    {
        DataObject data = new DataObject();
        data.SetData(DataFormats.FileDrop, files);
        data.SetData(StringResolver.Decode(1396199003), new MemoryStream(new byte[] { 5, 0, 0, 0 }));
        Clipboard.SetDataObject(data);
    }

    private static byte Effect()
    {
        // Only the first byte of the stream is compared with what the form left there.
        return ((MemoryStream)Clipboard.GetData(StringResolver.Decode(1396199003))).ToArray()[0];
    }

    [Fact]
    public void CopiedFilesGetTheirPathsAsText()
    {
        TestUi.Reset(true);
        using (MainForm form = TestUi.Start())
        {
            List<string> contents = Record(form);
            CopyFiles();
            Assert.True(TestUi.Pump(() => Clipboard.ContainsText()));
            string text = files[0] + "\r\n" + files[1] + "\0";
            Assert.Equal(text, Clipboard.GetText());
            Assert.Equal(files, Clipboard.GetData(DataFormats.FileDrop));
            Assert.Equal(5, Effect());
            Assert.Equal(text, contents[0]);

            // This is set while the form is open, so the next change is handled with the paths cut
            // to a.txt and b.txt.
            AppSettings.stripPaths = true;
            CopyFiles();
            Assert.True(TestUi.Pump(() => Clipboard.ContainsText()));
            Assert.Equal("a.txt\r\nb.txt\0", Clipboard.GetText());

            AppSettings.clipboardEnabled = false;
            CopyFiles();
            // This waits only one second, because the expected outcome is that no text appears at
            // all.
            Assert.False(TestUi.Pump(() => Clipboard.ContainsText(), 1));
        }
    }

    [Fact]
    public void CopiedTextNamingFilesGetsThoseFiles()
    {
        TestUi.Reset(true);
        AppSettings.textPathEnabled = true;
        string existing = Path.Combine(Path.GetTempPath(), StringResolver.Decode(1396198966));
        File.WriteAllText(existing, string.Empty);
        // Tab and CRLF both separate names; the second name gets a suffix so that it points to no
        // file.
        string text = existing + "\t" + existing + ".missing\r\n";
        using (MainForm form = TestUi.Start())
        {
            List<string> contents = Record(form);
            Clipboard.SetText(text);
            Assert.True(TestUi.Pump(() => Clipboard.ContainsFileDropList()));
            // Only the existing path is listed and the missing one is dropped, while the text
            // itself stays on the clipboard.
            Assert.Equal(new string[] { existing }, Clipboard.GetData(DataFormats.FileDrop));
            Assert.Equal(2, Effect());
            Assert.Equal(text, Clipboard.GetText());
            Assert.Equal(text, contents[0]);

            AppSettings.preferCopy = true;
            Clipboard.SetText(text);
            Assert.True(TestUi.Pump(() => Clipboard.ContainsFileDropList()));
            // With preferCopy set, the first byte becomes 1 instead of 2.
            Assert.Equal(1, Effect());

            Clipboard.SetText("plain words");
            // Clearing after SetText still catches this change, because the form handles it only
            // when Pump dispatches messages.
            contents.Clear();
            Assert.True(TestUi.Pump(() => contents.Count > 0));
            Assert.Null(contents[0]);
            Assert.False(Clipboard.ContainsFileDropList());
            Assert.Equal(string.Empty, TestUi.Field<TextBox>(form, "textBox1").Text);
        }
    }

    /// <summary>
    /// A second form joins after the first and is then disposed, and the first form must still
    /// receive the next change.
    /// </summary>
    [Fact]
    public void TheChainGoesOnWhenAViewerLeaves()
    {
        TestUi.Reset(true);
        using (MainForm first = TestUi.Start())
        {
            List<string> contents = Record(first);
            using (MainForm second = TestUi.Start())
            {
                CopyFiles();
                Assert.True(TestUi.Pump(() => contents.Count > 0));
                Assert.True(Clipboard.ContainsText());
            }
            contents.Clear();
            CopyFiles();
            Assert.True(TestUi.Pump(() => contents.Contains(files[0] + "\r\n" + files[1] + "\0")));
        }
    }
}
