using System;
using System.Reflection;

using System.Collections.Generic;
using System.Text;
using System.IO;

using Vector.DaVinci.PA.EEC.ErrorHandling;

namespace Vector.DaVinci.PA
{
  internal class Program
  {
    /// <summary>
    /// While this is null or empty, ProductVersion shows the file version alone.
    /// </summary>
    private static string m_servicePack = null;
    /// <summary>
    /// Every banner and count line in this class is written through this writer.
    /// </summary>
    private static TextWriter tw = Console.Out;

    static int Main(string[] args)
    {
      // With no arguments, all banners and the help text are shown and the run fails with -1; the
      // empty output name keeps the epilog from listing a generated file.
      if (args.Length == 0)
      {
        ShowPrologBanner();
        ShowHelpBanner();
        tw.WriteLine();
        ShowEpilogBanner("");
        return (-1);
      }

      Lexer lexer = new Lexer();
      // Each argument is lexed on its own, so "-o" "x" and "-o=x" both end up as the tokens "-o"
      // and "x".
      foreach (string arg in args)
      {
        lexer.Lex(arg);
      }

      List<string> tokens = lexer.Tokens;

      Parser parser = new Parser();

      // An EcuExtractConverterException raised while parsing ends the run with the help text and
      // -1, without listing recorded errors.
      try
      {
        parser.Parse(tokens);
      }
      catch (EcuExtractConverterException)
      {
        return (ExitProgramWithoutSuccess());
      }

      // Help is tested before Check, so -h succeeds with exit code 0 even when the input or output
      // is missing.
      if (parser.Help == true)
      {
        ShowHelpBanner();
        return (0);
      }

      // check command line
      if (parser.Check() == false)
      {
        // The raw arguments are echoed joined by spaces; for example, a lone "a.arxml" has no
        // output and yields "Could not parse command line a.arxml".
        StringBuilder message = new StringBuilder();
        message.AppendFormat("Could not parse command line {0}", String.Join(" ", args));
        try
        {
          // When Fatal raises EcuExtractConverterException, the catch lists the recorded errors,
          // prints the help text and exits with -1.
          ErrorRecordItemFactory.Fatal(ErrorId.CommandLineParameterMismatch, message.ToString(), null);
        }
        catch (EcuExtractConverterException)
        {
          ShowErrors();
          return (ExitProgramWithoutSuccess());
        }
      }

      // The prolog is shown only in verbose mode; the no-argument path above shows it
      // unconditionally.
      if (parser.Verbose == true)
      {
        ShowPrologBanner();
      }

      EcuExtractConverter converter = new EcuExtractConverter();
      // Input and Output return empty strings whenever Check fails.
      converter.InputFilename = parser.Input;
      converter.OutputFilename = parser.Output;

      try
      {
        // An exception from Convert is swallowed here, and any errors held in ErrorRecordStore
        // still decide the exit code below.
        converter.Convert();
      }
      catch (EcuExtractConverterException)
      {
      }

      if (parser.Verbose == true)
      {
        ShowEpilogBanner(converter.OutputFilename);
      }

      ShowErrors();

      // Warnings alone leave the exit code at 0; at least one recorded error gives -1.
      if (ErrorRecordStore.Instance.NumberOfErrors > 0)
      {
        return -1;
      }
      return 0;
    }

    #region private methods

    private static int ExitProgramWithoutSuccess()
    {
      ShowHelpBanner();
      return (-1);
    }

    private static void ShowPrologBanner()
    {
      StringBuilder sb = new StringBuilder();
      sb.AppendFormat("{0} Version {1} {2}", ProductName, ProductVersion, AssemblyDescription);
      tw.WriteLine(sb.ToString());
      tw.WriteLine();
      tw.WriteLine(ProductCopyright);
      tw.WriteLine();

      // The start time comes from the process itself, while the epilog uses DateTime.Now as the
      // end time.
      DateTime start = System.Diagnostics.Process.GetCurrentProcess().StartTime;
      tw.WriteLine(GetProcessTimeStamp(start, "started at"));

      tw.WriteLine();
    }

    /// <summary>
    /// Lists every recorded error and warning on standard error, then prints their counts.
    /// </summary>
    private static void ShowErrors()
    {
      ErrorRecordItem error = null;
      // NextError is called until it returns an item with severity EndOfErrorBuffer, which acts as
      // a terminator and is not printed; the warning loop below works the same way with
      // NextWarning.
      do
      {
        error = ErrorRecordStore.Instance.NextError();
        if (error.Severity != ErrorSeverityType.EndOfErrorBuffer)
        {
          ErrorUtil.Complain(error.ToString());
        }
      } while (error.Severity != ErrorSeverityType.EndOfErrorBuffer);  //!< we're coming to the end

      ErrorRecordItem warning = null;
      do
      {
        warning = ErrorRecordStore.Instance.NextWarning();
        if (warning.Severity != ErrorSeverityType.EndOfErrorBuffer)
        {
          ErrorUtil.Complain(warning.ToString());
        }
      } while (warning.Severity != ErrorSeverityType.EndOfErrorBuffer);  //!< we're coming to the end

      // The counts come from the store's totals, not from how many items the loops printed.
      StringBuilder sb1 = new StringBuilder();
      sb1.AppendFormat("{0} error(s)", ErrorRecordStore.Instance.NumberOfErrors);
      tw.WriteLine(sb1.ToString());

      StringBuilder sb2 = new StringBuilder();
      sb2.AppendFormat("{0} warning(s)", ErrorRecordStore.Instance.NumberOfWarnings);
      tw.WriteLine(sb2.ToString());
    }

    private static void ShowEpilogBanner(string outputFilename)
    {
      // The generated file is named only when a name is known and no error was recorded; the
      // finish stamp is printed in every case.
      if (String.IsNullOrEmpty(outputFilename) == false && ErrorRecordStore.Instance.NumberOfErrors == 0)
      {
        tw.WriteLine("Generated output file:");
        tw.WriteLine(outputFilename);
        tw.WriteLine();
      }

      DateTime end = DateTime.Now;
      tw.WriteLine(GetProcessTimeStamp(end, "finished at"));

      tw.WriteLine();
    }

    private static void ShowHelpBanner()
    {
      tw.WriteLine("Usage");
      tw.WriteLine("EcuExtractConverter <options> <filename>");
      tw.WriteLine("<filename> represents the path to the input ARXML file");
      tw.WriteLine("Options:");
      tw.WriteLine("  -h, --help: Display this help text");
      tw.WriteLine("  -o <filename>, --output=<filename>: specify the output ARXML file");
      tw.WriteLine("  -v, --verbose: activate verbose operating mode");
    }

    /// <summary>
    /// Used for both the start and the finish stamps. Under the invariant culture, hour, minute and
    /// second are padded to two digits, so 9 h 5 min 7 s prints as 09:05:07, followed by the date
    /// as year-month-day.
    /// </summary>
    private static string GetProcessTimeStamp(DateTime startTime, string hint)
    {
      StringBuilder sb = new StringBuilder();
      sb.AppendFormat(System.Globalization.CultureInfo.InvariantCulture,
                       "{0} {1} {2,2:D2}:{3,2:D2}:{4,2:D2} {5}-{6,2:D2}-{7,2:D2}",
                       System.Diagnostics.Process.GetCurrentProcess().ProcessName,
                       hint,
                       startTime.Hour,
                       startTime.Minute,
                       startTime.Second,
                       startTime.Year,
                       startTime.Month,
                       startTime.Day);
      return (sb.ToString());
    }

    #endregion 

    #region private const properties

    /// <summary>
    /// Returns the version information of a product build.
    /// </summary>
    private static string ProductVersion
    {
      get
      {
        // Only the first AssemblyFileVersionAttribute is used, and with none present the version
        // is empty.
        object[] versionAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyFileVersionAttribute), false);

        if (versionAttributes.Length == 0)
        {
          return ("");
        }

        AssemblyFileVersionAttribute v = versionAttributes[0] as AssemblyFileVersionAttribute;

        StringBuilder fullVersionString = new StringBuilder();
        if (String.IsNullOrEmpty(m_servicePack))
        {
          fullVersionString.AppendFormat("{0}", v.Version);
        }
        else
        {
          fullVersionString.AppendFormat("{0} ({1})", v.Version, m_servicePack);
        }
        return fullVersionString.ToString();
      }
    }

    /// <summary>
    /// Returns the production name of a product build.
    /// </summary>
    private static string ProductName
    {
      get
      {
        // Follows the same pattern as ProductVersion: the first AssemblyTitleAttribute, or an
        // empty string when there is none.
        object[] productTitle = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false);

        if (productTitle.Length == 0)
        {
          return ("");
        }

        AssemblyTitleAttribute t = productTitle[0] as AssemblyTitleAttribute;

        StringBuilder fullTitleString = new StringBuilder();
        fullTitleString.AppendFormat("{0}", t.Title);
        return fullTitleString.ToString();

      }
    }

    private static string ProductCopyright
    {
      get
      {
        // The first AssemblyCopyrightAttribute is used, or an empty string when there is none.
        object[] cprs = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyCopyrightAttribute), false);

        if (cprs.Length == 0)
        {
          return ("");
        }

        AssemblyCopyrightAttribute c = cprs[0] as AssemblyCopyrightAttribute;

        StringBuilder fullCopyrightString = new StringBuilder();
        fullCopyrightString.AppendFormat("{0}", c.Copyright);
        return fullCopyrightString.ToString();
      }
    }

    private static string AssemblyDescription
    {
      get
      {
        // The first AssemblyDescriptionAttribute is used, or an empty string when there is none.
        object[] descAttributes = Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyDescriptionAttribute), false);

        if (descAttributes.Length == 0)
        {
          return ("");
        }

        AssemblyDescriptionAttribute d = descAttributes[0] as AssemblyDescriptionAttribute;

        StringBuilder fullDescriptionString = new StringBuilder();
        fullDescriptionString.AppendFormat("{0}", d.Description);
        return fullDescriptionString.ToString();
      }
    }

    #endregion
  }
}
