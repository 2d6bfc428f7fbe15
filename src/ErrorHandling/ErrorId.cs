namespace Vector.DaVinci.PA.EEC.ErrorHandling
{
  /// <summary>
  /// Identifies the kind of a recorded error or warning.
  /// </summary>
  public enum ErrorId
  {
    /// <summary>
    /// This first member is default(ErrorId), which the store's end-of-buffer item carries without
    /// meaning.
    /// </summary>
    CommandLineParameterMismatch, //!< the command line does not hold one input and one output
    InputFileNotReadable,         //!< the input file could not be opened or read
    InputFileNotWellFormed,       //!< the input file is not well-formed XML
    InputFileNotArxml,            //!< the root element of the input file is not AUTOSAR
    NoEcuExtractSystem,           //!< no SYSTEM of the input file has the category ECU_EXTRACT
    OutputFileNotWritable,        //!< the output file could not be written
  }
}
