/*
 * Reads pepXML search results from a text reader and yields one PeptideSearchHit for each
 * search_hit element, taking spectrum and charge from the enclosing spectrum_query. If the root is
 * not msms_pipeline_analysis in the pepXML namespace, or a hit has none of the accepted score
 * names, SkipFileException is thrown.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace MsmsImportExport
{
    public class PepXmlReader
    {
        private static readonly XNamespace Ns = "http://regis-web.systemsbiology.net/pepXML";
        private readonly TextReader reader;
        private readonly string[] scoreNames;

        public PepXmlReader(TextReader reader, string[] scoreNames)
        {
            this.reader = reader;
            this.scoreNames = scoreNames;
        }

        public IEnumerable<object> ReadHits()
        {
            // ReadHits is an iterator, so the document is loaded and the reader consumed only when
            // enumeration starts, not at the call. Text that is not XML makes XDocument.Load throw
            // XmlException.
            var root = XDocument.Load(reader).Root;
            if (root.Name != Ns + "msms_pipeline_analysis")
            {
                throw new SkipFileException();
            }
            foreach (var hit in root.Descendants(Ns + "search_hit"))
            {
                // First() takes the nearest enclosing query.
                var query = hit.Ancestors(Ns + "spectrum_query").First();
                // The first score whose name is in scoreNames wins. Because results are lazy, hits
                // before a failing one may already have been yielded when the exception surfaces.
                var score = hit.Elements(Ns + "search_score")
                    .FirstOrDefault(s => scoreNames.Contains((string)s.Attribute("name")))
                    ?? throw new SkipFileException();
                // Explicit XAttribute casts parse through XmlConvert, so "1.5" reads the same
                // under any thread culture; a missing charge or score attribute throws.
                yield return new PeptideSearchHit
                {
                    Spectrum = (string)query.Attribute("spectrum"),
                    Charge = (int)query.Attribute("assumed_charge"),
                    Sequence = (string)hit.Attribute("peptide"),
                    Accession = (string)hit.Attribute("protein"),
                    Score = (double)score.Attribute("value")
                };
            }
        }
    }
}
