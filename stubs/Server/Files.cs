// Stand-in for the platform's document generators: a minimal PDF 1.4 writer (one page, Helvetica, lines of
// text), KML from stored polygons, and zip archives of stored files.
using System.IO.Compression;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Stubs.Server;

public static class Files
{
    /// <summary>One A4 page: the title, then as many lines as fit (each cut to 100 characters).</summary>
    public static byte[] Pdf(string title, IEnumerable<string> lines)
    {
        static string Esc(string s) => new string((s ?? "").Select(c => c < 32 || c > 126 ? '?' : c).ToArray())
            .Replace("\\", "\\\\").Replace("(", "\\(").Replace(")", "\\)");
        var text = new StringBuilder($"BT /F1 14 Tf 40 800 Td 16 TL ({Esc(title)}) Tj /F1 9 Tf 12 TL T*");
        foreach (var line in lines.Take(62)) text.Append($" T* ({Esc(line.Length > 100 ? line[..97] + "..." : line)}) Tj");
        text.Append(" ET");
        var objects = new[]
        {
            "<< /Type /Catalog /Pages 2 0 R >>",
            "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
            "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 595 842] /Resources << /Font << /F1 4 0 R >> >> /Contents 5 0 R >>",
            "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            $"<< /Length {text.Length} >>\nstream\n{text}\nendstream",
        };
        var pdf = new StringBuilder("%PDF-1.4\n");
        var offsets = new List<int>();
        for (var i = 0; i < objects.Length; i++)
        {
            offsets.Add(pdf.Length);
            pdf.Append($"{i + 1} 0 obj\n{objects[i]}\nendobj\n");
        }
        var xref = pdf.Length;
        pdf.Append($"xref\n0 {objects.Length + 1}\n0000000000 65535 f \n");
        foreach (var offset in offsets) pdf.Append($"{offset:D10} 00000 n \n");
        pdf.Append($"trailer\n<< /Size {objects.Length + 1} /Root 1 0 R >>\nstartxref\n{xref}\n%%EOF\n");
        return Encoding.ASCII.GetBytes(pdf.ToString());
    }

    /// <summary>A KML document with one placemark per BoundariesPolygon found in the document (outer ring).</summary>
    public static string Kml(string name, JToken doc)
    {
        var kml = new StringBuilder($"<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<kml xmlns=\"http://www.opengis.net/kml/2.2\"><Document><name>{Xml(name)}</name>");
        var polygons = doc?.SelectTokens("$..BoundariesPolygon.Coordinates").OfType<JArray>().Where(c => c.Count > 0) ?? Enumerable.Empty<JArray>();
        foreach (var (rings, i) in polygons.Select((r, i) => (r, i)))
        {
            var points = rings[0].Select(p => FormattableString.Invariant($"{(double)p[0]},{(double)p[1]},0"));
            kml.Append($"<Placemark><name>{Xml(name)} {i + 1}</name><Polygon><outerBoundaryIs><LinearRing><coordinates>{string.Join(' ', points)}</coordinates></LinearRing></outerBoundaryIs></Polygon></Placemark>");
        }
        return kml.Append("</Document></kml>\n").ToString();
    }

    static string Xml(string s) => System.Security.SecurityElement.Escape(s ?? "");

    public static byte[] Zip(IEnumerable<(string Name, byte[] Data)> entries)
    {
        using var stream = new MemoryStream();
        using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
            foreach (var (name, data) in entries)
            {
                using var entry = zip.CreateEntry(name).Open();
                entry.Write(data);
            }
        return stream.ToArray();
    }
}
