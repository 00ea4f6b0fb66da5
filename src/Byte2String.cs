namespace ViewFile
{
  public static class Byte2String
  {
    #region Byte2String_Constants
    private const int DELETE = 127;
    private const int SPACE = 32;
    private const int TILDE = 126;
    /// <summary>
    /// The ASCII names of the control bytes 0 through 31, in byte order.
    /// </summary>
    private static readonly string[] CONTROL_NAMES =
      {
      "NUL", "SOH", "STX", "ETX", "EOT", "ENQ", "ACK", "BEL",
      "BS",  "HT",  "LF",  "VT",  "FF",  "CR",  "SO",  "SI",
      "DLE", "DC1", "DC2", "DC3", "DC4", "NAK", "SYN", "ETB",
      "CAN", "EM",  "SUB", "ESC", "FS",  "GS",  "RS",  "US"
      };
    #endregion

    /// <summary>
    /// Gives the character column's text for one byte: a control byte or DEL as its name in angle
    /// brackets, a space as <SP> when use_SP is set, a printable byte as itself, and any byte over
    /// 127 as a dot.
    /// </summary>
    public static string
    byte_2_string(byte a_byte, bool use_SP)
    {
      string result = string.Empty;

      if (a_byte < SPACE)
      {
        result = string.Format("<{0}>", CONTROL_NAMES[a_byte]);
      }
      else if (a_byte == SPACE)
      {
        result = use_SP ? "<SP>" : " ";
      }
      else if (a_byte <= TILDE)
      {
        result = System.Convert.ToChar(a_byte).ToString();
      }
      else if (a_byte == DELETE)
      {
        result = "<DEL>";
      }
      else
      {
        result = ".";
      }

      return result;
    }
  } // static class Byte2String
} // namespace ViewFile
