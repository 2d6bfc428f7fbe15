/*
 * Pairs a short and a long spelling of a command line switch with a default value, and the parser
 * compares each token against both spellings and falls back to the default when the switch is
 * absent.
 */
namespace Vector.DaVinci.PA
{
  internal class CommandLineParameterId
  {
    public CommandLineParameterId(string shortName, string longName, object defaultValue)
    {
      ShortName = shortName;
      LongName = longName;
      DefaultValue = defaultValue;
    }

    /// <summary>
    /// Leaves the default value as an empty string.
    /// </summary>
    public CommandLineParameterId(string shortName, string longName)
      : this(shortName, longName, "")
    {
    }

    public string LongName
    {
      get { return m_longName; }
      set { m_longName = value; }
    }

    public string ShortName
    {
      get { return m_shortName; }
      set { m_shortName = value; }
    }

    public object DefaultValue
    {
      get { return m_defaultValue; }
      set { m_defaultValue = value; }
    }

    #region private member variables

    string m_shortName;
    string m_longName;
    object m_defaultValue;

    #endregion
  }
}
