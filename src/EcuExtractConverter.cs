using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Linq;

using Vector.DaVinci.PA.EEC.ErrorHandling;

namespace Vector.DaVinci.PA
{
  /// <summary>
  /// Reads an ECU extract ARXML file, checks it and writes it to the output ARXML file. Every
  /// problem is recorded through the <see cref="ErrorRecordItemFactory"/>.
  /// </summary>
  internal class EcuExtractConverter
  {
    #region public properties

    /// <summary>
    /// Path of the ARXML file that is read.
    /// </summary>
    public string InputFilename
    {
      get { return m_inputFilename; }
      set { m_inputFilename = value; }
    }

    /// <summary>
    /// Path of the ARXML file that is written.
    /// </summary>
    public string OutputFilename
    {
      get { return m_outputFilename; }
      set { m_outputFilename = value; }
    }

    #endregion

    #region public methods

    /// <summary>
    /// Loads the input, checks that it is an ECU extract and writes the output. A fatal error
    /// throws <see cref="EcuExtractConverterException"/>; a missing ECU_EXTRACT system only warns.
    /// </summary>
    public void Convert()
    {
      XDocument document = Load();
      Check(document);
      Write(document);
    }

    #endregion

    #region private methods

    private XDocument Load()
    {
      XDocument document = null;
      try
      {
        using (FileStream stream = File.OpenRead(m_inputFilename))
        {
          document = XDocument.Load(stream, LoadOptions.PreserveWhitespace);
        }
      }
      catch (XmlException e)
      {
        ErrorRecordItemFactory.Fatal(ErrorId.InputFileNotWellFormed,
          string.Format("Input file {0} is not well-formed XML at line {1}, position {2}: {3}",
                        m_inputFilename, e.LineNumber, e.LinePosition, e.Message), e);
      }
      catch (Exception e) when (IsFileAccessError(e))
      {
        ErrorRecordItemFactory.Fatal(ErrorId.InputFileNotReadable,
          string.Format("Could not read input file {0}: {1}", m_inputFilename, e.Message), e);
      }
      return document;
    }

    /// <summary>
    /// The root must be AUTOSAR in any namespace; a SYSTEM of category ECU_EXTRACT is looked for
    /// in the root's namespace.
    /// </summary>
    private void Check(XDocument document)
    {
      XNamespace ns = document.Root.Name.Namespace;
      if (document.Root.Name.LocalName != "AUTOSAR")
      {
        ErrorRecordItemFactory.Fatal(ErrorId.InputFileNotArxml,
          string.Format("Input file {0} is not an ARXML file: its root element is {1}, not AUTOSAR",
                        m_inputFilename, document.Root.Name.LocalName), null);
      }

      bool isEcuExtract = document.Descendants(ns + "SYSTEM")
        .Any(system => system.Elements(ns + "CATEGORY").Any(category => category.Value.Trim() == "ECU_EXTRACT"));
      if (isEcuExtract == false)
      {
        ErrorRecordItemFactory.Warning(ErrorId.NoEcuExtractSystem,
          string.Format("Input file {0} holds no SYSTEM of category ECU_EXTRACT", m_inputFilename));
      }
    }

    /// <summary>
    /// Writes UTF-8 without byte order mark, with the XML declaration.
    /// </summary>
    private void Write(XDocument document)
    {
      XmlWriterSettings settings = new XmlWriterSettings();
      settings.Encoding = new UTF8Encoding(false);
      try
      {
        using (XmlWriter writer = XmlWriter.Create(m_outputFilename, settings))
        {
          document.Save(writer);
        }
      }
      catch (Exception e) when (IsFileAccessError(e))
      {
        ErrorRecordItemFactory.Fatal(ErrorId.OutputFileNotWritable,
          string.Format("Could not write output file {0}: {1}", m_outputFilename, e.Message), e);
      }
    }

    /// <summary>
    /// True for the exceptions that opening, reading or writing a file by its name throws.
    /// </summary>
    private static bool IsFileAccessError(Exception e)
    {
      return e is IOException || e is UnauthorizedAccessException ||
             e is ArgumentException || e is NotSupportedException;
    }

    #endregion

    #region private member variables

    string m_inputFilename;
    string m_outputFilename;

    #endregion
  }
}
