/*
 * Carries one clipboard text, or null, from ClipboardWatcher to its handlers.
 */
using System;

public sealed class ClipboardEventArgs : EventArgs
{
    private string content;

    public ClipboardEventArgs(string content)
    {
        this.content = content;
    }

    public string GetContent()
    {
        return content;
    }
}
