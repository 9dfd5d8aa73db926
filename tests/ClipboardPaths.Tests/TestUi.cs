using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;

/// <summary>
/// Starts MainForm as the program does and pumps its messages; the clipboard and the settings are
/// global, so the tests run one at a time.
/// </summary>
internal static class TestUi
{
    internal static readonly string SettingsPath = Path.Combine(Application.StartupPath, StringResolver.Decode(1396198900));

    /// <summary>
    /// Gives the settings the values a new process has, and removes the settings file when asked.
    /// </summary>
    internal static void Reset(bool deleteFile)
    {
        AppSettings.placements = new PlacementList();
        AppSettings.clipboardEnabled = true;
        AppSettings.stripPaths = false;
        AppSettings.textPathEnabled = false;
        AppSettings.preferCopy = false;
        AppSettings.reserveFlag = false;
        if (deleteFile)
        {
            File.Delete(SettingsPath);
        }
    }

    internal static MainForm Start()
    {
        MainForm form = new MainForm();
        form.Show();
        Pump(() => false, 0.3);
        return form;
    }

    /// <summary>
    /// Pumps messages until the condition holds or the time is up, and returns the condition.
    /// </summary>
    internal static bool Pump(Func<bool> condition, double seconds = 5)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (!condition() && DateTime.Now < end)
        {
            Application.DoEvents();
            Thread.Sleep(10);
        }
        return condition();
    }

    internal static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }

    /// <summary>
    /// Clicks the box the way a mouse click does: it toggles, then raises Click.
    /// </summary>
    internal static void Click(MainForm form, string boxName)
    {
        typeof(CheckBox).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(Field<CheckBox>(form, boxName), new object[] { EventArgs.Empty });
    }
}
