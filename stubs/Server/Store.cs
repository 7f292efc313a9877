// Stand-in for the platform's storage (document database and blob storage): entity documents kept as
// JObjects per kind (so members the model does not know yet round-trip), files as byte versions per path.
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.Server;

public record BlobVersion(string VersionId, byte[] Data, string ContentType);

public class Store
{
    readonly Dictionary<string, List<JObject>> kinds = new(StringComparer.OrdinalIgnoreCase);
    readonly Dictionary<string, List<BlobVersion>> blobs = new();
    long versions;

    public List<JObject> All(string kind) => kinds.TryGetValue(kind, out var list) ? list : kinds[kind] = new();

    public IEnumerable<JObject> Where(string kind, Func<JObject, bool> pick) => All(kind).Where(pick).ToList();

    public JObject Get(string kind, string id) => id == null ? null : All(kind).FirstOrDefault(d => J.Eq(J.Str(d, "Id"), id));

    /// <summary>Inserts the document, or merges it into the stored one with the same Id (members sent
    /// replace stored ones, members not sent are kept). Generates Id and PartitionId when missing.</summary>
    public JObject Put(string kind, JObject doc)
    {
        doc = (JObject)doc.DeepClone();
        if (J.Str(doc, "Id") == null) doc["Id"] = Guid.NewGuid().ToString();
        if (J.Str(doc, "PartitionId") == null)
            doc["PartitionId"] = J.Str(doc, "ProjectPeriodId") ?? J.Str(doc, "ProjectId") ?? J.Str(doc, "Id");
        var old = Get(kind, J.Str(doc, "Id"));
        if (old == null) { All(kind).Add(doc); return doc; }
        old.Merge(doc, new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Replace, MergeNullValueHandling = MergeNullValueHandling.Merge });
        return old;
    }

    public bool Remove(string kind, string id) => All(kind).RemoveAll(d => J.Eq(J.Str(d, "Id"), id)) > 0;

    public string SaveBlob(string path, byte[] data, string contentType)
    {
        if (!blobs.TryGetValue(path, out var list)) blobs[path] = list = new();
        var version = $"{DateTime.UtcNow:yyyy-MM-ddTHH:mm:ss.fffffffZ}-{++versions}";
        list.Add(new BlobVersion(version, data, contentType));
        return version;
    }

    public BlobVersion Blob(string path, string version = null) =>
        path != null && blobs.TryGetValue(path, out var list) ? list.LastOrDefault(v => version == null || v.VersionId == version) : null;

    public IEnumerable<string> BlobPaths => blobs.Keys.ToList();

    public JArray Snapshots(string path) => new(blobs.TryGetValue(path, out var list)
        ? list.Select(v => new JObject { ["Name"] = path, ["VersionId"] = v.VersionId }) : Enumerable.Empty<JObject>());

    public bool DeleteBlob(string path, string version = null)
    {
        if (!blobs.TryGetValue(path, out var list)) return false;
        if (version == null) return blobs.Remove(path);
        var removed = list.RemoveAll(v => v.VersionId == version) > 0;
        if (list.Count == 0) blobs.Remove(path);
        return removed;
    }

    /// <summary>Seed file: { "kind": [ documents... ], ... }.</summary>
    public void Load(string file)
    {
        if (!File.Exists(file)) return;
        foreach (var kind in JObject.Parse(File.ReadAllText(file)).Properties())
            foreach (var doc in kind.Value.Children<JObject>()) Put(kind.Name, doc);
    }
}

/// <summary>Small helpers over JSON documents.</summary>
public static class J
{
    public static bool Eq(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

    /// <summary>The member's value as a string (case-insensitive name), null when missing, null or empty.</summary>
    public static string Str(JToken doc, string name) =>
        (doc as JObject)?.GetValue(name, StringComparison.OrdinalIgnoreCase) is JValue { Value: not null } v
        && Convert.ToString(v.Value, System.Globalization.CultureInfo.InvariantCulture) is { Length: > 0 } s ? s : null;

    /// <summary>True when no value is asked for, or the member equals it.</summary>
    public static bool Is(JObject doc, string name, string value) => value == null || Eq(Str(doc, name), value);

    public static bool In(string value, List<string> values) => values == null || values.Count == 0 || values.Any(v => Eq(v, value));

    /// <summary>True when any string value anywhere in the document equals the value.</summary>
    public static bool Mentions(JToken doc, string value) =>
        value == null || Tokens(doc).OfType<JValue>().Any(v => v.Type == JTokenType.String && Eq((string)v, value));

    /// <summary>The token and all tokens inside it.</summary>
    public static IEnumerable<JToken> Tokens(JToken t) => t is JContainer c ? c.DescendantsAndSelf() : t == null ? Enumerable.Empty<JToken>() : new[] { t };

    static readonly System.Text.RegularExpressions.Regex SearchKeys = new("Name|Title|Email|Company", System.Text.RegularExpressions.RegexOptions.IgnoreCase);

    /// <summary>True when no text is asked for, or a name/title/email member of a document contains it.</summary>
    public static bool Search(string text, params JToken[] docs) => text == null || docs.Any(d => Tokens(d).OfType<JProperty>()
        .Any(p => SearchKeys.IsMatch(p.Name) && p.Value.Type == JTokenType.String && ((string)p.Value).Contains(text, StringComparison.OrdinalIgnoreCase)));

    /// <summary>First Country member anywhere in the document (its own or its address's).</summary>
    public static string Country(JToken doc) =>
        doc?.SelectTokens("$..Country").OfType<JValue>().Select(v => v.Value as string).FirstOrDefault(s => !string.IsNullOrEmpty(s));

    /// <summary>"path: value" lines for every non-null leaf.</summary>
    public static IEnumerable<string> Flatten(JToken token, string prefix = "") => token switch
    {
        JObject o => o.Properties().SelectMany(p => Flatten(p.Value, prefix == "" ? p.Name : $"{prefix}.{p.Name}")),
        JArray a => a.SelectMany((t, i) => Flatten(t, $"{prefix}[{i}]")),
        JValue { Value: not null } v => new[] { $"{prefix}: {Convert.ToString(v.Value, System.Globalization.CultureInfo.InvariantCulture)}" },
        _ => Enumerable.Empty<string>()
    };

    public static string Hash(string text) => Convert.ToHexString(System.Security.Cryptography.SHA256.HashData(System.Text.Encoding.UTF8.GetBytes(text ?? ""))).ToLowerInvariant();

    public static string Json(JToken token) => token?.ToString(Formatting.None) ?? "";
}
