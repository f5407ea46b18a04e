using System;
using System.Windows.Forms;
using MCCToolChest;

internal static class Program
{
  /// <summary>
  /// The main entry point for the application.
  /// </summary>
  [STAThread]
  static void Main(string[] args)
  {
    // Both must run before any window is created, or SetCompatibleTextRenderingDefault throws.
    Application.EnableVisualStyles();
    Application.SetCompatibleTextRenderingDefault(false);
    Application.Run(new MainForm(args));
  }
}
