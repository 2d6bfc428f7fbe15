/*
 * Turns command line arguments into a flat list of tokens that the parser reads afterwards. Each
 * call to Lex appends to the same list, so arguments fed in one after another keep their order.
 */
using System;
using System.Collections.Generic;

namespace Vector.DaVinci.PA
{
  /// <summary>
  /// This class provides a simple finite state machine for lexical analysis.
  /// </summary>
  internal sealed class Lexer
  {
    #region public properties

    /// <summary>
    /// List of parsed tokens.
    /// </summary>
    public List<string> Tokens
    {
      get { return m_tokens; }
    }

    #endregion

    #region ctor

    public Lexer()
    {
      m_tokens = new List<string>();
    }

    #endregion

    #region public methods

    /// <summary>
    /// An empty argument adds no token.
    /// </summary>
    public void Lex(string text)
    {

      List<char> token = new List<char>();

      for (int i = 0; i < text.Length; i++)
      {

        // Only the first '=' splits: the text before it and the text after it become two tokens,
        // so "--output=a.arxml" gives "--output" and "a.arxml", and "-v=" gives "-v" and an empty
        // token.
        if (text[i] == '=')
        {

          CommitToken(token);
          for (int j = i + 1; j < text.Length; j++)
          {

            token.Add(text[j]);

          } // for

          CommitToken(token);
          return;

        }
        else if (i == text.Length - 1)
        {

          token.Add(text[i]);
          CommitToken(token);

        }
        else
        {

          token.Add(text[i]);

        } // if else if else

      } // for

    }

    #endregion

    #region private methods

    private void CommitToken(List<char> token)
    {

      char[] buffer = new char[token.Count];
      token.CopyTo(buffer);

      m_tokens.Add(new string(buffer));

      token.Clear();

    }
    #endregion

    #region private member variables
    private List<string> m_tokens;
    #endregion

  }
}
