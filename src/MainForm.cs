/*
 * Main window that shows the switches as check boxes, shows text from ClipboardWatcher, hides to
 * the tray instead of closing, and remembers its place for each screen size. Settings load once in
 * OnLoad. After that, each box click, and each move or resize in normal state, rewrites the whole
 * settings file unless loading failed. Moves and resizes are ignored until isLoaded is set, so
 * restoring the saved placement does not record itself.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

public sealed partial class MainForm : Form
{
    private ClipboardWatcher clipboardWatcher;
    private Screen currentScreen;
    private bool isLoaded;
    private IContainer components;
    private CheckBox checkBox1;
    private CheckBox checkBox2;
    private CheckBox checkBox3;
    private CheckBox checkBox4;
    private NotifyIcon notifyIcon1;
    private CheckBox checkBox5;
    private TextBox textBox1;
    private ContextMenuStrip trayMenu = new ContextMenuStrip();
    private bool saveSettings = true;
    /// <summary>
    /// The settings file sits beside the executable, under a name returned by
    /// StringResolver.Decode.
    /// </summary>
    private string settingsPath = Path.Combine(Application.StartupPath, StringResolver.Decode(1396198900));

    public MainForm()
    {
        // Created before the form has a handle, since the watcher joins the clipboard chain only
        // from HandleCreated.
        clipboardWatcher = new ClipboardWatcher(this);
        InitializeComponent();
        clipboardWatcher.AddHandler(new EventHandler<ClipboardEventArgs>(OnClipboardChanged));
    }

    /// <summary>
    /// Reads the settings file when there is one, shows the switches and places the window for
    /// the current screen size.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);
        if (File.Exists(settingsPath))
        {
            try
            {
                AppSettings.Load(settingsPath);
            }
            catch (Exception)
            {
                // A file that cannot be read is kept as it is, so nothing is saved over it.
                saveSettings = false;
            }
        }
        checkBox1.Checked = AppSettings.clipboardEnabled;
        checkBox2.Checked = AppSettings.stripPaths;
        checkBox3.Checked = AppSettings.textPathEnabled;
        checkBox4.Checked = AppSettings.preferCopy;
        checkBox5.Checked = AppSettings.reserveFlag;
        UpdateCurrentScreen();
        // For an unseen screen size Find adds a default entry, whose position of -1, -1 leaves the
        // form's location as it is.
        AppSettings.placements.Find(currentScreen.Bounds.Width, currentScreen.Bounds.Height).Restore(this);
        isLoaded = true;
    }

    /// <summary>
    /// Sets the switches from the boxes and saves them.
    /// </summary>
    private void CheckBoxClick(object sender, EventArgs e)
    {
        // Every switch is read back from its box, whichever box was clicked.
        AppSettings.clipboardEnabled = checkBox1.Checked;
        AppSettings.stripPaths = checkBox2.Checked;
        AppSettings.textPathEnabled = checkBox3.Checked;
        AppSettings.preferCopy = checkBox4.Checked;
        AppSettings.reserveFlag = checkBox5.Checked;
        if (saveSettings)
        {
            AppSettings.Save(settingsPath);
        }
    }

    private void OnClipboardChanged(object sender, ClipboardEventArgs e)
    {
        // Null content clears the box.
        textBox1.Text = e.GetContent();
    }

    private void UpdateCurrentScreen()
    {
        currentScreen = Screen.FromControl(this);
    }

    /// <summary>
    /// Brings the window back from the tray.
    /// </summary>
    private void ShowWindow(object sender, EventArgs e)
    {
        Visible = true;
        WindowState = FormWindowState.Normal;
        notifyIcon1.Visible = false;
    }

    private void ExitClick(object sender, EventArgs e)
    {
        Application.Exit();
    }

    protected override void OnLocationChanged(EventArgs e)
    {
        base.OnLocationChanged(e);
        if (!isLoaded)
        {
            return;
        }
        // A minimized window's position is not one to restore, so it is skipped before the screen
        // is looked up.
        if (WindowState == FormWindowState.Minimized)
        {
            return;
        }
        UpdateCurrentScreen();
        // Only a normal, non-empty window is recorded, under the size of the screen it is now on;
        // moving onto a 1920 by 1080 screen updates or adds that screen's entry.
        if (Height < 1 || Width < 1 || WindowState != FormWindowState.Normal)
        {
            return;
        }
        AppSettings.placements.Find(currentScreen.Bounds.Width, currentScreen.Bounds.Height).Set(Left, Top, Width, Height);
        if (saveSettings)
        {
            AppSettings.Save(settingsPath);
        }
    }

    protected override void OnFormClosing(FormClosingEventArgs e)
    {
        base.OnFormClosing(e);
        // Only a user close becomes minimizing; other reasons, such as Application.Exit, let the
        // form close.
        if (e.CloseReason != CloseReason.UserClosing)
        {
            return;
        }
        WindowState = FormWindowState.Minimized;
        e.Cancel = true;
    }

    protected override void OnSizeChanged(EventArgs e)
    {
        base.OnSizeChanged(e);
        if (WindowState == FormWindowState.Minimized)
        {
            // ShowWindow undoes both steps.
            notifyIcon1.Visible = true;
            Visible = false;
            return;
        }
        // Maximized bounds are not recorded, as they would replace the restorable size.
        if (!isLoaded || WindowState != FormWindowState.Normal)
        {
            return;
        }
        // Resizes are recorded the same way as moves in OnLocationChanged.
        UpdateCurrentScreen();
        AppSettings.placements.Find(currentScreen.Bounds.Width, currentScreen.Bounds.Height).Set(Left, Top, Width, Height);
        if (saveSettings)
        {
            AppSettings.Save(settingsPath);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && components != null)
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }
}
