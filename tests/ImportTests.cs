/*
 * Tests EasyProtApi.ImportPepXml on files written to the working directory, checking that hits
 * come back as dictionaries in document order and that unsuitable files add nothing.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Xml;
using EasyProtImportExport;
using Xunit;

public class ImportTests
{
    private static string Write(string name, string text)
    {
        File.WriteAllText(name, text);
        return name;
    }

    private static string PepXml(string score)
    {
        var hit = "<search_hit peptide='AK' protein='P1'><search_score name='" + score + "' value='1.5'/></search_hit>";
        // Query s2 holds the same hit twice and s3 holds it once, so one file gives three hits.
        return "<msms_pipeline_analysis xmlns='http://regis-web.systemsbiology.net/pepXML'><spectrum_query spectrum='s2' assumed_charge='2'>"
            + hit + hit + "</spectrum_query><spectrum_query spectrum='s3' assumed_charge='3'>" + hit + "</spectrum_query></msms_pipeline_analysis>";
    }

    [Fact]
    public void ImportsPepXmlHitsAndSkipsOtherFiles()
    {
        // German culture uses a decimal comma, so this checks that score parsing ignores the
        // thread culture.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        // b.xml's root becomes pipeline_analysis and c.pepXML uses the score name "expect". Only
        // a.pepXML's hits are expected.
        var files = new[] { Write("a.pepXML", PepXml("zscore")), Write("b.xml", PepXml("zscore").Replace("msms_", "")), Write("c.pepXML", PepXml("expect")) };
        var a = new Dictionary<string, object> { { "Spectrum", "s2" }, { "Charge", 2 }, { "Sequence", "AK" }, { "Accession", "P1" }, { "Score", 1.5 } };
        // Copy of a with only spectrum and charge changed.
        var b = new Dictionary<string, object>(a) { ["Spectrum"] = "s3", ["Charge"] = 3 };
        Assert.Equal(new IDictionary<string, object>[] { a, a, b }, EasyProtApi.ImportPepXml(files));
    }

    [Fact]
    public void FileThatIsNotXmlEndsImport()
    {
        // Input that is not XML is expected to throw XmlException instead of being skipped.
        Assert.Throws<XmlException>(() => EasyProtApi.ImportPepXml(new[] { Write("d.txt", "not xml") }));
    }
}
