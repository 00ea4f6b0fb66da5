namespace ViewFile
{
  public partial class ViewFile
  {
    #region Windows_Forms_ViewFile_Size
    private const int MAXIMUM_BUFFER = 160;
    private const int MAXIMUM_ENTRIES_PER_LINE = 8;
    private const int MAXIMUM_LINES = 20;
    private const int VSB_WIDTH = 20;
    #endregion

    #region Windows_Forms_ViewFile_Form_Global_Variables
    private bool display_changed = true;
    private System.IO.FileStream file_stream = null;
    private long file_bytes = 0;
    private int file_lines = 0;
    private bool hexadecimal = true;
    private string input_filename = string.Empty;
    private bool keep_on_top = false;
    private bool key_down = false;
    private string last_initial_directory = string.Empty;
    private string last_initial_directory_filename = string.Empty;
    private int lines_to_scroll = 0;
    private int maximum_textbox_lines = 0;
    private int mouse_wheel_scroll_lines = System.Windows.Forms.SystemInformation.MouseWheelScrollLines;
    private int new_value = 0;
    private long start_at = 0;
    private System.Windows.Forms.VScrollBar textbox_VSB = null;
    private System.Windows.Forms.Timer timer = null;
    private System.Windows.Forms.ToolTip tool_tip = new System.Windows.Forms.ToolTip();
    private bool use_SP = false;
    private string user_viewfile_directory = string.Empty;
    #endregion
    
    public ViewFile()
    {
      this.InitializeComponent();

      System.Windows.Forms.Application.ApplicationExit +=
        new System.EventHandler(OnApplicationExit);
      this.OnApplicationExit(this, System.EventArgs.Empty);

      if (System.Windows.Forms.SystemInformation.MouseWheelPresent)
      {
        this.contents_TB.MouseWheel +=
          new System.Windows.Forms.MouseEventHandler(TB_MouseWheel);
      }

      this.timer = new System.Windows.Forms.Timer();
      this.timer.Interval = TIMER_REPEAT_DELAY;
      this.timer.Tick +=
          new System.EventHandler(TIMER_Tick);
      this.timer.Enabled = false;

      this.initialize_global_variables(this.contents_TB);

      this.signon();
      this.initialize_GUI(this.contents_TB);

      return;
    }
  } // partial class ViewFile
} // namespace ViewFile
