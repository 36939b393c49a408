// Stands in for the host program: calls the plug-in's exports through MEF.
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using EasyProtImportExport;

namespace Example
{
    public static class Program
    {
        private const string Contract = "Nonlinear.Rothbury.Lcms.ProteinIdImportMethod2";

        [STAThread]
        public static void Main(string[] args)
        {
            // Catalogs the assembly that defines EasyProtApi, so its exports can be found by
            // contract name.
            var container = new CompositionContainer(new AssemblyCatalog(typeof(EasyProtApi).Assembly));
            // With arguments, the one-parameter export runs with the whole args array as its
            // object; with none, the parameterless export runs.
            var hits = args.Length > 0
                ? container.GetExportedValue<Func<object, IEnumerable<IDictionary<string, object>>>>(Contract)(args)
                : container.GetExportedValue<Func<IEnumerable<IDictionary<string, object>>>>(Contract)();
            // A null result prints "Cancelled"; otherwise each hit prints on its own line as
            // comma-joined key-value pairs.
            Console.WriteLine(hits == null ? "Cancelled" : string.Join("\n", hits.Select(h => string.Join(", ", h))));
        }
    }
}
