/*
 * Imports peptide search hits from one or more pepXML files and returns each as a dictionary in
 * the export format. The two exported overloads share one contract and metadata: one asks the user
 * to pick files in a dialog, and the other takes the paths directly. Both pass the paths to
 * Import, which reads each file in turn and combines all hits into one list.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using MsmsImportExport;

namespace EasyProtImportExport
{
    public class EasyProtApi
    {
        [Export("Nonlinear.Rothbury.Lcms.ProteinIdImportMethod2")]
        [ExportMetadata("Title", "EasyProt (.mgf & .pepXml)")]
        [ExportMetadata("Identifier", "D517BF49-45BC-49F0-82DA-FE27444E89E4")]
        [ExportMetadata("MsmsExportMethod", "MgfFileBuiltIn")]
        public static IEnumerable<IDictionary<string, object>> ImportPepXml()
        {
            var dialog = new OpenFileDialog
            {
                Filter = "EasyProt PepXml (*.pepXML;.xml) | *.pepXML;*.xml|All files (*.*)|*.*",
                Multiselect = true,
                SupportMultiDottedExtensions = true,
                Title = "Import search results"
            };

            // Cancelling the dialog returns null, not an empty sequence.
            return dialog.ShowDialog() != DialogResult.OK ? null : Import(dialog.FileNames);
        }

        [Export("Nonlinear.Rothbury.Lcms.ProteinIdImportMethod2")]
        [ExportMetadata("Title", "EasyProt (.mgf & .pepXml)")]
        [ExportMetadata("Identifier", "D517BF49-45BC-49F0-82DA-FE27444E89E4")]
        [ExportMetadata("MsmsExportMethod", "MgfFileBuiltIn")]
        public static IEnumerable<IDictionary<string, object>> ImportPepXml(object options)
        {
            // The options must be a string array of paths; any other type fails the cast.
            return Import((string[])options);
        }

        private static IEnumerable<IDictionary<string, object>> Import(IEnumerable<string> files)
        {
            var results = new List<IDictionary<string, object>>();
            foreach (var f in files.Select(path => new FileInfo(path)))
            {
                // Only SkipFileException is caught, so that file is skipped; any other error ends
                // the whole import.
                try
                {
                    using (var file = f.Open(FileMode.Open, FileAccess.Read, FileShare.Read))
                    {
                        using (var r = new StreamReader(file))
                        {
                            var reader = new PepXmlReader(r, new[] { "zscore" });
                            // ToList reads every hit while the stream is still open. AddRange runs
                            // only after that, so a skipped file adds no partial hits.
                            results.AddRange(
                                reader.ReadHits()
                                    .Select(h => ((PeptideSearchHit)h).ToExportFormat())
                                    .ToList());
                        }
                    }
                }
                catch (SkipFileException)
                {
                }
            }
            return results;
        }
    }
}
