/*
 * Reads the chosen file in fixed windows and shows each window as rows of eight byte values, each
 * followed by its starting offset and printable characters. It also routes the buttons, check
 * boxes, keys, wheel and scrollbar to that renderer. Browse picks the file, remembers its folder,
 * opens a read stream and records the size and row count; Go then checks Start At and calls
 * display_file, which sets the scrollbar range. Every scroll source stores a target row in the
 * shared new_value and calls display_input_file. That method clamps the row, skips the redraw when
 * the row is unchanged unless display_changed is set, then seeks and rewrites up to twenty rows.
 * The hexadecimal and <SP> options set display_changed to force a redraw at the current row.
 */
namespace ViewFile
{
  public partial class ViewFile : System.Windows.Forms.Form
  {
    /// <summary>
    /// Seeks from the start of the file, then makes one Read into data. bytes_read may be less than
    /// data.Length near the end of the file, and is 0 at or past the end.
    /// </summary>
    private void
    read_data(System.IO.FileStream stream,
              long byte_offset, byte[] data, ref int bytes_read)
    {
      bytes_read = 0;

      stream.Seek(byte_offset,System.IO.SeekOrigin.Begin);
      bytes_read = stream.Read(data,0,data.Length);

      return;
    }

    /// <summary>
    /// Each entry is four characters wide in both modes: "XX" plus two spaces, or three
    /// right-aligned digits plus one space. This keeps the offset column aligned. The matching
    /// printable form goes to ch_buffer.
    /// </summary>
    private void
    insert_a_byte(ref System.Text.StringBuilder digits_buffer,
                  ref System.Text.StringBuilder ch_buffer,
                  byte a_byte)
    {

      if (this.hexadecimal)
      {
        digits_buffer.AppendFormat("{0:X2}  ", a_byte);
      }
      else
      {
        digits_buffer.AppendFormat("{0,3:D} ", a_byte);
      }
      // use_SP is passed along so the character column follows the <SP> option.
      ch_buffer.Append(Byte2String.byte_2_string(a_byte,this.use_SP));

      return;
    }

    /// <summary>
    /// Finishes one row by adding the offset column and then the characters, writes the row and a
    /// newline into the box, and empties both builders for the next row. For a row starting at byte
    /// 16, the middle reads "|" then 16 right-aligned in ten places, then "|". starting_byte then
    /// advances to 24.
    /// </summary>
    private void
    complete_line(ref System.Text.StringBuilder digits_buffer,
                   ref System.Text.StringBuilder ch_buffer,
                   ref long starting_byte,
                   ref System.Windows.Forms.TextBox text_box)
    {
      digits_buffer.AppendFormat("    | {0,10:D} | ",starting_byte);
      starting_byte += MAXIMUM_ENTRIES_PER_LINE;
      digits_buffer.Append(ch_buffer.ToString());
      text_box.AppendText(digits_buffer.ToString());
      text_box.AppendText(System.Environment.NewLine);
      ch_buffer.Length = 0;
      digits_buffer.Length = 0;

      return;
    }

    /// <summary>
    /// Renders the rows starting at row new_value. The shared new_value is clamped here, so callers
    /// may set it out of range.
    /// </summary>
    private void
    display_input_file()
    {
      byte[] buffer = new byte[MAXIMUM_BUFFER];
      int buffer_index = 0;
      long byte_offset = 0;
      int bytes_read = 0;
      System.Text.StringBuilder ch_buffer = new System.Text.StringBuilder();
      System.Text.StringBuilder digits_buffer = new System.Text.StringBuilder();
      int lines = 0;
      int remaining_bytes = 0;
      int remaining_entries = 0;
      long starting_byte = 0;

      // new_value is clamped into 0 through Maximum minus MAXIMUM_LINES before it is compared with
      // or assigned to the scrollbar. This way Home, End and large wheel or key steps land on the
      // nearest allowed row.
      this.new_value = System.Math.Max(0,System.Math.Min(this.new_value,
                                           this.textbox_VSB.Maximum - 
                                            MAXIMUM_LINES));
      // When nothing forces a redraw, an unchanged row means the box already shows the right
      // bytes, so no file read is needed.
      if (!this.display_changed)
      {
        if (this.new_value == this.textbox_VSB.Value)
        {
          return;
        }
      }
      else
      {
        this.display_changed = false;
      }
      System.Windows.Forms.ControlExtensions.Suspend(this.contents_TB);
      this.contents_TB.Clear();
      // Row index to byte offset, with the cast to long taken before the multiply so a large row
      // cannot overflow int; row 3 starts at byte 24. With a three-row file, Maximum minus 20 is
      // negative, so the clamp above leaves row 0.
      byte_offset = (long)this.new_value * MAXIMUM_ENTRIES_PER_LINE;
      this.textbox_VSB.Value = this.new_value;
      // The buffer holds MAXIMUM_BUFFER = 160 bytes, exactly MAXIMUM_LINES rows of eight.
      this.read_data(this.file_stream,byte_offset,buffer,ref bytes_read);
      // For example, 13 bytes read give 1 full row and 5 entries for a short last row.
      lines = bytes_read / MAXIMUM_ENTRIES_PER_LINE;
      remaining_entries = bytes_read % MAXIMUM_ENTRIES_PER_LINE;
      ch_buffer.Length = 0;
      digits_buffer.Length = 0;
      buffer_index = 0;
      starting_byte = byte_offset;
      // Start At is kept in step with the first byte on screen, so Go redisplays from the current
      // position.
      this.start_at_TB.Text = starting_byte.ToString();
      for (int i = 0;i < lines;i++)
      {
        for (int j = 0;j < MAXIMUM_ENTRIES_PER_LINE;j++)
        {
          this.insert_a_byte(ref digits_buffer,ref ch_buffer,buffer[buffer_index++]);
        }
        this.complete_line(ref digits_buffer,ref ch_buffer,ref starting_byte,ref this.contents_TB);
      }
      if (remaining_entries > 0)
      {
        for (int j = 0;j < remaining_entries;j++)
        {
          this.insert_a_byte(ref digits_buffer,ref ch_buffer,buffer[buffer_index++]);
        }
        // Each missing entry is padded with four spaces, the width of one entry, so the offset
        // column lines up. Five entries leave three pads, which is 12 spaces.
        remaining_bytes = MAXIMUM_ENTRIES_PER_LINE - remaining_entries;
        for (int j = 0; j < remaining_bytes;j++)
        {
          digits_buffer.Append("    ");
        }
        this.complete_line(ref digits_buffer,ref ch_buffer,ref starting_byte,ref this.contents_TB);
      }

      // Puts the caret at the start so the box shows the first row rather than the last appended
      // one.
      this.contents_TB.Select(0,0);
      this.contents_TB.ScrollToCaret();
      System.Windows.Forms.ControlExtensions.Resume(this.contents_TB);
      this.contents_TB.Visible = true;
      this.textbox_VSB.Visible = true;
      this.options_and_size_GB.Visible = true;

      return;
    }
    
    /// <summary>
    /// Closes any stream left from an earlier file, then opens the new one read-only.
    /// FileShare.ReadWrite lets the file be opened while other processes have it open for writing.
    /// Any exception, or a stream that cannot seek or read, becomes a message box. The method
    /// returns true only when no message was set.
    /// </summary>
    private bool
    open_file_stream()
    {
      string message = string.Empty;

      try
      {
        if (this.file_stream != null)
        {
          this.file_stream.Close();
          this.file_stream.Dispose();
          this.file_stream = null;
        }
        this.file_stream =
          new System.IO.FileStream(this.input_filename,
                                   System.IO.FileMode.Open,
                                   System.IO.FileAccess.Read,
                                   System.IO.FileShare.ReadWrite,
                                   MAXIMUM_BUFFER);
        if (!this.file_stream.CanSeek)
        {
          message = string.Format("Cannot seek on\n{0}",this.input_filename);
        }
        else if (!this.file_stream.CanRead)
        {
          message = string.Format("Cannot read\n{0}",this.input_filename);
        }
        else
        {
          message = string.Empty;
        }
      }
      catch (System.Exception ex)
      {
        message = ex.Message;
      }
      if (message.Length > 0)
      {
        System.Windows.Forms.MessageBox.Show(message,"Failed to open input file");
      }

      return (message.Length == 0);
    }

    #region ViewFile_Client_Handlers
    #region Windows_Forms_ViewFile_Display_Methods
    /// <summary>
    /// Turns the byte in start_at into a row (byte 24 gives row 3) and sets the scrollbar range to
    /// 0 through file_lines. It forces a redraw so the first display is never skipped.
    /// </summary>
    private void
    display_file()
    {
      this.new_value = (int)(this.start_at / MAXIMUM_ENTRIES_PER_LINE);
      this.textbox_VSB.Minimum = 0;
      this.textbox_VSB.Maximum = this.file_lines;
      this.textbox_VSB.Value = 0;
      this.display_changed = true;
      this.options_and_size_GB.Visible = true;
      this.display_input_file();

      return;
    }

    /// <summary>
    /// Starts from the remembered folder if the file recording it exists, otherwise from the
    /// per-user folder. It resets the display before asking for a file. On success it saves the new
    /// folder and shows the path compacted to fit input_file_TB's MaxLength; otherwise the gray
    /// prompt is restored.
    /// </summary>
    private bool
    browse()
    {
      bool retval = false;

      this.start_at_and_go_GB.Visible = false;
      this.options_and_size_GB.Visible = false;
      this.last_initial_directory = this.user_viewfile_directory;
      if (System.IO.File.Exists(this.last_initial_directory_filename))
      {
        this.last_initial_directory = System.IO.File.ReadAllText(this.last_initial_directory_filename);
      }
      this.reinitialize_GUI(contents_TB);
      if (this.get_input_filename())
      {
        this.last_initial_directory = System.IO.Path.GetDirectoryName(this.input_filename);
        System.IO.File.WriteAllText(this.last_initial_directory_filename, this.last_initial_directory);
        this.input_file_TB.Text =
          CompactPath.compact_path(this.input_filename,this.input_file_TB.MaxLength);
        this.input_file_TB.ForeColor = System.Drawing.Color.Black;
        retval = true;
      }
      else
      {
        this.input_file_LAB.Visible = true;
        this.input_file_TB.ForeColor = System.Drawing.Color.Gray;
        this.input_file_TB.Text = BROWSE_PROMPT;
        this.input_file_TB.Visible = true;

        retval = false;
      }

      return retval;
    }
    #endregion
    #region Windows_Forms_ViewFile_Command_Handlers
    private void
    TB_MouseWheel(object sender,System.Windows.Forms.MouseEventArgs e)
    {
      int delta = 0;

      // Multiplying before dividing keeps partial deltas. With 3 lines per notch, a full notch of
      // 120 gives 3 and a delta of 40 gives 1. A forward (positive) delta moves toward earlier rows.
      delta = e.Delta * this.mouse_wheel_scroll_lines /
              DELTA_UNITS_OF_WHEEL_MOVEMENT;
      // The result may fall below 0 or past the last row; display_input_file clamps it.
      this.new_value = this.textbox_VSB.Value - delta;
      this.display_input_file();

      return;
    }

    /// <summary>
    /// The scrollbar already counts in rows, so NewValue is used directly as the target row.
    /// </summary>
    private void
    TB_VSB_Scroll(object sender,System.Windows.Forms.ScrollEventArgs e)
    {
      this.new_value = e.NewValue;
      this.display_input_file();

      return; 
    }

    /// <summary>
    /// Restores the normal interval after the 1 ms first tick. While the key stays down, each tick
    /// steps from the scrollbar's current Value, so the steps add up.
    /// </summary>
    private void
    TIMER_Tick(object sender,System.EventArgs e)
    {
      this.timer.Interval = ViewFile.TIMER_REPEAT_DELAY;
      if (this.key_down)
      {
        if (this.lines_to_scroll != 0)
        {
          this.new_value = this.textbox_VSB.Value + this.lines_to_scroll;
          this.display_input_file();
        }
      }

      return;
    }

    /// <summary>
    /// Only digits and control characters such as Backspace reach Start At; anything else is marked
    /// handled and dropped.
    /// </summary>
    private void
    numeric_TB_KeyPress(object sender,System.Windows.Forms.KeyPressEventArgs e)
    {
      if (!(char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar)))
      {
        e.Handled = true;
      }

      return;
    }

    /// <summary>
    /// Arrow keys step by SmallChange (1) and page keys by LargeChange (half the visible rows).
    /// Home and End aim at int.MinValue and int.MaxValue, which display_input_file clamps to the
    /// first and last allowed row, and they draw once without the timer. Any other key leaves
    /// lines_to_scroll at 0 and does nothing.
    /// </summary>
    private void
    TB_KeyDown(object sender,System.Windows.Forms.KeyEventArgs e)
    {
      System.Windows.Forms.Keys key_code = e.KeyCode;
      bool enable_timer = true;

      if (key_code == System.Windows.Forms.Keys.Down)
      {
        this.lines_to_scroll = this.textbox_VSB.SmallChange;
      }
      else if (key_code == System.Windows.Forms.Keys.Up)
      {
        this.lines_to_scroll = -this.textbox_VSB.SmallChange;
      }
      else if (key_code == System.Windows.Forms.Keys.Next)
      {
        this.lines_to_scroll = this.textbox_VSB.LargeChange;
      }
      else if (key_code == System.Windows.Forms.Keys.Prior)
      {
        this.lines_to_scroll = -this.textbox_VSB.LargeChange;
      }
      else if (key_code == System.Windows.Forms.Keys.Home)
      {
        enable_timer = false;
        this.lines_to_scroll = int.MinValue;
      }
      else if (key_code == System.Windows.Forms.Keys.End)
      {
        enable_timer = false;
        this.lines_to_scroll = int.MaxValue;
      }
      else
      {
        this.lines_to_scroll = 0;
      }
      if (this.lines_to_scroll != 0)
      {
        // Computed in long and clamped to the int range so that, for example, a Value of 5 plus
        // int.MaxValue gives int.MaxValue instead of wrapping to a negative number.
        this.new_value = (int)System.Math.Max((long)int.MinValue,
                                              System.Math.Min((long)int.MaxValue,
                                                              (long)this.textbox_VSB.Value + this.lines_to_scroll));
        if (enable_timer)
        {
          // A 1 ms interval makes the first step almost immediate. TIMER_Tick recomputes new_value
          // from the same Value, so the first scroll happens on that tick rather than here.
          timer.Interval = 1;
          this.key_down = true;
          this.timer.Enabled = true;
        }
        else
        {
          this.display_input_file();
        }
      }

      return;
    }

    /// <summary>
    /// Releasing any key stops the repeat, and later ticks do nothing because key_down is false.
    /// </summary>
    private void
    TB_KeyUp(object sender,System.Windows.Forms.KeyEventArgs e)
    {
      this.key_down = false;
      this.timer.Enabled = false;

      return;
    }

    /// <summary>
    /// Shows an open-file dialog starting in the remembered folder. Cancel, an empty name or an
    /// exception each leave input_filename empty and produce a message. On success, backslashes in
    /// the path become forward slashes. The dialog is disposed before any message is shown, and
    /// true is returned only when a file was chosen.
    /// </summary>
    private bool
    get_input_filename()
    {
      string message = string.Empty;
      System.Windows.Forms.OpenFileDialog open_file_dlg =
        new System.Windows.Forms.OpenFileDialog();

      open_file_dlg.CheckFileExists = true;
      open_file_dlg.CheckPathExists = true;
      open_file_dlg.FileName = "";
      open_file_dlg.Filter = "All Files|*.*";
      open_file_dlg.InitialDirectory = this.last_initial_directory;
      open_file_dlg.Multiselect = false;
      open_file_dlg.RestoreDirectory = true;
      open_file_dlg.ShowHelp = false;
      open_file_dlg.SupportMultiDottedExtensions = false;
      open_file_dlg.Title = "Select Input File";

      this.input_filename = string.Empty;
      try
      {
        this.input_filename = string.Empty;
        if (open_file_dlg.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
        {
          message = "You must choose an existing file";
          this.input_filename = string.Empty;
        }
        else if (string.IsNullOrEmpty(open_file_dlg.FileName))
        {
          message = "An existing file must be selected";
          this.input_filename = string.Empty;
        }
        else
        {
          this.input_filename = open_file_dlg.FileName;
          this.input_filename = this.input_filename.Replace("\\","/");
          this.input_file_TB.Text = this.input_filename;
          message = string.Empty;
        }
      }
      catch (System.Exception ex)
      {
        message = ex.Message;
        this.input_filename = string.Empty;
      }
      open_file_dlg.Dispose();
      if (message.Length > 0)
      {
        System.Windows.Forms.MessageBox.Show(message,"Failed to retrieve input file name");
      }

      return (message.Length == 0);
    }

    /// <summary>
    /// Reads the file length into file_bytes and the size box. On failure it shows the error and
    /// returns false, which stops the Browse sequence before the Go controls appear.
    /// </summary>
    private bool
    get_file_statistics()
    {
      System.IO.FileInfo input_file_info = null;
      bool status = false;

      try
      {
        input_file_info = new System.IO.FileInfo(this.input_filename);
        this.file_bytes = input_file_info.Length;
        this.file_size_TB.Text = this.file_bytes.ToString();
        // file_lines becomes the scrollbar Maximum in display_file; for 20 bytes this gives 3, and
        // for 160 bytes 20.
        this.file_lines = (int)((this.file_bytes + ViewFile.MAXIMUM_ENTRIES_PER_LINE - 1) / ViewFile.MAXIMUM_ENTRIES_PER_LINE);
        status = true;
      }
      catch (System.Exception ex)
      {
        System.Windows.Forms.MessageBox.Show(ex.Message,"Failed to retrieve input file statistics");
        status = false;
      }

      return status;
    }

    /// <summary>
    /// Requires a Start At below the file size. A value that is not a multiple of 8 is rounded down
    /// with a notice, so 21 becomes 16. Because only digits can be typed, parsing fails only for an
    /// empty box or a number too large for long. When the file is empty, every value is rejected.
    /// </summary>
    private bool
    start_at_valid()
    {
      bool status = false;

      if (string.IsNullOrEmpty(this.start_at_TB.Text))
      {
        System.Windows.Forms.MessageBox.Show("A value for Start At must be supplied","Missing Start At");
        status = false;
      }
      else if (long.TryParse(this.start_at_TB.Text.Trim(),out this.start_at))
      {
        if (this.start_at < this.file_bytes)
        {
          if ((this.start_at % ViewFile.MAXIMUM_ENTRIES_PER_LINE) != 0)
          {
            long number_of_complete_lines =
              this.start_at / ViewFile.MAXIMUM_ENTRIES_PER_LINE;
            this.start_at = ViewFile.MAXIMUM_ENTRIES_PER_LINE * number_of_complete_lines;
            this.start_at_TB.Text = this.start_at.ToString();
            System.Windows.Forms.MessageBox.Show(string.Format("Start At changed to {0} (even multiple of 8)",this.start_at),"Start At Adjusted");
            this.new_value = (int)this.start_at;
          }
          status = true;
        }
        else
        {
          System.Windows.Forms.MessageBox.Show(string.Format("Start At must be less than File Size {0}",this.file_bytes),"Start At too large");
          status = false;
        }
      }
      else
      {
        System.Windows.Forms.MessageBox.Show("Internal error - failed to parse Start At","Internal Error");
        status = false;
      }

      return status;
    }

    /// <summary>
    /// Dispatches on the button's Name. In the Browse branch, each step runs only if the one before
    /// succeeded, so the Go controls appear only once a file is open and its size is known. Go
    /// gives the focus to the contents box so the arrow and page keys reach TB_KeyDown. A name not
    /// listed throws.
    /// </summary>
    private void BUT_Click(object sender, System.EventArgs e)
    {
      System.Windows.Forms.Button btn = (System.Windows.Forms.Button)sender;
      string btn_name = btn.Name.Trim();

      switch (btn_name)
      {
      case "browse_BUT":
        if (this.browse())
        {
          if (open_file_stream())
          {
            if (this.get_file_statistics())
            {
              this.file_size_TB.Text = this.file_bytes.ToString();
              this.start_at = 0;
              this.start_at_TB.Text = this.start_at.ToString();
              this.start_at_and_go_GB.Visible = true;
            }
          }
        }
        break;
      case "go_BUT":
        if (this.start_at_valid())
        {
          this.display_file();
          this.contents_TB.Focus();
        }
        break;
      case "exit_BUT":
        System.Windows.Forms.Application.Exit();
        break;
      default:
        throw new System.ApplicationException(string.Format("{0} is not a recognized Button name",btn_name));
      }

      return;
    }

    /// <summary>
    /// Dispatches on the check box's Name. Both display options store the new setting and force a
    /// redraw at the current row, while Keep on Top only sets TopMost. A name not listed throws.
    /// </summary>
    private void
    CHKBX_CheckedChanged(object sender, System.EventArgs e)
    {
      System.Windows.Forms.CheckBox chk_box =
        (System.Windows.Forms.CheckBox)sender;
      bool checked_changed = chk_box.Checked;
      string chk_box_name = chk_box.Name;

      switch(chk_box_name)
      {
      case "hexadecimal_CHKBX":
        this.hexadecimal = checked_changed;
        this.display_changed = true;
        this.display_input_file();
        break;
      case "keep_on_top_CHKBX":
        this.keep_on_top = checked_changed;
        this.TopMost = this.keep_on_top;
        break;
      case "use_SP_for_spaces_CHKBX":
        this.use_SP = checked_changed;
        this.display_changed = true;
        this.display_input_file();
        break;
      default:
        throw new System.ApplicationException(string.Format("{0} is not a recognized CheckBox name",chk_box_name));
      }

      return;
    }

    #endregion
    #endregion
  } // partial class ViewFile
} // namespace ViewFile
