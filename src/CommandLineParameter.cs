namespace Vector.DaVinci.PA
{
  /// <summary>
  /// The occurrence this command line parameter is allowed to have.
  /// </summary>
  public enum CommandLineParameterOccurrenceType
  {
    eOne,       //!< exactly one
    eZeroToOne, //!< optional
    eZeroToStar,//!< optional and multiple times possible
    eOneToStar, //!< at least one ore multiple times possible
  }

  /// <summary>
  /// One parsed command-line occurrence: how often it may appear, whether it takes a value, and the
  /// value itself.
  /// </summary>
  internal sealed class CommandLineParameter
  {
    /// <summary>
    /// The value is stored as object, so a switch holds a bool true and a path option holds its
    /// string.
    /// </summary>
    public CommandLineParameter(CommandLineParameterOccurrenceType occurrence, bool needsValue, object value)
    {
      m_value = value;
      Occurrence = occurrence;
      NeedsValue = needsValue;
    }

    /// <summary>
    /// Defaults the value to an empty string rather than null.
    /// </summary>
    public CommandLineParameter(CommandLineParameterOccurrenceType occurrence, bool needsValue)
      : this (occurrence, needsValue, "")
    {
    }

    /// <summary>
    /// Obtain or specify whether this parameter always need a value.
    /// </summary>
    public bool NeedsValue
    {
      get { return m_needsValue; }
      set { m_needsValue = value; }
    }

    public CommandLineParameterOccurrenceType Occurrence
    {
      get { return m_occurrence; }
      set { m_occurrence = value; }
    }

    public object Value
    {
      get { return m_value; }
      set { m_value = value; }
    }

    #region private member variables

    CommandLineParameterOccurrenceType m_occurrence;

    object m_value;
    bool   m_needsValue;
    #endregion
  }
}
