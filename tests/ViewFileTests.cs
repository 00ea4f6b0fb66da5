/*
 * Drives the ViewFile form through xUnit by reaching its non-public fields and handlers with
 * reflection, after the static constructor points USERPROFILE at a folder under the temp path. The
 * helpers write bytes to a temp file, store its name in input_filename, then run open_file_stream
 * and get_file_statistics in that order; go types a start offset and clicks go_BUT, and rows
 * splits contents_TB back into display lines. The tests cover the row layout, movement by keys,
 * wheel and timer, the check boxes, start-offset filtering and the two static helpers. Parallel
 * runs are turned off so no two tests share the process-wide USERPROFILE value at once.
 */
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ViewFile.Tests
{
  public class ViewFileTests
  {
    private static readonly string user_profile =
      System.IO.Path.Combine(System.IO.Path.GetTempPath(), "ViewFile_Tests");

    /// <summary>
    /// Runs before any test in the class, so the folder the form creates lands under user_profile,
    /// which the first test checks.
    /// </summary>
    static ViewFileTests()
    {
      System.Environment.SetEnvironmentVariable("USERPROFILE", user_profile);
    }

    #region Reflection_Helpers
    /// <summary>
    /// Binds only non-public instance methods; a misspelled name makes GetMethod return null and
    /// the call fail, and an overloaded name makes the lookup ambiguous.
    /// </summary>
    private static object
    call(global::ViewFile.ViewFile form, string method, params object[] arguments)
    {
      return typeof(global::ViewFile.ViewFile)
        .GetMethod(method, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
        .Invoke(form, arguments);
    }

    private static T
    field<T>(global::ViewFile.ViewFile form, string name)
    {
      return (T)typeof(global::ViewFile.ViewFile)
        .GetField(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
        .GetValue(form);
    }

    /// <summary>
    /// Does what Browse does once the dialog has given a file: opens and measures it.
    /// </summary>
    private static global::ViewFile.ViewFile
    open_file(byte[] contents)
    {
      // GetTempFileName creates the empty file; backslashes become forward slashes, the separator
      // compact_path looks for.
      string filename = System.IO.Path.GetTempFileName().Replace("\\", "/");
      global::ViewFile.ViewFile form = new global::ViewFile.ViewFile();

      System.IO.File.WriteAllBytes(filename, contents);
      typeof(global::ViewFile.ViewFile)
        .GetField("input_filename", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
        .SetValue(form, filename);
      // open_file_stream must succeed before get_file_statistics can measure the file, and each
      // must return true.
      Xunit.Assert.True((bool)call(form, "open_file_stream"));
      Xunit.Assert.True((bool)call(form, "get_file_statistics"));

      return form;
    }

    private static string[]
    go(global::ViewFile.ViewFile form, int start_at)
    {
      field<System.Windows.Forms.TextBox>(form, "start_at_TB").Text = start_at.ToString();
      // Passes go_BUT as the sender, the object a real click would supply.
      call(form, "BUT_Click", field<System.Windows.Forms.Button>(form, "go_BUT"), System.EventArgs.Empty);

      return rows(form);
    }

    private static string[]
    rows(global::ViewFile.ViewFile form)
    {
      // RemoveEmptyEntries drops the empty piece after a trailing newline, so the array length
      // counts only rows.
      return field<System.Windows.Forms.TextBox>(form, "contents_TB").Text
        .Split(new string[] { System.Environment.NewLine }, System.StringSplitOptions.RemoveEmptyEntries);
    }

    private static byte[]
    counting_bytes(int count)
    {
      // Byte i holds i, so 256 bytes run 0 through 255 and each row's values are easy to predict.
      byte[] contents = new byte[count];

      for (int i = 0; i < count; i++)
      {
        contents[i] = (byte)i;
      }

      return contents;
    }
    #endregion

    [Xunit.Fact]
    public void
    start_shows_title_prompt_and_creates_folder()
    {
      using (global::ViewFile.ViewFile form = new global::ViewFile.ViewFile())
      {
        // The assertions follow Show, so they see the form as first displayed.
        form.Show();
        Xunit.Assert.Equal("ViewFile V1.0", form.Text);
        Xunit.Assert.Equal("Browse to file you want displayed",
                           field<System.Windows.Forms.TextBox>(form, "input_file_TB").Text);
        Xunit.Assert.True(field<System.Windows.Forms.TextBox>(form, "input_file_TB").Visible);
        Xunit.Assert.False(field<System.Windows.Forms.TextBox>(form, "contents_TB").Visible);
        Xunit.Assert.True(System.IO.Directory.Exists(System.IO.Path.Combine(user_profile, "ViewFile")));
      }
    }

    [Xunit.Fact]
    public void
    browse_shows_chosen_file_size()
    {
      using (global::ViewFile.ViewFile form = open_file(counting_bytes(43)))
      {
        Xunit.Assert.Equal("43", field<System.Windows.Forms.TextBox>(form, "file_size_TB").Text);
      }
    }

    [Xunit.Fact]
    public void
    compact_path_keeps_short_paths_and_shortens_long_ones_to_length()
    {
      Xunit.Assert.Equal("/home/user/file.bin", global::ViewFile.CompactPath.compact_path("/home/user/file.bin", 30));
      // The 45-character path keeps file_name "/file.bin" (9 characters), so head_length is 30 - 3
      // - 9 = 18, giving "/home/user/project" plus "..." plus the name, 30 characters.
      Xunit.Assert.Equal("/home/user/project.../file.bin",
                         global::ViewFile.CompactPath.compact_path("/home/user/projects/some/deep/folder/file.bin", 30));
      // file_name here is 26 characters, so head_length is 19 - 3 - 26, below 0, and the result is
      // "..." and the path's last 16 characters.
      Xunit.Assert.Equal("...ng_file_name.bin",
                         global::ViewFile.CompactPath.compact_path("/home/a_very_long_file_name.bin", 19));
    }

    [Xunit.Fact]
    public void
    go_shows_rows_from_start_at()
    {
      using (global::ViewFile.ViewFile form = open_file(System.Text.Encoding.ASCII.GetBytes("Hello, world")))
      {
        string[] shown = go(form, 0);

        // Each row holds eight bytes in hex, then the decimal offset of its first byte between
        // bars, then the character column; the four-byte last row is padded so its bars line up
        // with the first.
        Xunit.Assert.Equal(new string[]
                           {
                           "48  65  6C  6C  6F  2C  20  77      |          0 | Hello, w",
                           "6F  72  6C  64                      |          8 | orld"
                           }, shown);
        Xunit.Assert.Equal("12", field<System.Windows.Forms.TextBox>(form, "file_size_TB").Text);
      }
    }

    [Xunit.Fact]
    public void
    hexadecimal_cleared_shows_decimal()
    {
      using (global::ViewFile.ViewFile form = open_file(System.Text.Encoding.ASCII.GetBytes("Hello, w")))
      {
        go(form, 0);
        field<System.Windows.Forms.CheckBox>(form, "hexadecimal_CHKBX").Checked = false;

        // Unchecking redraws at once in decimal, each value right-aligned in three places: 72
        // shows as " 72".
        Xunit.Assert.StartsWith(" 72 101 108 108 111  44  32 119     |", rows(form)[0]);
      }
    }

    [Xunit.Fact]
    public void
    use_SP_shows_spaces_as_SP()
    {
      using (global::ViewFile.ViewFile form = open_file(System.Text.Encoding.ASCII.GetBytes("Hello, w")))
      {
        go(form, 0);
        field<System.Windows.Forms.CheckBox>(form, "use_SP_for_spaces_CHKBX").Checked = true;

        // Checking the box redraws at once, with the space between "," and "w" now shown as <SP>.
        Xunit.Assert.EndsWith("| Hello,<SP>w", rows(form)[0]);
      }
    }

    [Xunit.Fact]
    public void
    end_on_a_file_of_exactly_20_rows_stays_at_byte_0()
    {
      // 160 bytes fill exactly 20 rows of 8, so End has no later page to move to and the start
      // stays at 0.
      using (global::ViewFile.ViewFile form = open_file(counting_bytes(160)))
      {
        go(form, 0);
        // The key, wheel and timer handlers are called with a null sender.
        call(form, "TB_KeyDown", null, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.End));

        Xunit.Assert.Equal("0", field<System.Windows.Forms.TextBox>(form, "start_at_TB").Text);
        Xunit.Assert.Equal(20, rows(form).Length);
      }
    }

    [Xunit.Fact]
    public void
    wheel_forward_moves_to_earlier_rows()
    {
      // A delta of 120 is one notch; starting at byte 80 (row 10) it moves back
      // MouseWheelScrollLines rows, so with 3 lines the start becomes (10 - 3) * 8 = 56.
      int lines = System.Windows.Forms.SystemInformation.MouseWheelScrollLines;

      using (global::ViewFile.ViewFile form = open_file(counting_bytes(256)))
      {
        go(form, 80);
        call(form, "TB_MouseWheel", null,
             new System.Windows.Forms.MouseEventArgs(System.Windows.Forms.MouseButtons.None, 0, 0, 0, 120));

        Xunit.Assert.True(lines > 0);
        Xunit.Assert.Equal(((10 - lines) * 8).ToString(), field<System.Windows.Forms.TextBox>(form, "start_at_TB").Text);
      }
    }

    [Xunit.Fact]
    public void
    held_key_repeats_until_released()
    {
      using (global::ViewFile.ViewFile form = open_file(counting_bytes(256)))
      {
        go(form, 0);
        // KeyDown and the two ticks before KeyUp together advance two rows, 16 bytes; the tick
        // after KeyUp adds nothing, which shows the repeat stopped.
        call(form, "TB_KeyDown", null, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Down));
        call(form, "TIMER_Tick", null, System.EventArgs.Empty);
        call(form, "TIMER_Tick", null, System.EventArgs.Empty);
        call(form, "TB_KeyUp", null, new System.Windows.Forms.KeyEventArgs(System.Windows.Forms.Keys.Down));
        call(form, "TIMER_Tick", null, System.EventArgs.Empty);

        Xunit.Assert.Equal("16", field<System.Windows.Forms.TextBox>(form, "start_at_TB").Text);
      }
    }

    [Xunit.Fact]
    public void
    keep_on_top_sets_TopMost()
    {
      using (global::ViewFile.ViewFile form = new global::ViewFile.ViewFile())
      {
        // The form is never shown, so TopMost follows the check box change alone.
        field<System.Windows.Forms.CheckBox>(form, "keep_on_top_CHKBX").Checked = true;

        Xunit.Assert.True(form.TopMost);
      }
    }

    [Xunit.Fact]
    public void
    start_at_takes_digits_only()
    {
      using (global::ViewFile.ViewFile form = new global::ViewFile.ViewFile())
      {
        System.Windows.Forms.KeyPressEventArgs letter = new System.Windows.Forms.KeyPressEventArgs('x');
        System.Windows.Forms.KeyPressEventArgs digit = new System.Windows.Forms.KeyPressEventArgs('7');
        System.Windows.Forms.KeyPressEventArgs backspace = new System.Windows.Forms.KeyPressEventArgs('\b');

        // A letter is marked Handled, which keeps it out of the text box, while a digit and
        // backspace ('\b') are left unhandled and so get through.
        call(form, "numeric_TB_KeyPress", null, letter);
        call(form, "numeric_TB_KeyPress", null, digit);
        call(form, "numeric_TB_KeyPress", null, backspace);

        Xunit.Assert.True(letter.Handled);
        Xunit.Assert.False(digit.Handled);
        Xunit.Assert.False(backspace.Handled);
      }
    }

    [Xunit.Fact]
    public void
    tooltips_are_set_on_check_boxes_and_buttons()
    {
      using (global::ViewFile.ViewFile form = new global::ViewFile.ViewFile())
      {
        System.Windows.Forms.ToolTip tool_tip = field<System.Windows.Forms.ToolTip>(form, "tool_tip");

        // Each control is read as its base Control type, which is all GetToolTip needs.
        foreach (string name in new string[] { "hexadecimal_CHKBX", "keep_on_top_CHKBX", "use_SP_for_spaces_CHKBX",
                                                "browse_BUT", "exit_BUT" })
        {
          Xunit.Assert.NotEmpty(tool_tip.GetToolTip(field<System.Windows.Forms.Control>(form, name)));
        }
      }
    }

    [Xunit.Fact]
    public void
    byte_2_string_names_control_bytes_and_marks_others()
    {
      // The cases sit on each boundary: 0 and 31 are the ends of CONTROL_NAMES, 32 is tried in
      // both modes, 126 is the last printable byte, 127 is DEL and 128 starts the dot range.
      Xunit.Assert.Equal("<NUL>", global::ViewFile.Byte2String.byte_2_string(0, false));
      Xunit.Assert.Equal("<US>", global::ViewFile.Byte2String.byte_2_string(31, false));
      Xunit.Assert.Equal("<SP>", global::ViewFile.Byte2String.byte_2_string(32, true));
      Xunit.Assert.Equal(" ", global::ViewFile.Byte2String.byte_2_string(32, false));
      Xunit.Assert.Equal("~", global::ViewFile.Byte2String.byte_2_string(126, false));
      Xunit.Assert.Equal("<DEL>", global::ViewFile.Byte2String.byte_2_string(127, false));
      Xunit.Assert.Equal(".", global::ViewFile.Byte2String.byte_2_string(128, false));
    }
  } // class ViewFileTests
} // namespace ViewFile.Tests
