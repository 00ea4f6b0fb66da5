namespace System.Windows.Forms
{
  public static class ControlExtensions
  {
    /// <summary>
    /// Holds off the control's layout while its contents are rewritten.
    /// </summary>
    public static void
    Suspend(this System.Windows.Forms.Control control)
    {
      control.SuspendLayout();

      return;
    }

    /// <summary>
    /// Restores the layout held off by Suspend.
    /// </summary>
    public static void
    Resume(this System.Windows.Forms.Control control)
    {
      control.ResumeLayout();

      return;
    }
  } // static class ControlExtensions
} // namespace System.Windows.Forms
