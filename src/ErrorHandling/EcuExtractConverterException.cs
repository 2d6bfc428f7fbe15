using System;

namespace Vector.DaVinci.PA.EEC.ErrorHandling
{
  /// <summary>
  /// Thrown after a fatal error has been recorded, to stop the current operation.
  /// </summary>
  public class EcuExtractConverterException : Exception
  {
    public EcuExtractConverterException(string message, Exception innerException)
      : base(message, innerException)
    {
    }
  }
}
