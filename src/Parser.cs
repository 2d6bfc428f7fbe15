using System;
using System.Collections.Generic;

namespace Vector.DaVinci.PA
{
  /// <summary>
  /// The Parser class is responsible for checking the validity of 
  /// the command line parameter.
  /// 
  /// It internally use the <see cref="Lexer"/> class to obtain 
  /// tokens from a read command line.
  /// </summary>
  internal class Parser
  {
    #region ctor

    public Parser()
    {
      m_outputParamId = new CommandLineParameterId("-o", "--output");
      m_verboseParamId = new CommandLineParameterId("-v", "--verbose", false);
      m_helpParamId = new CommandLineParameterId("-h", "--help", false);

      m_inputParams = new List<CommandLineParameter>();
      m_outputParams = new List<CommandLineParameter>();
      m_verboseParams = new List<CommandLineParameter>();
      m_helpParams = new List<CommandLineParameter>();
    }

    #endregion

    #region public methods

    /// <summary>
    /// Sorts tokens into per-switch lists. Any token that is not a known switch counts as an input
    /// path, so counts are checked afterwards in Check rather than here.
    /// </summary>
    public void Parse(List<string> tokens)
    {
      IEnumerator<string> myEnumerator = tokens.GetEnumerator();
      //ATTENTION: do not use foreach because we occasionally need to move through the MoveNext()
      while (myEnumerator.MoveNext())
      {
        // Skips one empty or "=" token left by the lexer before the token is matched against
        // switch names, and stops when that token was the last one.
        if (IgnoreRubbish(myEnumerator) == false)
        {
          break;
        }

        if (myEnumerator.Current.Equals(m_outputParamId.ShortName) || 
            myEnumerator.Current.Equals(m_outputParamId.LongName))
        {
          // An output switch that is the last token, or followed only by an empty or "=" token,
          // adds nothing, which Check later reports as a missing output.
          if (myEnumerator.MoveNext() && IgnoreRubbish(myEnumerator))
          {
            m_outputParams.Add(
              new CommandLineParameter(
                CommandLineParameterOccurrenceType.eOne, true, myEnumerator.Current
                )
              );
          }
        }
        else if (myEnumerator.Current.Equals(m_verboseParamId.ShortName) ||
                 myEnumerator.Current.Equals(m_verboseParamId.LongName))
        {
          m_verboseParams.Add(
            new CommandLineParameter(
              CommandLineParameterOccurrenceType.eOne, false, true
              )
            );
        }
        else if (myEnumerator.Current.Equals(m_helpParamId.ShortName) ||
                 myEnumerator.Current.Equals(m_helpParamId.LongName))
        {
          m_helpParams.Add(
            new CommandLineParameter(
              CommandLineParameterOccurrenceType.eOne, false, true
              )
            );
        }
        else if (IgnoreRubbish(myEnumerator))
        {
          m_inputParams.Add(
            new CommandLineParameter(
              CommandLineParameterOccurrenceType.eOne, true, myEnumerator.Current
              )
            );
        }
      }
    }

    /// <summary>
    /// Advances by at most one token, so only a single empty or "=" token in a row is skipped.
    /// Returns false when the skipped token was the last one, so no token is current.
    /// </summary>
    private bool IgnoreRubbish(IEnumerator<string> myEnumerator)
    {
      if (myEnumerator.Current.Equals("") || 
          myEnumerator.Current.Equals("="))
      {
        return myEnumerator.MoveNext();
      }
      return true;
    }

    /// <summary>
    /// Valid only with exactly one input, exactly one output and at most one verbose switch; help
    /// is not counted here.
    /// </summary>
    public bool Check()
    {
      if ((m_inputParams.Count == 1) && 
          (m_outputParams.Count == 1) 
          && (m_verboseParams.Count <= 1))
      {
        return true;
      }
      else
      {
        return false;
      }
    }

    #endregion

    #region public properties
    public string Input
    {
      get
      {
        // Returns an empty string instead of throwing when the command line is invalid.
        if (Check())
        {
          return m_inputParams[0].Value as string;
        }
        else
        {
          return "";
        }
      }
    }

    public string Output
    {
      get
      {
        if (Check())
        {
          return m_outputParams[0].Value as string;
        }
        else
        {
          return "";
        }
      }
    }

    public bool Verbose
    {
      get
      {
        // Verbose counts only when given once; repeated switches fall back to the default of
        // false.
        if (m_verboseParams.Count == 1 && m_verboseParams[0].Value.GetType().Equals(typeof (bool)))
        {
          return (bool)m_verboseParams[0].Value;
        }
        return (bool)(m_verboseParamId.DefaultValue);
      }
    }

    public bool Help
    {
      get
      {
        // Help is honoured however often it is given.
        if (m_helpParams.Count >= 1 && m_helpParams[0].Value.GetType().Equals(typeof(bool)))
        {
          return (bool)m_helpParams[0].Value;
        }
        return (bool)(m_helpParamId.DefaultValue);
      }
    }

    #endregion

    #region private member variables

    List<CommandLineParameter> m_inputParams;

    CommandLineParameterId m_outputParamId;
    List<CommandLineParameter> m_outputParams;

    CommandLineParameterId m_verboseParamId;
    List<CommandLineParameter> m_verboseParams;

    CommandLineParameterId m_helpParamId;
    List<CommandLineParameter> m_helpParams;

    #endregion
  }
}
