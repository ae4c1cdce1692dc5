/*
 * Loads each input XML document into its typed root object through XMLReaderAndWriter.ReadFrom.
 * The FT, test log, error log and act configuration loaders rethrow any read failure to the
 * caller. The configuration loader instead replaces a failure with an empty root, so the run
 * continues without it.
 */
using InsightDiagsTofGenerator.XML;

namespace InsightDiagsTofGenerator
{
  public static class ObjectFactory
  {      
    public static XML.FT.Root CreateFT(string filename)
    {
      try
      {
        return XMLReaderAndWriter.ReadFrom<XML.FT.Root>(filename);
      }
      catch
      {
        throw;
      }
    }

    public static XML.TestLog.Root CreateTestLog(string filename)
    {
      try
      {
        return XMLReaderAndWriter.ReadFrom<XML.TestLog.Root>(filename);
      }
      catch
      {
        throw;
      }
    }

    public static XML.ErrorLog.Root CreateErrorLog(string filename)
    {
      try
      {
        return XMLReaderAndWriter.ReadFrom<XML.ErrorLog.Root>(filename);
      }
      catch
      {
        throw;
      }
    }

    public static XML.ActCfg.Root CreateActCfg(string filename)
    {
      try
      {
        return XMLReaderAndWriter.ReadFrom<XML.ActCfg.Root>(filename);
      }
      catch
      {
        throw;
      }
    }

    public static XML.Config.Root CreateConfig(string filename)
    {
      try
      {
        return XMLReaderAndWriter.ReadFrom<XML.Config.Root>(filename);
      }
      catch
      {
        // Any exception from reading lands here, not only a missing file, and yields a
        // default-constructed root.
        return new XML.Config.Root();
      }
    }

  }//class ObjectFactory
}//InsightDiagsTofGenerator
