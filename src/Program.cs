namespace ViewFile
{
  public static class Program
  {
    [System.STAThread]
    private static void
    Main()
    {
      System.Windows.Forms.Application.Run(new ViewFile());

      return;
    }
  } // static class Program
} // namespace ViewFile
