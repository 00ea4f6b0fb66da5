namespace ViewFile
{
  public static class CompactPath
  {
    private const string ELLIPSIS = "...";

    /// <summary>
    /// Shortens a path with forward slashes to at most maximum_length characters. A longer path
    /// keeps as many of its first characters as fit, then "...", then its last "/" and file name;
    /// when even that is too long, it is "..." and the path's last characters.
    /// </summary>
    public static string
    compact_path(string path, int maximum_length)
    {
      string file_name = string.Empty;
      int head_length = 0;
      string result = path;

      if (path.Length > maximum_length)
      {
        file_name = path.Substring(System.Math.Max(0, path.LastIndexOf('/')));
        head_length = maximum_length - ELLIPSIS.Length - file_name.Length;
        if (head_length < 0)
        {
          result = ELLIPSIS + path.Substring(path.Length - (maximum_length - ELLIPSIS.Length));
        }
        else
        {
          result = path.Substring(0, head_length) + ELLIPSIS + file_name;
        }
      }

      return result;
    }
  } // static class CompactPath
} // namespace ViewFile
