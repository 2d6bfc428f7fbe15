/*
 * Drive the command line two ways: ProgramRun starts the built program in a fresh empty folder and
 * keeps its exit code, standard output and error lines, while the Parse helper feeds arguments
 * straight to Lexer and Parser to pin down which sets Check accepts.
 */
using System.Collections.Generic;
using System.IO;

using Xunit;

namespace Vector.DaVinci.PA.Tests
{
  /// <summary>
  /// The program's answers to a command line, and the parser rules they rest on.
  /// </summary>
  public class CommandLineTests
  {
    [Fact]
    public void NoArgumentsPrintsBannerUsageAndFinishTimeAndFails()
    {
      ProgramRun run = new ProgramRun().Start();

      Assert.Equal(255, run.ExitCode);
      Assert.StartsWith("EcuExtractConverter Version 1.0.0.0", run.Output);
      Assert.Contains("Usage", run.Output);
      Assert.Contains("finished at", run.Output);
    }

    [Fact]
    public void HelpAmongOtherArgumentsPrintsUsageAndSucceeds()
    {
      ProgramRun run = new ProgramRun("in.arxml", "--help").Start();

      Assert.Equal(0, run.ExitCode);
      Assert.StartsWith("Usage", run.Output);
      Assert.Empty(run.ErrorLines);
    }

    [Fact]
    public void RejectedCommandLineNamesEveryArgumentShowsUsageAndConvertsNothing()
    {
      // Two -v switches make the command line rejected, and out.arxml would land in the run's
      // fresh folder, so its absence there shows nothing was converted.
      ProgramRun run = new ProgramRun("in.arxml", "-o", "out.arxml", "-v", "-v").Start();

      Assert.Equal(255, run.ExitCode);
      // Assert.Single demands exactly one error line, and EndsWith leaves room for text before the
      // echoed arguments.
      Assert.EndsWith("Could not parse command line in.arxml -o out.arxml -v -v", Assert.Single(run.ErrorLines));
      Assert.Contains("1 error(s)", run.Output);
      Assert.Contains("Usage", run.Output);
      Assert.False(File.Exists(Path.Combine(run.Folder, "out.arxml")));
    }

    /// <summary>
    /// Per the rows, Check wants exactly one input, one output and at most one verbose switch;
    /// --verbose or -v= counts as that switch, while a second input, output or -v fails.
    /// </summary>
    [Theory]
    [InlineData(true, "in.arxml", "-o", "out.arxml")]
    [InlineData(true, "in.arxml", "-o", "out.arxml", "--verbose")]
    [InlineData(true, "in.arxml", "-o", "out.arxml", "-v=")]
    [InlineData(false, "in.arxml")]
    [InlineData(false, "-o", "out.arxml")]
    [InlineData(false, "a.arxml", "b.arxml", "-o", "out.arxml")]
    [InlineData(false, "in.arxml", "-o", "a.arxml", "-o", "b.arxml")]
    [InlineData(false, "in.arxml", "-o", "out.arxml", "-v", "-v")]
    public void CheckWantsOneInputOneOutputAndAtMostOneVerbose(bool expected, params string[] args)
    {
      Assert.Equal(expected, Parse(args).Check());
    }

    [Theory]
    [InlineData("-o", "x.arxml")]
    [InlineData("-o=x.arxml")]
    [InlineData("--output=x.arxml")]
    public void OutputSpellingsGiveTheSameOutput(params string[] output)
    {
      List<string> args = new List<string>(output);
      // The input comes after the output, so each spelling is also shown to work ahead of the
      // input.
      args.Add("in.arxml");

      Parser parser = Parse(args.ToArray());

      Assert.Equal("x.arxml", parser.Output);
      Assert.Equal("in.arxml", parser.Input);
    }

    [Fact]
    public void UnknownSwitchCountsAsInput()
    {
      Assert.Equal("--unknown", Parse("--unknown", "-o", "out.arxml").Input);
      // With in.arxml already the input, --unknown becomes a second input, so Check fails.
      Assert.False(Parse("in.arxml", "--unknown", "-o", "out.arxml").Check());
    }

    /// <summary>
    /// Lexes each argument and parses the tokens, as Program.Main does.
    /// </summary>
    private static Parser Parse(params string[] args)
    {
      // Each argument is lexed on its own into one token list, which is then parsed once.
      Lexer lexer = new Lexer();
      foreach (string arg in args)
      {
        lexer.Lex(arg);
      }
      Parser parser = new Parser();
      parser.Parse(lexer.Tokens);
      return parser;
    }
  }
}
