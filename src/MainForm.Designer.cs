using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

public sealed partial class MainForm
{
    private void InitializeComponent()
    {
        components = new Container();
        checkBox1 = new CheckBox();
        checkBox2 = new CheckBox();
        checkBox3 = new CheckBox();
        checkBox4 = new CheckBox();
        checkBox5 = new CheckBox();
        textBox1 = new TextBox();
        notifyIcon1 = new NotifyIcon();
        SuspendLayout();
        checkBox1.Dock = DockStyle.Top;
        checkBox1.Text = "Copied files: add their paths as text";
        checkBox1.Click += new EventHandler(CheckBoxClick);
        checkBox2.Dock = DockStyle.Top;
        checkBox2.Text = "File names only";
        checkBox2.Click += new EventHandler(CheckBoxClick);
        checkBox3.Dock = DockStyle.Top;
        checkBox3.Text = "Copied text naming files: add the files";
        checkBox3.Click += new EventHandler(CheckBoxClick);
        checkBox4.Dock = DockStyle.Top;
        checkBox4.Text = "Those files: copy, not move";
        checkBox4.Click += new EventHandler(CheckBoxClick);
        checkBox5.Dock = DockStyle.Top;
        checkBox5.Text = "Reserved";
        checkBox5.Click += new EventHandler(CheckBoxClick);
        textBox1.Dock = DockStyle.Fill;
        textBox1.Multiline = true;
        textBox1.ReadOnly = true;
        textBox1.ScrollBars = ScrollBars.Both;
        trayMenu.Items.Add("Show", null, new EventHandler(ShowWindow));
        trayMenu.Items.Add("Exit", null, new EventHandler(ExitClick));
        // Added by hand: Mono's NotifyIcon(IContainer) leaves the container empty, and an icon
        // that is never disposed fails in its finalizer when the program ends.
        components.Add(notifyIcon1);
        notifyIcon1.Icon = SystemIcons.Application;
        notifyIcon1.Text = "ClipboardPaths";
        notifyIcon1.ContextMenuStrip = trayMenu;
        notifyIcon1.DoubleClick += new EventHandler(ShowWindow);
        ClientSize = new Size(340, 256);
        Controls.Add(textBox1);
        Controls.Add(checkBox5);
        Controls.Add(checkBox4);
        Controls.Add(checkBox3);
        Controls.Add(checkBox2);
        Controls.Add(checkBox1);
        StartPosition = FormStartPosition.Manual;
        Text = "ClipboardPaths";
        ResumeLayout(false);
        PerformLayout();
    }
}
