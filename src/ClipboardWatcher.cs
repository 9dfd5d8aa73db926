/*
 * Joins the clipboard viewer chain through the form's window and reshapes the clipboard each time
 * it changes. Once the form has a handle, the watcher takes over that window and registers as a
 * viewer; it leaves the chain when the handle is destroyed. On a change, WndProc either adds
 * line-per-file text to a file list, or adds a file list to text naming existing paths. It then
 * tells the handlers and passes chain messages on to the next viewer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;

public sealed class ClipboardWatcher : NativeWindow
{
    private const int WM_DRAWCLIPBOARD = 0x0308;
    private const int WM_CHANGECBCHAIN = 0x030D;

    private Form form;
    private EventHandler<ClipboardEventArgs> clipboardChanged;
    /// <summary>
    /// Window after this one in the viewer chain; zero means there is none, so nothing is
    /// forwarded.
    /// </summary>
    private IntPtr nextViewer = IntPtr.Zero;

    public ClipboardWatcher(Form form)
    {
        this.form = form;
        this.form.HandleCreated += new EventHandler(FormHandleCreated);
        this.form.HandleDestroyed += new EventHandler(FormHandleDestroyed);
    }

    public void AddHandler(EventHandler<ClipboardEventArgs> handler)
    {
        // Builds the new list from a snapshot and stores it only if the field still holds that
        // snapshot; otherwise CompareExchange returns the newer list and the loop retries, so no
        // concurrent change is lost.
        EventHandler<ClipboardEventArgs> current = clipboardChanged;
        EventHandler<ClipboardEventArgs> previous;
        do
        {
            previous = current;
            EventHandler<ClipboardEventArgs> combined = (EventHandler<ClipboardEventArgs>)Delegate.Combine(previous, handler);
            current = Interlocked.CompareExchange(ref clipboardChanged, combined, previous);
        }
        while (current != previous);
    }

    public void RemoveHandler(EventHandler<ClipboardEventArgs> handler)
    {
        EventHandler<ClipboardEventArgs> current = clipboardChanged;
        EventHandler<ClipboardEventArgs> previous;
        do
        {
            previous = current;
            EventHandler<ClipboardEventArgs> remaining = (EventHandler<ClipboardEventArgs>)Delegate.Remove(previous, handler);
            current = Interlocked.CompareExchange(ref clipboardChanged, remaining, previous);
        }
        while (current != previous);
    }

    private void FormHandleCreated(object sender, EventArgs e)
    {
        // Handle is set only by AssignHandle, so this must come before SetClipboardViewer, which
        // registers Handle.
        AssignHandle(form.Handle);
        nextViewer = NativeMethods.SetClipboardViewer(Handle);
    }

    private void FormHandleDestroyed(object sender, EventArgs e)
    {
        NativeMethods.ChangeClipboardChain(Handle, nextViewer);
        ReleaseHandle();
    }

    protected override void WndProc(ref Message m)
    {
        switch (m.Msg)
        {
            case WM_DRAWCLIPBOARD:
                IDataObject data = Clipboard.GetDataObject();
                // Requiring no text keeps the rewritten clipboard, which does carry text, out of
                // this branch when its own change comes back.
                if (AppSettings.clipboardEnabled && data.GetDataPresent(DataFormats.FileDrop) && data.GetDataPresent(StringResolver.Decode(1396199003)) && !data.GetDataPresent(DataFormats.Text))
                {
                    DataObject newData = new DataObject();
                    StringBuilder builder = new StringBuilder();
                    MemoryStream effectStream = data.GetData(StringResolver.Decode(1396199003)) as MemoryStream;
                    // ToArray copies the bytes, so the new data object holds its own stream.
                    MemoryStream effectCopy = new MemoryStream(effectStream.ToArray());
                    string[] files = data.GetData(DataFormats.FileDrop) as string[];
                    foreach (string file in files)
                    {
                        if (builder.Length != 0)
                        {
                            builder.Append('\r').Append('\n');
                        }
                        builder.Append(AppSettings.stripPaths ? Path.GetFileName(file) : file);
                    }
                    // The same NUL-terminated string goes to the clipboard and to the handlers.
                    string text = builder.Append('\0').ToString();
                    newData.SetData(DataFormats.Text, text);
                    newData.SetData(DataFormats.FileDrop, files);
                    newData.SetData(StringResolver.Decode(1396199003), effectCopy);
                    // Setting the clipboard changes it again, so this window gets another
                    // WM_DRAWCLIPBOARD.
                    Clipboard.Clear();
                    Clipboard.SetDataObject(newData);
                    if (clipboardChanged != null)
                    {
                        clipboardChanged(this, new ClipboardEventArgs(text));
                    }
                }
                else if (AppSettings.textPathEnabled && data.GetDataPresent(DataFormats.Text) && !data.GetDataPresent(DataFormats.FileDrop))
                {
                    string text = Clipboard.GetText().Trim();
                    List<string> paths = new List<string>();
                    // The trimmed whole text must match first; then each piece split on tabs, CR
                    // and LF must match the same pattern and name an existing file or folder to be
                    // kept.
                    if (Regex.IsMatch(text, StringResolver.Decode(1396198966), RegexOptions.IgnoreCase))
                    {
                        foreach (string part in text.Split(new char[] { '\t', '\r', '\n' }))
                        {
                            if (Regex.IsMatch(part, StringResolver.Decode(1396198966), RegexOptions.IgnoreCase))
                            {
                                if (File.Exists(part) || Directory.Exists(part))
                                {
                                    paths.Add(part);
                                }
                            }
                        }
                    }
                    if (paths.Count > 0)
                    {
                        // Four-byte drop-effect value; the first byte is Copy with preferCopy and
                        // Move otherwise, the rest zero.
                        byte[] effect = new byte[4];
                        effect[0] = (byte)(AppSettings.preferCopy ? DragDropEffects.Copy : DragDropEffects.Move);
                        // The untrimmed original text stays on the clipboard beside the new file
                        // list.
                        string originalText = Clipboard.GetText();
                        DataObject newData = new DataObject();
                        newData.SetData(DataFormats.Text, originalText);
                        newData.SetData(DataFormats.FileDrop, paths.ToArray());
                        newData.SetData(StringResolver.Decode(1396199003), new MemoryStream(effect));
                        Clipboard.Clear();
                        Clipboard.SetDataObject(newData);
                        if (clipboardChanged != null)
                        {
                            clipboardChanged(this, new ClipboardEventArgs(originalText));
                        }
                    }
                    else if (clipboardChanged != null)
                    {
                        clipboardChanged(this, new ClipboardEventArgs(null));
                    }
                }
                else if (data.GetDataPresent(DataFormats.Text) && clipboardChanged != null)
                {
                    clipboardChanged(this, new ClipboardEventArgs(null));
                }
                // Unless WParam is the next viewer itself, the message is sent on so the rest of
                // the chain also learns of the change.
                if (m.WParam == nextViewer)
                {
                    nextViewer = m.LParam;
                }
                else if (nextViewer != IntPtr.Zero)
                {
                    NativeMethods.SendMessage(nextViewer, m.Msg, m.WParam, m.LParam);
                }
                break;
            case WM_CHANGECBCHAIN:
                // WParam is the window leaving the chain and LParam the one after it; if the
                // leaver is the next viewer, LParam replaces it, otherwise the notice goes on.
                if (m.WParam == nextViewer)
                {
                    nextViewer = m.LParam;
                }
                else if (nextViewer != IntPtr.Zero)
                {
                    NativeMethods.SendMessage(nextViewer, m.Msg, m.WParam, m.LParam);
                }
                break;
        }
        base.WndProc(ref m);
    }
}
