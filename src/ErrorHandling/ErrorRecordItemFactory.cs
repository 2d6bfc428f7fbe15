using System;

namespace Vector.DaVinci.PA.EEC.ErrorHandling
{
  /// <summary>
  /// Records errors and warnings in the <see cref="ErrorRecordStore"/>.
  /// </summary>
  internal static class ErrorRecordItemFactory
  {
    #region public methods

    /// <summary>
    /// Records a fatal error, then throws an <see cref="EcuExtractConverterException"/> with the
    /// message and the exception that caused it, which may be null.
    /// </summary>
    public static void Fatal(ErrorId id, string message, Exception exception)
    {
      ErrorRecordStore.Instance.Add(new ErrorRecordItem(ErrorSeverityType.Fatal, id, message));
      throw new EcuExtractConverterException(message, exception);
    }

    /// <summary>
    /// Records a warning and returns, so the operation goes on.
    /// </summary>
    public static void Warning(ErrorId id, string message)
    {
      ErrorRecordStore.Instance.Add(new ErrorRecordItem(ErrorSeverityType.Warning, id, message));
    }

    #endregion
  }
}
