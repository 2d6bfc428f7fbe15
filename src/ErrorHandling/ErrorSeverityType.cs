namespace Vector.DaVinci.PA.EEC.ErrorHandling
{
  /// <summary>
  /// The severity of a recorded item; EndOfErrorBuffer marks that no recorded item is left.
  /// </summary>
  public enum ErrorSeverityType
  {
    Warning,          //!< the conversion goes on
    Fatal,            //!< the conversion stops
    EndOfErrorBuffer, //!< no further item
  }
}
