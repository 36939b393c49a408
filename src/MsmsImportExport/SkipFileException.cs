/*
 * Empty exception type that PepXmlReader throws for unusable pepXML input.
 */
using System;

namespace MsmsImportExport
{
    public class SkipFileException : Exception
    {
    }
}
