using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace Vector.DaVinci.PA.Tests
{
  /// <summary>
  /// Starts the built program with dotnet in a new empty folder and keeps what it printed and
  /// returned.
  /// </summary>
  internal sealed class ProgramRun
  {
    public ProgramRun(params string[] args)
    {
      m_folder = Path.Combine(Path.GetTempPath(), "eec-" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(m_folder);
      m_args = args;
    }

    /// <summary>
    /// The folder the program runs in; relative paths of the arguments point into it.
    /// </summary>
    public string Folder
    {
      get { return m_folder; }
    }

    public string Output
    {
      get { return m_output; }
    }

    public string[] ErrorLines
    {
      get { return m_error.Split('\n', StringSplitOptions.RemoveEmptyEntries); }
    }

    public int ExitCode
    {
      get { return m_exitCode; }
    }

    /// <summary>
    /// Runs the program to its end and returns this run.
    /// </summary>
    public ProgramRun Start()
    {
      ProcessStartInfo info = new ProcessStartInfo("dotnet");
      info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "EcuExtractConverter.dll"));
      foreach (string arg in m_args)
      {
        info.ArgumentList.Add(arg);
      }
      info.WorkingDirectory = m_folder;
      info.RedirectStandardOutput = true;
      info.RedirectStandardError = true;

      using (Process process = Process.Start(info))
      {
        Task<string> error = process.StandardError.ReadToEndAsync();
        m_output = process.StandardOutput.ReadToEnd();
        m_error = error.Result;
        process.WaitForExit();
        m_exitCode = process.ExitCode;
      }
      return this;
    }

    #region private member variables

    string m_folder;
    string[] m_args;
    string m_output;
    string m_error;
    int m_exitCode;

    #endregion
  }
}
