using System.Collections.Generic;

namespace Vector.DaVinci.PA.EEC.ErrorHandling
{
  /// <summary>
  /// Holds the errors and warnings recorded during one run and hands them out in order.
  /// </summary>
  internal sealed class ErrorRecordStore
  {
    #region public properties

    /// <summary>
    /// The one store of the process.
    /// </summary>
    public static ErrorRecordStore Instance
    {
      get { return m_instance; }
    }

    /// <summary>
    /// The number of recorded fatal errors.
    /// </summary>
    public int NumberOfErrors
    {
      get { return m_errors.Count; }
    }

    public int NumberOfWarnings
    {
      get { return m_warnings.Count; }
    }

    #endregion

    #region public methods

    /// <summary>
    /// Records an item among the errors or the warnings, by its severity.
    /// </summary>
    public void Add(ErrorRecordItem item)
    {
      if (item.Severity == ErrorSeverityType.Fatal)
      {
        m_errors.Add(item);
      }
      else
      {
        m_warnings.Add(item);
      }
    }

    /// <summary>
    /// Returns the next error not yet handed out, or an EndOfErrorBuffer item when none is left.
    /// </summary>
    public ErrorRecordItem NextError()
    {
      return Next(m_errors, ref m_nextErrorIndex);
    }

    /// <summary>
    /// Returns the next warning not yet handed out, or an EndOfErrorBuffer item when none is left.
    /// </summary>
    public ErrorRecordItem NextWarning()
    {
      return Next(m_warnings, ref m_nextWarningIndex);
    }

    #endregion

    #region private methods

    private static ErrorRecordItem Next(List<ErrorRecordItem> items, ref int index)
    {
      if (index < items.Count)
      {
        return items[index++];
      }
      return new ErrorRecordItem(ErrorSeverityType.EndOfErrorBuffer, default(ErrorId), "");
    }

    #endregion

    #region private member variables

    static readonly ErrorRecordStore m_instance = new ErrorRecordStore();

    List<ErrorRecordItem> m_errors = new List<ErrorRecordItem>();
    List<ErrorRecordItem> m_warnings = new List<ErrorRecordItem>();
    int m_nextErrorIndex;
    int m_nextWarningIndex;

    #endregion
  }
}
