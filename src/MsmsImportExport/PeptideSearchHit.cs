/*
 * Holds one peptide hit and flattens it into a dictionary keyed by the field names.
 */
using System.Collections.Generic;

namespace MsmsImportExport
{
    public class PeptideSearchHit
    {
        public string Spectrum, Sequence, Accession;
        public int Charge;
        public double Score;

        public IDictionary<string, object> ToExportFormat()
        {
            // Charge and Score are stored as boxed int and double, so an equal dictionary must use
            // those same types.
            return new Dictionary<string, object>
            {
                { "Spectrum", Spectrum },
                { "Charge", Charge },
                { "Sequence", Sequence },
                { "Accession", Accession },
                { "Score", Score }
            };
        }
    }
}
