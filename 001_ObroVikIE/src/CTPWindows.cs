/*
 * Owns one borderless ADXIETaskPane form, created in the constructor and disposed at most once,
 * from either Dispose or the finalizer.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ObroVik.IE
{
  internal class CTPWindows : IDisposable
  {
    private bool disposed;
    private ADXIETaskPane taskPane;

    public CTPWindows()
    {
      this.taskPane = new ADXIETaskPane();
    }

    ~CTPWindows()
    {
      this.Dispose();
    }

    public void Dispose()
    {
      if (!this.disposed)
      {
        this.disposed = true;
        if (this.taskPane != null)
          this.taskPane.Dispose();
      }
    }

    public void AddTaskPane(object taskPaneObj)
    {
    }

    public void RemoveTaskPane(object taskPaneObj)
    {
    }

    public void RemoveAllTaskPanes()
    {
    }

    public void Refresh()
    {
    }
  }

  internal class ADXIETaskPane : Form
  {
    private System.ComponentModel.IContainer components = null;

    public ADXIETaskPane()
    {
      InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout gives an 80 by 56 client area on a 96 DPI base, with no border, icon or
    /// taskbar entry, and with drops accepted.
    /// </summary>
    private void InitializeComponent()
    {
      this.SuspendLayout();
      // 
      // ADXIETaskPane
      // 
      this.AllowDrop = true;
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(80, 56);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ADXIETaskPane";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.Text = "ADXIETaskPane";
      this.ResumeLayout(false);

    }
  }
}
