using System;
using System.Windows.Forms;

internal static class Program
{
    /// <summary>
    /// Starts the program with its main window.
    /// </summary>
    [STAThread]
    private static void Main()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new MainForm());
    }
}
