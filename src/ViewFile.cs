/*
 * Sets up and tears down the form that shows a file's bytes. It holds the controls, works out how
 * many text rows fit in the contents box, and builds the vertical scrollbar that drives paging
 * through the file. It also puts the form into its starting state, where only the browse prompt
 * and buttons show. The constructor calls OnApplicationExit, initialize_global_variables, signon
 * and initialize_GUI in that order. initialize_global_variables must run before initialize_GUI,
 * because the scrollbar's LargeChange comes from the row count it measures. reinitialize_GUI is
 * the lighter reset run before each new browse, and it also flags the display as changed so the
 * next draw is not skipped.
 */
namespace ViewFile
{
  public partial class ViewFile : System.Windows.Forms.Form
  {
    #region Windows_Forms_ViewFile_Size
    private const string BROWSE_PROMPT = "Browse to file you want displayed";
    /// <summary>
    /// Wheel delta reported for one notch; TB_MouseWheel divides by it to turn a delta into a row
    /// count.
    /// </summary>
    private const int DELTA_UNITS_OF_WHEEL_MOVEMENT = 120;
    /// <summary>
    /// SPACE through TILDE bound the printable ASCII codes that determine_textbox_geometry
    /// measures.
    /// </summary>
    private const int SPACE = 32;
    private const int TILDE = 126;
    #region Time_Out
    /// <summary>
    /// Milliseconds between repeated scroll steps while an arrow or page key is held. TB_KeyDown
    /// forces the first tick to 1 ms, and TIMER_Tick sets this value back.
    /// </summary>
    private const int TIMER_REPEAT_DELAY = 400;
    #endregion
    #region ToolTip_Time_Out
    /// <summary>
    /// Tooltip timings, all in milliseconds.
    /// </summary>
    private const int TOOLTIP_AUTOPOP_DELAY = 3000;
    private const int TOOLTIP_INITIAL_DELAY = 100;
    private const int TOOLTIP_RESHOW_DELAY = 100;
    #endregion
    #endregion

    private System.Windows.Forms.Label input_file_LAB;
    private System.Windows.Forms.TextBox input_file_TB;
    private System.Windows.Forms.Button browse_BUT;
    private System.Windows.Forms.Button exit_BUT;
    private System.Windows.Forms.TextBox contents_TB;
    private System.Windows.Forms.CheckBox use_SP_for_spaces_CHKBX;
    private System.Windows.Forms.CheckBox keep_on_top_CHKBX;
    private System.Windows.Forms.CheckBox hexadecimal_CHKBX;
    private System.Windows.Forms.TextBox file_size_TB;
    private System.Windows.Forms.Label file_size_LAB;
    private System.Windows.Forms.Label start_at_LAB;
    private System.Windows.Forms.TextBox start_at_TB;
    private System.Windows.Forms.GroupBox options_and_size_GB;
    private System.Windows.Forms.Button go_BUT;
    private System.Windows.Forms.GroupBox start_at_and_go_GB;

    /// <summary>
    /// Only the components container is released here; the file stream and timer are released by
    /// OnApplicationExit.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);

      return;
    }

    #region Windows_Form_Designer_generated_code

    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ViewFile));
      this.input_file_LAB = new System.Windows.Forms.Label();
      this.input_file_TB = new System.Windows.Forms.TextBox();
      this.browse_BUT = new System.Windows.Forms.Button();
      this.exit_BUT = new System.Windows.Forms.Button();
      this.contents_TB = new System.Windows.Forms.TextBox();
      this.use_SP_for_spaces_CHKBX = new System.Windows.Forms.CheckBox();
      this.keep_on_top_CHKBX = new System.Windows.Forms.CheckBox();
      this.hexadecimal_CHKBX = new System.Windows.Forms.CheckBox();
      this.file_size_TB = new System.Windows.Forms.TextBox();
      this.file_size_LAB = new System.Windows.Forms.Label();
      this.start_at_LAB = new System.Windows.Forms.Label();
      this.start_at_TB = new System.Windows.Forms.TextBox();
      this.options_and_size_GB = new System.Windows.Forms.GroupBox();
      this.go_BUT = new System.Windows.Forms.Button();
      this.start_at_and_go_GB = new System.Windows.Forms.GroupBox();
      this.options_and_size_GB.SuspendLayout();
      this.start_at_and_go_GB.SuspendLayout();
      this.SuspendLayout();
      // 
      // input_file_LAB
      // 
      this.input_file_LAB.AutoSize = true;
      this.input_file_LAB.Location = new System.Drawing.Point(9, 17);
      this.input_file_LAB.Margin = new System.Windows.Forms.Padding(5, 0, 5, 0);
      this.input_file_LAB.Name = "input_file_LAB";
      this.input_file_LAB.Size = new System.Drawing.Size(91, 25);
      this.input_file_LAB.TabIndex = 1;
      this.input_file_LAB.Text = "Input File";
      // 
      // input_file_TB
      // 
      this.input_file_TB.Location = new System.Drawing.Point(108, 12);
      this.input_file_TB.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
      this.input_file_TB.MaxLength = 89;
      this.input_file_TB.Name = "input_file_TB";
      this.input_file_TB.Size = new System.Drawing.Size(990, 30);
      this.input_file_TB.TabIndex = 2;
      this.input_file_TB.Text = "12345678901234567890123456789012345678901234567890123456789012345678901234567890" +
    "123456789";
      // 
      // browse_BUT
      // 
      this.browse_BUT.Location = new System.Drawing.Point(1113, 10);
      this.browse_BUT.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
      this.browse_BUT.Name = "browse_BUT";
      this.browse_BUT.Size = new System.Drawing.Size(100, 39);
      this.browse_BUT.TabIndex = 0;
      this.browse_BUT.Tag = "browse_BUT";
      this.browse_BUT.Text = "Browse";
      this.browse_BUT.UseVisualStyleBackColor = true;
      this.browse_BUT.Click += new System.EventHandler(this.BUT_Click);
      // 
      // exit_BUT
      // 
      this.exit_BUT.Location = new System.Drawing.Point(1113, 575);
      this.exit_BUT.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
      this.exit_BUT.Name = "exit_BUT";
      this.exit_BUT.Size = new System.Drawing.Size(100, 39);
      this.exit_BUT.TabIndex = 5;
      this.exit_BUT.Tag = "exit_BUT";
      this.exit_BUT.Text = "Exit";
      this.exit_BUT.UseVisualStyleBackColor = true;
      this.exit_BUT.Click += new System.EventHandler(this.BUT_Click);
      // 
      // contents_TB
      // 
      this.contents_TB.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
      this.contents_TB.Font = new System.Drawing.Font("Lucida Console", 12F);
      this.contents_TB.Location = new System.Drawing.Point(13, 125);
      this.contents_TB.Margin = new System.Windows.Forms.Padding(4);
      this.contents_TB.Multiline = true;
      this.contents_TB.Name = "contents_TB";
      this.contents_TB.ReadOnly = true;
      this.contents_TB.Size = new System.Drawing.Size(1200, 413);
      this.contents_TB.TabIndex = 3;
      this.contents_TB.Text = "1\r\n2\r\n3\r\n4\r\n5\r\n6\r\n7\r\n8\r\n9\r\n0\r\n1\r\n2\r\n3\r\n4\r\n5\r\n6\r\n7\r\n8\r\n9\r" +
    "\n0";
      this.contents_TB.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TB_KeyDown);
      this.contents_TB.KeyUp += new System.Windows.Forms.KeyEventHandler(this.TB_KeyUp);
      // 
      // use_SP_for_spaces_CHKBX
      // 
      this.use_SP_for_spaces_CHKBX.AutoSize = true;
      this.use_SP_for_spaces_CHKBX.Location = new System.Drawing.Point(404, 25);
      this.use_SP_for_spaces_CHKBX.Margin = new System.Windows.Forms.Padding(4);
      this.use_SP_for_spaces_CHKBX.Name = "use_SP_for_spaces_CHKBX";
      this.use_SP_for_spaces_CHKBX.Size = new System.Drawing.Size(217, 29);
      this.use_SP_for_spaces_CHKBX.TabIndex = 5;
      this.use_SP_for_spaces_CHKBX.Tag = "use_SP_for_spaces_CHKBX";
      this.use_SP_for_spaces_CHKBX.Text = "Use <SP> for spaces";
      this.use_SP_for_spaces_CHKBX.UseVisualStyleBackColor = true;
      this.use_SP_for_spaces_CHKBX.CheckedChanged += new System.EventHandler(this.CHKBX_CheckedChanged);
      // 
      // keep_on_top_CHKBX
      // 
      this.keep_on_top_CHKBX.AutoSize = true;
      this.keep_on_top_CHKBX.Location = new System.Drawing.Point(208, 25);
      this.keep_on_top_CHKBX.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
      this.keep_on_top_CHKBX.Name = "keep_on_top_CHKBX";
      this.keep_on_top_CHKBX.Size = new System.Drawing.Size(145, 29);
      this.keep_on_top_CHKBX.TabIndex = 2;
      this.keep_on_top_CHKBX.Text = "Keep on Top";
      this.keep_on_top_CHKBX.UseVisualStyleBackColor = true;
      this.keep_on_top_CHKBX.CheckedChanged += new System.EventHandler(this.CHKBX_CheckedChanged);
      // 
      // hexadecimal_CHKBX
      // 
      this.hexadecimal_CHKBX.AutoSize = true;
      this.hexadecimal_CHKBX.Checked = true;
      this.hexadecimal_CHKBX.CheckState = System.Windows.Forms.CheckState.Checked;
      this.hexadecimal_CHKBX.Location = new System.Drawing.Point(12, 25);
      this.hexadecimal_CHKBX.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
      this.hexadecimal_CHKBX.Name = "hexadecimal_CHKBX";
      this.hexadecimal_CHKBX.Size = new System.Drawing.Size(144, 29);
      this.hexadecimal_CHKBX.TabIndex = 1;
      this.hexadecimal_CHKBX.Text = "Hexadecimal";
      this.hexadecimal_CHKBX.UseVisualStyleBackColor = true;
      this.hexadecimal_CHKBX.CheckedChanged += new System.EventHandler(this.CHKBX_CheckedChanged);
      // 
      // file_size_TB
      // 
      this.file_size_TB.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
      this.file_size_TB.Location = new System.Drawing.Point(179, 23);
      this.file_size_TB.Margin = new System.Windows.Forms.Padding(4);
      this.file_size_TB.Name = "file_size_TB";
      this.file_size_TB.ReadOnly = true;
      this.file_size_TB.Size = new System.Drawing.Size(132, 30);
      this.file_size_TB.TabIndex = 8;
      this.file_size_TB.Tag = "file_size_TB";
      this.file_size_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      // 
      // file_size_LAB
      // 
      this.file_size_LAB.AutoSize = true;
      this.file_size_LAB.Location = new System.Drawing.Point(4, 26);
      this.file_size_LAB.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.file_size_LAB.Name = "file_size_LAB";
      this.file_size_LAB.Size = new System.Drawing.Size(153, 25);
      this.file_size_LAB.TabIndex = 7;
      this.file_size_LAB.Tag = "file_size_LAB";
      this.file_size_LAB.Text = "File Size (bytes)";
      // 
      // start_at_LAB
      // 
      this.start_at_LAB.AutoSize = true;
      this.start_at_LAB.Location = new System.Drawing.Point(338, 26);
      this.start_at_LAB.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
      this.start_at_LAB.Name = "start_at_LAB";
      this.start_at_LAB.Size = new System.Drawing.Size(133, 25);
      this.start_at_LAB.TabIndex = 9;
      this.start_at_LAB.Text = "Start At (byte)";
      // 
      // start_at_TB
      // 
      this.start_at_TB.Location = new System.Drawing.Point(476, 23);
      this.start_at_TB.Margin = new System.Windows.Forms.Padding(4);
      this.start_at_TB.Name = "start_at_TB";
      this.start_at_TB.Size = new System.Drawing.Size(140, 30);
      this.start_at_TB.TabIndex = 10;
      this.start_at_TB.Text = "0";
      this.start_at_TB.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.start_at_TB.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numeric_TB_KeyPress);
      // 
      // options_and_size_GB
      // 
      this.options_and_size_GB.Controls.Add(this.hexadecimal_CHKBX);
      this.options_and_size_GB.Controls.Add(this.keep_on_top_CHKBX);
      this.options_and_size_GB.Controls.Add(this.use_SP_for_spaces_CHKBX);
      this.options_and_size_GB.Location = new System.Drawing.Point(9, 542);
      this.options_and_size_GB.Margin = new System.Windows.Forms.Padding(4);
      this.options_and_size_GB.Name = "options_and_size_GB";
      this.options_and_size_GB.Padding = new System.Windows.Forms.Padding(4);
      this.options_and_size_GB.Size = new System.Drawing.Size(630, 72);
      this.options_and_size_GB.TabIndex = 4;
      this.options_and_size_GB.TabStop = false;
      this.options_and_size_GB.Tag = "options_and_size_GB";
      // 
      // go_BUT
      // 
      this.go_BUT.Location = new System.Drawing.Point(631, 19);
      this.go_BUT.Name = "go_BUT";
      this.go_BUT.Size = new System.Drawing.Size(100, 39);
      this.go_BUT.TabIndex = 11;
      this.go_BUT.Text = "Go";
      this.go_BUT.UseVisualStyleBackColor = true;
      this.go_BUT.Click += new System.EventHandler(this.BUT_Click);
      // 
      // start_at_and_go_GB
      // 
      this.start_at_and_go_GB.Controls.Add(this.start_at_LAB);
      this.start_at_and_go_GB.Controls.Add(this.file_size_LAB);
      this.start_at_and_go_GB.Controls.Add(this.start_at_TB);
      this.start_at_and_go_GB.Controls.Add(this.go_BUT);
      this.start_at_and_go_GB.Controls.Add(this.file_size_TB);
      this.start_at_and_go_GB.Location = new System.Drawing.Point(470, 48);
      this.start_at_and_go_GB.Name = "start_at_and_go_GB";
      this.start_at_and_go_GB.Size = new System.Drawing.Size(743, 66);
      this.start_at_and_go_GB.TabIndex = 12;
      this.start_at_and_go_GB.TabStop = false;
      // 
      // ViewFile
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(12F, 25F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1226, 619);
      this.Controls.Add(this.start_at_and_go_GB);
      this.Controls.Add(this.options_and_size_GB);
      this.Controls.Add(this.contents_TB);
      this.Controls.Add(this.exit_BUT);
      this.Controls.Add(this.browse_BUT);
      this.Controls.Add(this.input_file_TB);
      this.Controls.Add(this.input_file_LAB);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.Margin = new System.Windows.Forms.Padding(5, 6, 5, 6);
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "ViewFile";
      this.Text = "View File";
      this.options_and_size_GB.ResumeLayout(false);
      this.options_and_size_GB.PerformLayout();
      this.start_at_and_go_GB.ResumeLayout(false);
      this.start_at_and_go_GB.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #region ViewFile_Method_Routines
    /// <summary>
    /// Closes the file stream and disposes the timer, setting both fields to null so a repeated
    /// call does nothing. When the constructor calls it, the timer has not been created yet and no
    /// file is open, so nothing happens there.
    /// </summary>
    private void OnApplicationExit(object sender, System.EventArgs e)
    {
      if (this.file_stream != null)
      {
        this.file_stream.Close();
        this.file_stream.Dispose();
        this.file_stream = null;
      }
      if (this.timer != null)
      {
        // A running timer is stopped before disposal so no tick fires on a disposed object.
        if (this.timer.Enabled)
        {
          this.timer.Stop();
        }
        this.timer.Dispose();
        this.timer = null;
      }

      return;
    }

    #region Windows_Forms_ViewFile_Method_Routines
    #region Windows_Forms_ViewFile_Private_Method_Routines
    /// <summary>
    /// Measures each printable ASCII character in the box's font, keeps the tallest height, and
    /// divides the box height by it. For example, a 413-pixel box with a tallest glyph of 20 pixels
    /// gives 20 rows, because the integer division drops the partial row.
    /// </summary>
    private void
    determine_textbox_geometry(System.Windows.Forms.TextBox text_box)
    {
      int maximum_height = 0;
      System.Drawing.Font font = text_box.Font;
      // An unbounded proposed area keeps a single glyph from being clipped or wrapped while it is
      // measured.
      System.Drawing.Size proposed_text_area = 
         new System.Drawing.Size(int.MaxValue,int.MaxValue);

      for (int code = SPACE; code <= TILDE;code++)
      {
        char ch = System.Convert.ToChar(code);
        System.Drawing.Size text_size =
          System.Windows.Forms.TextRenderer.MeasureText(ch.ToString(),
            font,proposed_text_area,
            System.Windows.Forms.TextFormatFlags.Default);
          
        if (text_size.Height > maximum_height)
        {
          maximum_height = text_size.Height;
        }
      }

      this.maximum_textbox_lines = text_box.Size.Height / maximum_height;
    }

    private void
    signon()
    {
      string[] version =
        this.ProductVersion.Split(new char[] { '.' },
                                  System.StringSplitOptions.RemoveEmptyEntries);

      this.Text =
        string.Format("{0} V{1}.{2}",
                      this.ProductName,
                      version[0],
                      version[1]);
      this.Icon = global::ViewFile.Properties.Resources.ViewFileIcon;
      this.StartPosition =
        System.Windows.Forms.FormStartPosition.CenterScreen;

      return;
    }

    /// <summary>
    /// Hooked to MouseEnter of each control that has a tip. The ToolTip is switched off and back on
    /// every time the pointer enters one of them.
    /// </summary>
    private void
    tooltip_reinitializer(object sender,System.EventArgs e)
    {
      this.tool_tip.Active = false;
      this.tool_tip.Active = true;

      return;
    }

    /// <summary>
    /// Only the three check boxes and the Browse and Exit buttons get tips; Go and the text boxes
    /// have none.
    /// </summary>
    private void
    initialize_tooltips()
    {
      this.tool_tip.InitialDelay = TOOLTIP_INITIAL_DELAY;
      this.tool_tip.ReshowDelay = TOOLTIP_RESHOW_DELAY;
      this.tool_tip.AutoPopDelay = TOOLTIP_AUTOPOP_DELAY;

      this.tool_tip.SetToolTip(this.hexadecimal_CHKBX,
                 "Set for hexadecimal; clear for decimal");
      this.hexadecimal_CHKBX.MouseEnter +=
        new System.EventHandler(this.tooltip_reinitializer);

      this.tool_tip.SetToolTip(this.keep_on_top_CHKBX,
                 "Set to keep ViewFile on top");
      this.keep_on_top_CHKBX.MouseEnter +=
        new System.EventHandler(this.tooltip_reinitializer);

      this.tool_tip.SetToolTip(this.use_SP_for_spaces_CHKBX,
                 "Set to replace spaces with <SP>");
      this.use_SP_for_spaces_CHKBX.MouseEnter +=
        new System.EventHandler(this.tooltip_reinitializer);

      this.tool_tip.SetToolTip(this.exit_BUT,
                 "Click to exit ViewFile");
      this.exit_BUT.MouseEnter +=
        new System.EventHandler(this.tooltip_reinitializer);

      this.tool_tip.SetToolTip(this.browse_BUT,
                 "Click to select file to display");
      this.browse_BUT.MouseEnter +=
        new System.EventHandler(this.tooltip_reinitializer);

      return;
    }

    /// <summary>
    /// The geometry is measured first, because initialize_GUI later sizes the scrollbar's
    /// LargeChange from maximum_textbox_lines.
    /// </summary>
    private void
    initialize_global_variables(System.Windows.Forms.TextBox text_box)
    {
      this.determine_textbox_geometry(text_box);

      this.hexadecimal = true;
      this.input_filename = string.Empty;
      this.keep_on_top = false;
      this.start_at = 0;
      this.use_SP = false;
      // The per-user folder is USERPROFILE plus the product name, with spaces turned into
      // underscores and backslashes into forward slashes. A product name of "My App" would give a
      // path ending in "/My_App".
      this.user_viewfile_directory =
        string.Format("{0}/{1}",
                      System.Environment.GetEnvironmentVariable("USERPROFILE"),
                      System.Windows.Forms.Application.ProductName.Replace(" ","_")).Replace("\\","/");
      if (!System.IO.Directory.Exists(this.user_viewfile_directory))
      {
        System.IO.Directory.CreateDirectory(this.user_viewfile_directory);
      }
      // File holding the directory of the last chosen file; browse reads it and writes it.
      this.last_initial_directory_filename =
        string.Format("{0}/last_directory.dat",
                      this.user_viewfile_directory);
      this.initialize_tooltips();

      return;
    }

    /// <summary>
    /// Builds a scrollbar placed inside the right edge of the text box. LargeChange is half the
    /// visible rows, so 20 rows give 10. Maximum and Value start at int.MaxValue; display_file
    /// later sets Maximum to the file's row count and Value to 0.
    /// </summary>
    private System.Windows.Forms.VScrollBar
    initialize_VScrollBar(System.Windows.Forms.TextBox text_box)
    {
      System.Windows.Forms.VScrollBar vertical_SB =
        new System.Windows.Forms.VScrollBar();

      vertical_SB.Cursor = System.Windows.Forms.Cursors.Arrow;
      vertical_SB.LargeChange = this.maximum_textbox_lines / 2;
      vertical_SB.Location =
        new System.Drawing.Point((text_box.Width - VSB_WIDTH), 0);
      vertical_SB.Maximum = int.MaxValue;
      vertical_SB.Minimum = 0;
      vertical_SB.Name = "textbox_VSB";
      vertical_SB.Size = new System.Drawing.Size(VSB_WIDTH, text_box.Height - 3);
      vertical_SB.SmallChange = 1;
      vertical_SB.Value = int.MaxValue;
      vertical_SB.Scroll +=
        new System.Windows.Forms.ScrollEventHandler(this.TB_VSB_Scroll);

      return vertical_SB;
    }

    private void
    initialize_GUI(System.Windows.Forms.TextBox text_box)
    {
      // Any earlier scrollbar is removed from the box and disposed first, so the box hosts only
      // one.
      if (this.textbox_VSB != null)
      {
        text_box.Controls.Remove(this.textbox_VSB);
        this.textbox_VSB.Dispose();
        this.textbox_VSB = null;
      }
      this.textbox_VSB = this.initialize_VScrollBar(text_box);
      text_box.Controls.Add(this.textbox_VSB);

      this.textbox_VSB.Visible = false;
      text_box.Visible = false;

      this.browse_BUT.Visible = true;

      this.input_file_LAB.Visible = true;
      this.input_file_TB.ForeColor = System.Drawing.Color.Gray;
      this.input_file_TB.Text = BROWSE_PROMPT;
      this.input_file_TB.Visible = true;

      this.file_size_LAB.Visible = true;
      this.file_size_TB.Visible = true;
      this.file_bytes = 0;
      this.file_size_TB.Text = file_bytes.ToString();

      this.start_at_LAB.Visible = true;
      this.start_at_TB.Visible = true;
      this.start_at = 0;
      this.start_at_TB.Text = start_at.ToString();

      this.go_BUT.Visible = true;

      // Both group boxes stay hidden until a file is chosen (Start At and Go) or first displayed
      // (options).
      this.start_at_and_go_GB.Visible = false;

      // The check boxes are set from the fields rather than the other way round, so they match the
      // defaults just set in initialize_global_variables.
      this.hexadecimal_CHKBX.Checked = this.hexadecimal;
      this.hexadecimal_CHKBX.Visible = true;
      this.keep_on_top_CHKBX.Checked = this.keep_on_top;
      this.keep_on_top_CHKBX.Visible = true;
      this.use_SP_for_spaces_CHKBX.Checked = this.use_SP;
      this.use_SP_for_spaces_CHKBX.Visible = true;
      this.options_and_size_GB.Visible = false;

      this.exit_BUT.Visible = true;

      return;
    }

    /// <summary>
    /// Like initialize_GUI but without resetting fields or options. Setting display_changed makes
    /// the next display_input_file redraw even if the row number has not changed.
    /// </summary>
    private void
    reinitialize_GUI(System.Windows.Forms.TextBox text_box)
    {
      this.display_changed = true;
      if (this.textbox_VSB != null)
      {
        text_box.Controls.Remove(this.textbox_VSB);
        this.textbox_VSB.Dispose();
        this.textbox_VSB = null;
      }
      this.textbox_VSB = this.initialize_VScrollBar(text_box);
      text_box.Controls.Add(this.textbox_VSB);
      this.textbox_VSB.Visible = false;
      text_box.Visible = false;
      this.input_file_TB.Text = BROWSE_PROMPT;

      return;
    }

    #endregion
    #endregion
    #endregion
  } // partial class ViewFile
} // namespace ViewFile
