/*
 * Run the whole conversion as a separate process: each test writes an input into ProgramRun's
 * fresh folder, starts the program and checks the exit code, the error lines, the printed error
 * and warning counts and the output file. A fatal error stops the conversion before Write, while
 * the missing ECU_EXTRACT warning lets it finish.
 */
using System.IO;
using System.Xml.Linq;

using Xunit;

namespace Vector.DaVinci.PA.Tests
{
  /// <summary>
  /// The conversion job as the program runs it, with its error paths and its warning.
  /// </summary>
  public class ConverterTests
  {
    /// <summary>
    /// Smallest input that passes Check: an AUTOSAR root whose namespace also holds a SYSTEM with
    /// category ECU_EXTRACT.
    /// </summary>
    const string EcuExtract =
      "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n" +
      "<AUTOSAR xmlns=\"http://autosar.org/schema/r4.0\"><AR-PACKAGES><AR-PACKAGE>" +
      "<SHORT-NAME>P</SHORT-NAME><ELEMENTS><SYSTEM><SHORT-NAME>S</SHORT-NAME>" +
      "<CATEGORY>ECU_EXTRACT</CATEGORY></SYSTEM></ELEMENTS></AR-PACKAGE></AR-PACKAGES></AUTOSAR>";

    [Fact]
    public void ConvertsEcuExtractIntoOutputWithTheSameElements()
    {
      ProgramRun run = new ProgramRun("in.arxml", "--output=out.arxml", "-v");
      File.WriteAllText(Path.Combine(run.Folder, "in.arxml"), EcuExtract);

      run.Start();

      Assert.Equal(0, run.ExitCode);
      Assert.Empty(run.ErrorLines);
      Assert.Contains("Generated output file:\nout.arxml", run.Output);
      Assert.Contains("0 error(s)\n0 warning(s)", run.Output);
      // Both sides are loaded with default options, so the comparison shows that Write kept every
      // element and value.
      Assert.True(XNode.DeepEquals(XDocument.Parse(EcuExtract),
                                   XDocument.Load(Path.Combine(run.Folder, "out.arxml"))));
    }

    /// <summary>
    /// Rows hit each fatal path: no input file is a read error, text that is not XML is not
    /// well-formed, a ROOT root is not ARXML, and a folder that does not exist cannot take the
    /// output; named is the file the message must mention.
    /// </summary>
    [Theory]
    [InlineData(null, "out.arxml", "in.arxml")]
    [InlineData("not xml", "out.arxml", "in.arxml")]
    [InlineData("<ROOT/>", "out.arxml", "in.arxml")]
    [InlineData(EcuExtract, "missing/out.arxml", "missing/out.arxml")]
    public void FailureGivesAnErrorLineNamingTheFileAndNoOutput(string input, string output, string named)
    {
      ProgramRun run = new ProgramRun("in.arxml", "-o", output);
      if (input != null)
      {
        File.WriteAllText(Path.Combine(run.Folder, "in.arxml"), input);
      }

      run.Start();

      Assert.Equal(255, run.ExitCode);
      string line = Assert.Single(run.ErrorLines);
      Assert.StartsWith("Fatal", line);
      Assert.Contains(named, line);
      Assert.Contains("1 error(s)", run.Output);
      Assert.False(File.Exists(Path.Combine(run.Folder, output)));
    }

    [Fact]
    public void AutosarFileWithoutEcuExtractSystemWarnsAndConverts()
    {
      ProgramRun run = new ProgramRun("in.arxml", "-o", "out.arxml");
      File.WriteAllText(Path.Combine(run.Folder, "in.arxml"), EcuExtract.Replace("ECU_EXTRACT", "SYSTEM_EXTRACT"));

      run.Start();

      Assert.Equal(0, run.ExitCode);
      Assert.StartsWith("Warning", Assert.Single(run.ErrorLines));
      Assert.Contains("0 error(s)\n1 warning(s)", run.Output);
      Assert.True(File.Exists(Path.Combine(run.Folder, "out.arxml")));
    }
  }
}
