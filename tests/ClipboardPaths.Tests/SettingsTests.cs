/*
 * Checks that switches and per-screen-size window placements saved by AppSettings are read back
 * when a MainForm starts. It also checks that a moved and resized window returns to the same
 * bounds, and that an unreadable settings file neither blocks the start nor is replaced.
 */
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

public class SettingsTests
{
    [Fact]
    public void SavedSwitchesAndPlacementsAreReadBackByTheStart()
    {
        TestUi.Reset(true);
        AppSettings.clipboardEnabled = false;
        AppSettings.preferCopy = true;
        AppSettings.placements.Find(800, 600).Set(5, 6, 300, 200);
        // With -1, -1 only the size is kept, so Restore leaves the form's own location, as the 40,
        // 50 case below shows.
        AppSettings.placements.Find(1280, 1024).Set(-1, -1, 500, 400);
        AppSettings.Save(TestUi.SettingsPath);
        // Defaults return in memory but the file stays, so the checked values can only come from
        // reading it at start.
        TestUi.Reset(false);

        using (MainForm form = TestUi.Start())
        {
            Assert.False(TestUi.Field<CheckBox>(form, "checkBox1").Checked);
            Assert.True(TestUi.Field<CheckBox>(form, "checkBox4").Checked);
            Assert.False(TestUi.Field<CheckBox>(form, "checkBox2").Checked);
        }
        Assert.False(AppSettings.clipboardEnabled);
        Form small = new Form();
        AppSettings.placements.Find(800, 600).Restore(small);
        Assert.Equal(new Rectangle(5, 6, 300, 200), small.Bounds);
        Form large = new Form();
        large.Location = new Point(40, 50);
        AppSettings.placements.Find(1280, 1024).Restore(large);
        Assert.Equal(new Rectangle(40, 50, 500, 400), large.Bounds);
    }

    [Fact]
    public void AMovedAndResizedWindowComesBackThere()
    {
        TestUi.Reset(true);
        Rectangle bounds;
        using (MainForm form = TestUi.Start())
        {
            form.Location = new Point(120, 90);
            form.Size = new Size(420, 330);
            // Pumping for half a second lets the move and resize be handled before the bounds are
            // read.
            TestUi.Pump(() => false, 0.5);
            bounds = form.Bounds;
        }
        TestUi.Reset(false);
        using (MainForm form = TestUi.Start())
        {
            Assert.Equal(bounds, form.Bounds);
            Assert.Equal(new Size(420, 330), form.Size);
        }
    }

    [Fact]
    public void ADamagedFileNeitherStopsTheStartNorIsOverwritten()
    {
        TestUi.Reset(true);
        // This is truncated XML with a non-boolean value; after a click and a move, the file must
        // still hold exactly this text.
        File.WriteAllText(TestUi.SettingsPath, "<settings><clipboardEnabled>maybe");
        using (MainForm form = TestUi.Start())
        {
            Assert.True(form.Visible);
            TestUi.Click(form, "checkBox2");
            form.Location = new Point(30, 40);
            TestUi.Pump(() => false, 0.3);
        }
        Assert.Equal("<settings><clipboardEnabled>maybe", File.ReadAllText(TestUi.SettingsPath));
    }
}
