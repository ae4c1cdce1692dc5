/*
 * Creates the three inputs Program.Main reads: two XML documents deserialized through
 * XMLReaderAndWriter.ReadFrom, and a ConfigVerifyTimes built from the text log.
 */
namespace ConfigVerifyTofGenerator
{
    public static class ObjectFactory
    {
        public static XML.ConfigVerifyOutput.Root CreateConfigVerifyOutput(string filename)
        {
            try
            {
                return XMLReaderAndWriter.ReadFrom<XML.ConfigVerifyOutput.Root>(filename);
            }
            catch
            {
                // The bare throw rethrows with the original stack, so any read or parse error
                // reaches Main's handler unchanged.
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

        public static ConfigVerifyTimes CreateConfigVerifyTimes(string filename)
        {
            try
            {
                return new ConfigVerifyTimes(filename);
            }
            catch
            {
                throw;
            }
        }
    }
}
