using System;

namespace Vector.DaVinci.PA.EEC.ErrorHandling
{
  /// <summary>
  /// Helpers for reporting errors to the user.
  /// </summary>
  internal static class ErrorUtil
  {
    /// <summary>
    /// Writes the line to standard error.
    /// </summary>
    public static void Complain(string line)
    {
      Console.Error.WriteLine(line);
    }
  }
}
