namespace Vector.DaVinci.PA.EEC.ErrorHandling
{
  /// <summary>
  /// One recorded error or warning: its severity, its id and its message.
  /// </summary>
  internal sealed class ErrorRecordItem
  {
    public ErrorRecordItem(ErrorSeverityType severity, ErrorId id, string message)
    {
      m_severity = severity;
      m_id = id;
      m_message = message;
    }

    public ErrorSeverityType Severity
    {
      get { return m_severity; }
    }

    /// <summary>
    /// Gives one line such as "Fatal InputFileNotReadable: Could not read input file a.arxml: ...".
    /// </summary>
    public override string ToString()
    {
      return string.Format("{0} {1}: {2}", m_severity, m_id, m_message);
    }

    #region private member variables

    ErrorSeverityType m_severity;
    ErrorId m_id;
    string m_message;

    #endregion
  }
}
