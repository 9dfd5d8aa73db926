/*
 * Checks that a box click updates AppSettings and the settings file at once, and that closing only
 * hides the form to the tray until Exit disposes it.
 */
using System.IO;
using System.Windows.Forms;
using Xunit;

public class StartTests
{
    [Fact]
    public void BoxesSaveAndCloseGoesToTheTrayUntilExit()
    {
        TestUi.Reset(true);
        MainForm form = TestUi.Start();
        Assert.True(TestUi.Field<CheckBox>(form, "checkBox1").Checked);
        TestUi.Click(form, "checkBox3");
        Assert.True(AppSettings.textPathEnabled);
        Assert.Contains("<textPathEnabled>true</textPathEnabled>", File.ReadAllText(TestUi.SettingsPath));

        form.Close();
        Assert.True(TestUi.Pump(() => !form.Visible));
        Assert.True(TestUi.Field<NotifyIcon>(form, "notifyIcon1").Visible);
        // Items[1] is the second entry the designer adds, Exit.
        TestUi.Field<ContextMenuStrip>(form, "trayMenu").Items[1].PerformClick();
        Assert.True(TestUi.Pump(() => form.IsDisposed));
    }
}
