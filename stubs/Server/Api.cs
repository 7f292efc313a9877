// Stand-in for the platform REST API that the client library's ClientApi services call (routes api/...):
// reads requests and writes responses with Newtonsoft.Json under the library's DTO member names (PascalCase),
// keeps entities as JSON documents in the in-memory Store. Success: ErrorCode null; missing: ErrorCode "NotFound".
using System.Globalization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using static Stubs.Server.J;

namespace Stubs.Server;

/// <summary>One request: query parameters and the JSON body (case-insensitive member names).</summary>
public sealed class Req
{
    public IQueryCollection Query { get; init; }
    public JObject Body { get; init; }

    public static async Task<Req> Read(HttpContext c)
    {
        var text = await new StreamReader(c.Request.Body).ReadToEndAsync();
        JObject body = null;
        try { body = string.IsNullOrWhiteSpace(text) ? null : JToken.Parse(text) as JObject; } catch (JsonException) { }
        return new Req { Query = c.Request.Query, Body = body ?? new JObject() };
    }

    /// <summary>Query parameter, else top-level body member, as a string; null when missing or empty.</summary>
    public string this[string name] => Query.TryGetValue(name, out var v) && !string.IsNullOrEmpty(v.ToString()) ? v.ToString() : Str(Body, name);
    public JObject Obj(string name) => Body.GetValue(name, StringComparison.OrdinalIgnoreCase) as JObject;
    public IEnumerable<JObject> Objs(string name) => (Body.GetValue(name, StringComparison.OrdinalIgnoreCase) as JArray)?.Children<JObject>() ?? Enumerable.Empty<JObject>();
    public List<string> List(string name) => (Body.GetValue(name, StringComparison.OrdinalIgnoreCase) as JArray)?
        .OfType<JValue>().Select(v => v.Value?.ToString()).Where(s => !string.IsNullOrEmpty(s)).ToList() ?? new();
    public bool? Bool(string name) => bool.TryParse(this[name], out var b) ? b : null;
    public int Int(string name) => int.TryParse(this[name], out var i) ? i : 0;
}

public static class Api
{
    static readonly (string Route, string Role)[] RoleRoutes =
    {
        ("admin", "administrator"), ("auditor", "auditor"), ("operator", "operator"), ("contractor", "contractor"),
        ("program-manager", "programManager"), ("project-owner", "projectOwner"), ("buyer", "buyer"),
    };

    // AllUsersApiResponseDto: these roles go to their own lists, the others to Users.
    static readonly (string Role, string Member)[] RoleLists =
    {
        ("projectOwner", "ProjectOwners"), ("programManager", "ProgramManagers"), ("auditor", "Auditors"), ("operator", "Operators"), ("contractor", "Contractors"),
    };

    // MINS unit equipment: request member (maintenance member = Member + "Maintenance"), store kind, maintenance-list route
    // and response member, and the query parameter that picks equipment by id or name.
    static readonly (string Route, string Member, string Kind, string MaintRoute, string MaintMember, string Key)[] Equipment =
    {
        ("area-calculation", "AreaCalculation", "areaCalculations", "area-calculations/maintenances", "AreaCalculationMaintenances", "element"),
        ("calibration", "Calibration", "calibrations", "calibration/maintenances", "CalibrationMaintenances", null),
        ("detector", "Detector", "detectors", "detector/get-all/maintenances", "DetectorMaintenances", "detectorId"),
        ("formula", "Formula", "formulas", "formula/get-all/maintenances", "FormulaMaintenances", "formulaName"),
        ("gps", "Gps", "gps", "gps/get-all/maintenances", "GpsMaintenances", null),
        ("neutron-detector", "NeutronDetector", "neutronDetectors", "neutron-detector/get-all/maintenances", "NeutronDetectorMaintenances", null),
        ("neutron-generator", "NeutronGenerator", "neutronGenerators", "neutron-generator/get-all/maintenances", "NeutronGeneratorMaintenances", null),
    };

    public static JObject Ok(params object[] members)
    {
        var o = new JObject { ["ErrorCode"] = JValue.CreateNull(), ["Message"] = JValue.CreateNull() };
        for (var i = 0; i < members.Length; i += 2)
            o[(string)members[i]] = members[i + 1] switch
            {
                null => JValue.CreateNull(),
                JToken t => t.DeepClone(),
                IEnumerable<JObject> list => new JArray(list.Select(d => d.DeepClone())),
                var v => JToken.FromObject(v),
            };
        return o;
    }

    public static JObject Fail(string code, string message) => new() { ["ErrorCode"] = code, ["Message"] = message };
    static JObject NotFound(string what) => Fail("NotFound", $"{what} not found");
    static JObject One(string member, JObject doc, string what) => doc == null ? NotFound(what) : Ok(member, doc);
    static JObject FileDto(byte[] data, string name, string type) => Ok("Content", data, "FileName", name, "ContentType", type);
    static JObject PdfDto(string title, IEnumerable<string> lines, string name) => FileDto(Files.Pdf(title, lines), name, "application/pdf");

    /// <summary>Page (1-based) and PageSize from the request; PageSize 0 means all.</summary>
    static JObject Paged(string member, IEnumerable<JObject> source, Req r, params object[] more)
    {
        var all = source.ToList();
        var size = r.Int("PageSize");
        var page = size > 0 ? all.Skip((Math.Max(1, r.Int("Page")) - 1) * size).Take(size) : all;
        return Ok(new object[] { member, page, "TotalCount", all.Count }.Concat(more).ToArray());
    }

    public static void Map(IEndpointRouteBuilder api, Store db)
    {
        void On(string verb, string route, Func<Req, JObject> handle) =>
            api.MapMethods("/" + route, new[] { verb }, async (HttpContext c) =>
            {
                var r = await Req.Read(c);
                JObject result;
                try { lock (db) result = handle(r); }
                catch (Exception e) when (e is FormatException or ArgumentException or InvalidCastException) { result = Fail("Invalid", e.Message); }
                return Results.Content(Json(result), "application/json");
            });

        JObject ProjectOf(JObject d) => db.Get("projects", Str(d, "ProjectId"));
        string CountryOf(JObject d) => Country(d) ?? Country(ProjectOf(d));
        JObject Last(string kind, Func<JObject, bool> pick) => db.Where(kind, pick).LastOrDefault();
        JObject Edit(string kind, JObject doc, string member) =>
            doc == null ? Fail("Invalid", member + " is required") : db.Get(kind, Str(doc, "Id")) == null ? NotFound(member) : Ok(member, db.Put(kind, doc));
        JObject Save(string kind, JObject doc, string member) => doc == null ? Fail("Invalid", member + " is required") : Ok(member, db.Put(kind, doc));
        JObject Set(string kind, string id, string member, JToken value, string what)
        {
            var doc = db.Get(kind, id);
            if (doc == null) return NotFound(what);
            doc[member] = value;
            return Ok();
        }

        // ---- Files (blob storage) ----
        string SaveFile(string path, JObject file)
        {
            if (path == null || Str(file, "Data") is not { } data) return null;
            db.SaveBlob(path, Convert.FromBase64String(data), Str(file, "ContentType") ?? "application/octet-stream");
            return path;
        }
        string SaveIn(string folder, JObject file) => SaveFile($"{folder}/{Str(file, "FileName") ?? "file"}", file);
        JObject FileOf(string path) => db.Blob(path) is { } b ? FileDto(b.Data, Path.GetFileName(path), b.ContentType) : NotFound("File " + path);
        JObject ZipFiles(string name, IEnumerable<(string Entry, string Path)> files)
        {
            var found = files.Where(f => db.Blob(f.Path) != null).Select(f => (f.Entry, db.Blob(f.Path).Data)).ToList();
            return found.Count == 0 ? NotFound("Files") : FileDto(Files.Zip(found), name, "application/zip");
        }
        // Copies the files of a PIN or PDRP (under "{kind}/{id}/", or naming the id) to the other document's folder.
        JObject CopyFiles(string fromKind, string from, string toKind, string to)
        {
            if (from == null || to == null) return Fail("Invalid", "Both ids are required");
            var files = new JObject();
            foreach (var path in db.BlobPaths.Where(p => p.Contains(from)))
            {
                var copy = path.StartsWith($"{fromKind}/{from}/") ? $"{toKind}/{to}/{path[$"{fromKind}/{from}/".Length..]}" : path.Replace(from, to);
                db.SaveBlob(copy, db.Blob(path).Data, db.Blob(path).ContentType);
                files[path] = copy;
            }
            return Ok("Files", files);
        }

        foreach (var route in new[] { "api/file", "api/document/file", "api/buyer/file", "api/mins-unit/file", "api/mins-unit-document/file", "api/measurement-file", "api/measurement/manual/file", "api/piaf/file" })
            On("GET", route, r => FileOf(r["path"]));
        foreach (var route in new[] { "api/save-with-snapshot", "api/save-with-snapshot/mins-unit" })
            On("POST", route, r => SaveFile(r["Path"], r.Obj("File")) is { } path
                ? Ok("Path", path, "Snapshots", db.Snapshots(path), "File", new JObject { ["Name"] = path, ["VersionId"] = db.Blob(path).VersionId, ["Uri"] = path })
                : Fail("Invalid", "Path and File.Data are required"));
        On("POST", "api/mins-unit/replace-files", r =>
        {
            if (SaveFile(r["NewFileName"], r.Obj("File")) is not { } path) return Fail("Invalid", "NewFileName and File.Data are required");
            if (r["OldFileName"] is { } old && old != path) db.DeleteBlob(old);
            return Ok("Path", path);
        });
        On("GET", "api/mins-unit/copy-files", r =>
        {
            if (db.Blob(r["oldFilename"]) is not { } b || r["newFilename"] == null) return NotFound("File " + r["oldFilename"]);
            db.SaveBlob(r["newFilename"], b.Data, r["contentType"] ?? b.ContentType);
            return Ok("Path", r["newFilename"]);
        });
        On("POST", "api/zip-requested-records", r => ZipFiles("records.zip", r.List("RequestedRecords").Select(p => (p, p))));
        On("POST", "api/restore-snapshot", r =>
        {
            foreach (var s in r.Objs("Snapshots"))
            {
                if (db.Blob(Str(s, "Name"), Str(s, "VersionId")) is not { } b) return NotFound($"Snapshot {Str(s, "Name")} {Str(s, "VersionId")}");
                db.SaveBlob(Str(s, "Name"), b.Data, b.ContentType);
            }
            return Ok();
        });
        On("POST", "api/delete-snapshot", r =>
        {
            foreach (var s in r.Objs("Snapshots")) db.DeleteBlob(Str(s, "Name") ?? "", Str(s, "VersionId") ?? "");
            return Ok();
        });
        On("DELETE", "api/delete-blobs", r =>
        {
            foreach (var path in r.List("Blobs")) db.DeleteBlob(path);
            return Ok();
        });
        On("POST", "api/remove-excessive", r =>
        {
            // Removes the files that are not listed from the folders of the listed ones.
            var keep = r.List("ActualFiles");
            var folders = keep.Select(Path.GetDirectoryName).Where(f => f != "").ToHashSet();
            foreach (var path in db.BlobPaths.Where(p => !keep.Contains(p) && folders.Contains(Path.GetDirectoryName(p)))) db.DeleteBlob(path);
            return Ok();
        });
        On("POST", "api/copy-pin-to-pdrp", r => CopyFiles("pin", r["PinId"], "pdrp", r["PdrpId"]));
        On("POST", "api/copy-old-pdrp-to-new-pdrp", r => CopyFiles("pdrp", r["OldPdrpId"], "pdrp", r["NewPdrpId"]));

        // ---- Buyer carts and orders ----
        On("GET", "api/buyer-cart", r => One("BuyerCart", Last("carts", c => Is(c, "ProjectPeriodId", r["project_period_id"]) && Is(c, "PartId", r["part_id"]) && Is(c, "TokenType", r["token_type"])), "Cart"));
        On("POST", "api/buyer-cart", r => Save("carts", r.Obj("BuyerCart"), "BuyerCart"));
        On("DELETE", "api/buyer-cart", r => db.Get("carts", r["id"]) is { } c && Is(c, "BuyerId", r["buyer_id"]) && db.Remove("carts", r["id"]) ? Ok() : NotFound("Cart"));
        On("GET", "api/buyer-cart/checkout", r =>
        {
            var carts = db.Where("carts", c => Is(c, "BuyerId", r["buyer_id"]) && r["buyer_id"] != null).ToList();
            if (carts.Count == 0) return NotFound("Cart");
            foreach (var cart in carts)
            {
                var order = (JObject)cart.DeepClone();
                order["Id"] = Guid.NewGuid().ToString();
                order["Status"] = "Pending";
                db.Put("orders", order);
                db.Remove("carts", Str(cart, "Id"));
            }
            return Ok();
        });
        On("GET", "api/buyer-carts-by-buyer", r => Ok("BuyerCarts", db.Where("carts", c => Is(c, "BuyerId", r["buyer_id"]))));
        On("GET", "api/buyer-orders-by-buyer", r => Ok("BuyerOrders", db.Where("orders", o => Is(o, "BuyerId", r["buyer_id"]))));
        On("GET", "api/buyer-orders-by-projectPeriod", r => Ok("BuyerOrders", db.Where("orders", o => Is(o, "ProjectPeriodId", r["project_period_id"]))));
        On("GET", "api/buyer-orders", r => Ok("BuyerOrders", db.All("orders")));
        On("POST", "api/buyer-order-update", r => Edit("orders", r.Obj("BuyerOrder"), "BuyerOrder"));
        On("POST", "api/buyer-Issue-Invoice", r =>
        {
            if (r.Obj("BuyerOrder") is not { } order || db.Get("orders", Str(order, "Id")) == null) return NotFound("BuyerOrder");
            order["InvoiceNumber"] = "INV-" + Hash(Str(order, "Id"))[..8].ToUpperInvariant();
            return Ok("BuyerOrder", db.Put("orders", order));
        });

        // ---- Buyer interest applications, KYC/KYB (simulated) ----
        On("POST", "api/create/buyer", r =>
        {
            if (r.Obj("BuyerInterestApplication") is not { } app) return Fail("Invalid", "BuyerInterestApplication is required");
            if (Str(app, "Status") == null) app["Status"] = "Submitted";
            var saved = db.Put("buyerApplications", app);
            SaveIn($"buyer/{saved["Id"]}", r.Obj("AuthorizationDocumentDto"));
            SaveIn($"buyer/{saved["Id"]}", r.Obj("FileCertifiedDto"));
            return Ok("BuyerInterestApplication", saved);
        });
        On("POST", "api/update/buyer", r => Edit("buyerApplications", r.Obj("BuyerInterestApplication"), "BuyerInterestApplication"));
        On("POST", "api/buyers", r => Paged("BuyerInterestApplications", db.Where("buyerApplications", a => (r["Country"] == null || Eq(Country(a), r["Country"])) && Search(r["SearchText"], a)), r));
        On("POST", "api/get/buyer", r => One("BuyerInterestApplication", db.Get("buyerApplications", r["ApplicationId"]), "BuyerInterestApplication"));
        On("GET", "api/buyer/interest-forms-badges", r => Ok(
            "BuyerInterestApplications", db.All("buyerApplications").Count(a => In(Str(a, "Status") ?? "Submitted", new() { "Submitted", "Pending" })),
            "ProjectInterestApplications", db.All("piafs").Count(a => Is(a, "Status", "Submitted"))));
        foreach (var (route, kind) in new[] { ("api/admin/kyx/kyc", "KYC"), ("api/admin/kyx/kyb", "KYB") })
            On("POST", route, r =>
            {
                var id = Hash(kind + Json(r.Body))[..24];
                db.Put("kyx", new JObject { ["Id"] = id, ["Kind"] = kind, ["BuyerInterestId"] = r["buyerInterestId"], ["Status"] = "Initiated", ["Request"] = r.Body });
                return Ok("Message", id);
            });

        // ---- Credit claims and their communications ----
        bool ClaimMatches(JObject c, Req r, string type) =>
            (type == null || Str(c, "Type") == null || Eq(Str(c, "Type"), type)) && In(CountryOf(c), r.List("Countries")) && Search(r["SearchText"], c, ProjectOf(c))
            && (r["UserId"] == null || Mentions(c, r["UserId"]) || Mentions(ProjectOf(c), r["UserId"]) || db.All("pmAccesses").Any(a => Is(a, "ProjectId", Str(c, "ProjectId")) && Is(a, "ProgramManagerId", r["UserId"])));
        On("GET", "api/credit-claim-by-id", r => One("CreditClaim", db.Get("creditClaims", r["id"]) is { } c && Is(c, "ProjectPeriodId", r["projectPeriodId"]) ? c : null, "CreditClaim"));
        On("GET", "api/credit-claims-by-project-period", r => Paged("CreditClaims", db.Where("creditClaims", c => Is(c, "ProjectPeriodId", r["projectPeriodId"])), r));
        On("GET", "api/credit-claim", r => One("CreditClaim", Last("creditClaims", c => Is(c, "ProjectPeriodId", r["projectPeriodId"])), "CreditClaim"));
        On("POST", "api/credit-claims", r => Paged("CreditClaims", db.Where("creditClaims", c => ClaimMatches(c, r, r["Type"])), r));
        On("POST", "api/credit-claim-fcrus", r => Paged("CreditClaims", db.Where("creditClaims", c => ClaimMatches(c, r, "FCRU")), r));
        On("POST", "api/credit-claim-vcrus", r => Paged("CreditClaims", db.Where("creditClaims", c => ClaimMatches(c, r, "VCRU")), r));
        On("POST", "api/credit-claim-edit", r => Save("creditClaims", r.Obj("CreditClaim"), "CreditClaim"));
        On("POST", "api/credit-claim-create-edit", r =>
        {
            if (db.Get("projectPeriods", r["ProjectPeriodId"]) is not { } period) return NotFound("ProjectPeriod");
            var claim = Last("creditClaims", c => Is(c, "ProjectPeriodId", r["ProjectPeriodId"]))
                        ?? new JObject { ["ProjectPeriodId"] = period["Id"], ["ProjectId"] = period["ProjectId"], ["Type"] = "VCRU" };
            claim["Status"] = "Submitted";
            return Ok("CreditClaim", db.Put("creditClaims", claim));
        });
        On("POST", "api/credit-claim/auditor-report/save", r =>
        {
            if (r.Obj("CreditClaim") is not { } claim) return Fail("Invalid", "CreditClaim is required");
            var saved = db.Put("creditClaims", claim);
            SaveIn($"credit-claims/{saved["Id"]}", r.Obj("ValidationFile"));
            SaveIn($"credit-claims/{saved["Id"]}", r.Obj("ReviewFile"));
            return Ok("CreditClaim", saved);
        });
        On("POST", "api/credit-claim/calibration/histories", r =>
        {
            // The maintenance records of the unit and of the equipment asked for (all of the unit's when none is named),
            // each carrying its equipment's id as DetectorId and its element as Element.
            var unit = r["MinsUnitId"];
            IEnumerable<JObject> Of(string kind, List<string> picks) => db.Where(kind, e => picks.Count == 0
                ? Is(e, "MinsUnitId", unit) : picks.Any(p => Eq(Str(e, "Id"), p) || Eq(Str(e, "Name"), p) || Eq(Str(e, "Element"), p)))
                .SelectMany(e => db.Where(kind + "Maintenance", m => Eq(Str(m, "ParentId"), Str(e, "Id"))).Select(m =>
                {
                    var record = (JObject)m.DeepClone();
                    if (Str(record, "DetectorId") == null) record["DetectorId"] = e["Id"];
                    if (Str(record, "Element") == null) record["Element"] = e["Element"];
                    return record;
                }));
            return Ok("MinsUnits", db.Where("minsUnitsMaintenance", m => Is(m, "ParentId", unit)), "Detectors", Of("detectors", r.List("DetectorIds")),
                "Areas", Of("areaCalculations", r.List("AreaElements")), "Formulas", Of("formulas", r.List("FormulaElements")),
                "GPSRecords", Of("gps", new()), "Neutrons", Of("neutronDetectors", new()));
        });
        On("GET", "api/credit-claim/calibration-maintenance", r =>
        {
            var calibrations = db.Where("calibrations", c => Is(c, "MinsUnitId", r["minsUnitId"]));
            var ids = calibrations.Select(c => Str(c, "Id")).ToHashSet();
            return Ok("Calibrations", calibrations, "CalibrationMaintenances", db.Where("calibrationsMaintenance", m => ids.Contains(Str(m, "ParentId"))));
        });
        // A communication belongs to the claim in its Claim.Id. Created threads get a readable id and start "open";
        // every save stamps UpdatedAt; sending turns the sending side's draft into a message and clears it.
        bool OfClaim(JObject c, string claimId) => Is(c["Claim"] as JObject ?? new JObject(), "Id", claimId);
        JObject SaveCommunication(Req r, bool send, bool mustExist)
        {
            if (r.Obj("Communication") is not { } com) return Fail("Invalid", "Communication is required");
            var stored = db.Get("communications", Str(com, "Id"));
            if (mustExist && stored == null) return NotFound("Communication");
            var now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            if (stored == null)
            {
                if (Str(com, "ReadableId") == null)
                    com["ReadableId"] = $"COM-{db.All("communications").Select(c => int.TryParse(Str(c, "ReadableId")?.Replace("COM-", ""), out var n) ? n : 0).DefaultIfEmpty().Max() + 1:D4}";
                com["CreatedAt"] = now;
            }
            com["Status"] = Str(com, "Status") ?? Str(stored, "Status") ?? "open";
            com["UpdatedAt"] = now;
            if (send)
            {
                var auditor = r.Bool("IsAuditor") ?? true;
                var draft = com[auditor ? "AuditorDraft" : "PmDraft"] as JObject ?? new JObject();
                string Side(string member) => Str(com[member] as JObject ?? new JObject(), "Id") ?? "";
                (com["Messages"] as JArray ?? (JArray)(com["Messages"] = new JArray())).Add(new JObject
                {
                    ["Id"] = Guid.NewGuid().ToString(), ["FromId"] = Side(auditor ? "Auditor" : "ProgramManager"), ["ToId"] = Side(auditor ? "ProgramManager" : "Auditor"),
                    ["SentAt"] = now, ["Text"] = draft["Message"], ["Attachements"] = draft["Attachements"] ?? new JArray()
                });
                com[auditor ? "AuditorDraft" : "PmDraft"] = new JObject { ["Message"] = null, ["LastEdited"] = 0, ["Attachements"] = new JArray() };
                com["IsDraft"] = false;
            }
            return Ok("Communication", db.Put("communications", com));
        }
        On("POST", "api/credit-claim/communication/create", r => SaveCommunication(r, false, false));
        On("POST", "api/credit-claim/communication/edit", r => SaveCommunication(r, false, true));
        On("POST", "api/credit-claim/communication/send", r => SaveCommunication(r, true, false));
        On("POST", "api/credit-claim/communication/get", r => One("Communication", db.Get("communications", r["CommunicationId"]) is { } c && OfClaim(c, r["ClaimId"]) ? c : null, "Communication"));
        On("POST", "api/credit-claim/communication/get-all-by-claim", r => Paged("Communications",
            db.Where("communications", c => OfClaim(c, r["ClaimId"]) && (r.Bool("IsDraft") ?? false) == (c.Value<bool?>("IsDraft") ?? false)), r));
        On("POST", "api/credit-claim/communication/remove-attachement", r =>
        {
            if (db.Get("communications", r["Id"]) is not { } com || !OfClaim(com, r["ClaimId"])) return NotFound("Communication");
            if (r["Path"] is { } path)
            {
                foreach (var t in com.Descendants().Where(t => t is JValue v && Eq(v.Value as string, path) && t.Parent is JArray
                             || t is JObject o && Eq(Str(o, "Path"), path) && t.Parent is JArray).ToList()) t.Remove();
                db.DeleteBlob(path);
            }
            return Ok("Communication", com);
        });
        On("DELETE", "api/credit-claim/communication/delete", r => db.Get("communications", r["id"]) is { } c && OfClaim(c, r["claimId"]) && db.Remove("communications", r["id"]) ? Ok() : NotFound("Communication"));
        On("GET", "api/credit-claim/communication/export-all", r => PdfDto($"Communications of claim {r["claimId"]}",
            db.Where("communications", c => OfClaim(c, r["claimId"]) && r["claimId"] != null).SelectMany(c => Flatten(c).Prepend("")), "communications.pdf"));
        On("GET", "api/credit-claim-fcru", r =>
        {
            var claim = db.Get("creditClaims", r["claimId"]) ?? Last("creditClaims", c => Is(c, "ProjectPeriodId", r["projectPeriodId"]) && r["projectPeriodId"] != null);
            if (claim == null) return NotFound("CreditClaim");
            return Ok("ProjectInterestNote", Last("pins", p => Is(p, "ProjectId", Str(claim, "ProjectId"))),
                "Pdrp", Last("pdrps", p => Is(p, "ProjectPeriodId", Str(claim, "ProjectPeriodId"))),
                "Measurements", db.Where("measurements", m => Is(m, "ProjectId", Str(claim, "ProjectId"))));
        });
        On("POST", "api/data-quality-management", r => db.Get("settings", r["Id"]) is { } s ? Ok("DataQualityManagement", s["DataQualityManagement"]) : NotFound("Setting"));

        // ---- Measurements ----
        JObject Measurement(string id) => db.Get("measurements", id) ?? db.Get("manualMeasurements", id);
        On("POST", "api/measurement-list", r => Ok("Measurements", db.Where("measurements", m => Is(m, "ProjectId", r["ProjectId"]) && Is(m, "ContractorOfficeId", r["ContractorOfficeId"])
            && Mentions(m, r["UserId"]) && In(Str(m, "Status"), r.List("Statuses")) && Is(m, "IsActive", r["IsActive"]) && Is(m, "IsBlocked", r["IsBlocked"]) && Search(r["Search"], m))));
        On("POST", "api/measurements", r => Ok("Measurements", db.Where("measurements", m => r.List("Ids").Contains(Str(m, "Id")))));
        On("POST", "api/measurement/manual/list", r => Ok("ManualMeasurements", db.Where("manualMeasurements", m =>
            In(CountryOf(m), r.List("Countries")) && In(Str(m, "Status"), r.List("Statuses")) && Search(r["Search"], m))));
        On("GET", "api/measurement/manual/get", r => One("ManualMeasurement", db.Get("manualMeasurements", r["id"]), "ManualMeasurement"));
        On("GET", "api/measurement", r => One("Measurement", Measurement(r["id"]), "Measurement"));
        On("POST", "api/measurement", r => r.Obj("Measurement") is { } m
            ? Ok("Measurement", db.Put(Str(m, "IsManual") == "True" ? "manualMeasurements" : "measurements", m)) : Fail("Invalid", "Measurement is required"));
        On("GET", "api/measurement-export", r => Measurement(r["id"]) is { } m
            ? FileDto(System.Text.Encoding.UTF8.GetBytes(Files.Kml(Str(m, "Name") ?? r["id"], m)), $"{r["id"]}.kml", "application/vnd.google-earth.kml+xml") : NotFound("Measurement"));
        On("POST", "api/measurement/manual/export-zone", r => Ok("Kml", Files.Kml("Zone", r.Obj("Zone"))));
        On("POST", "api/measurement-download-all", r =>
        {
            if (Measurement(r["Id"]) is not { } m) return NotFound("Measurement");
            var parts = r.Objs("Parts").Select(p => Str(p, "Id")).ToList();
            var results = (m["Results"] as JArray ?? new JArray()).Where(t => parts.Count == 0 || Str(t, "PartId") == null || parts.Contains(Str(t, "PartId")));
            var csv = results.SelectMany((t, i) => Flatten(t).Select(l => $"{i},{l.Replace(": ", ",")}")).Prepend("result,field,value");
            return FileDto(System.Text.Encoding.UTF8.GetBytes(string.Join("\n", csv) + "\n"), $"{r["FieldName"]}.csv", "text/csv");
        });
        byte[] ResultsMap(JObject m) => Files.Pdf($"Results map of measurement {Str(m, "Id")}", Flatten(m["Results"] ?? new JArray()));
        On("GET", "api/scan-result-maps", r => Measurement(r["measurementId"]) is { } m ? FileDto(ResultsMap(m), $"{r["measurementId"]}.pdf", "application/pdf") : NotFound("Measurement"));
        JObject ZipMeasurements(Req r, string name, Func<JObject, (string, byte[])> entry)
        {
            var found = r.List("Ids").Select(Measurement).Where(m => m != null).Select(entry).ToList();
            return found.Count == 0 ? NotFound("Measurements") : FileDto(Files.Zip(found), name, "application/zip");
        }
        On("POST", "api/measurement-export-all", r => ZipMeasurements(r, "measurements-kml.zip", m => ($"{Str(m, "Id")}.kml", System.Text.Encoding.UTF8.GetBytes(Files.Kml(Str(m, "Id"), m)))));
        On("POST", "api/measurement-download-all-results-maps", r => ZipMeasurements(r, "results-maps.zip", m => ($"{Str(m, "Id")}.pdf", ResultsMap(m))));

        // ---- MINS units, elements and equipment with maintenance records ----
        JObject SaveEquipment(Req r, string member, string kind, bool mustExist)
        {
            if (r.Obj(member) is not { } e) return Fail("Invalid", member + " is required");
            if (mustExist && db.Get(kind, Str(e, "Id")) == null) return NotFound(member);
            if (r["MinsUnitId"] is { } unit) e["MinsUnitId"] = unit;
            var saved = db.Put(kind, e);
            if (r.Obj(member + "Maintenance") is { } m)
            {
                if (Str(m, "ParentId") == null) m["ParentId"] = saved["Id"];
                db.Put(kind + "Maintenance", m);
            }
            return Ok(member, saved);
        }
        JArray Maintenances(string kind, string unit, string key) => new(db.All(kind + "Maintenance").Where(m =>
            db.Where(kind, e => Is(e, "MinsUnitId", unit) && (key == null || Eq(Str(e, "Id"), key) || Eq(Str(e, "Name"), key) || Eq(Str(e, "Element"), key)))
                .Any(e => Eq(Str(e, "Id"), Str(m, "ParentId")))).Select(m => m.DeepClone()));
        foreach (var eq in Equipment)
        {
            On("POST", $"api/mins-unit/{eq.Route}/edit", r => SaveEquipment(r, eq.Member, eq.Kind, true));
            if (eq.Route != "calibration") On("POST", $"api/mins-unit/{eq.Route}/create", r => SaveEquipment(r, eq.Member, eq.Kind, false));
            On("GET", $"api/mins-unit/{eq.MaintRoute}", r => Ok(eq.MaintMember, Maintenances(eq.Kind, r["minsUnitId"], eq.Key == null ? null : r[eq.Key])));
        }
        On("POST", "api/mins-unit", r => SaveEquipment(r, "MinsUnit", "minsUnits", false));
        On("POST", "api/mins-unit/edit", r => SaveEquipment(r, "MinsUnit", "minsUnits", true));
        On("GET", "api/mins-unit/all", r => Ok("MinsUnits", db.All("minsUnits")));
        On("GET", "api/mins-unit/get", r => One("MinsUnit", db.Get("minsUnits", r["minsUnitId"]), "MinsUnit"));
        On("GET", "api/mins-unit/maintenances", r => Ok("MinsUnitMaintenances", db.Where("minsUnitsMaintenance", m => Is(m, "ParentId", r["minsUnitId"]))));
        On("GET", "api/mins-unit/density-meter/maintenances", r => Ok("DensityMeterMaintenances", db.Where("densityMeterMaintenance", m => Is(m, "ParentId", r["minsUnitId"]))));
        On("GET", "api/mins-unit/gps/get", r => One("Gps", db.Get("gps", r["gpsId"]) is { } g && Is(g, "MinsUnitId", r["minsUnitId"]) ? g : null, "Gps"));
        On("GET", "api/mins-unit/detector/get-all", r => Ok("Detectors", db.All("detectors")));
        On("GET", "api/mins-unit/element/get-list", r => Ok("Elements", db.All("elements")));
        On("GET", "api/mins-unit/element/get", r => One("Element", db.Get("elements", r["elementId"]), "Element"));
        On("GET", "api/mins-unit/element/activate", r => Set("elements", r["elementId"], "IsActive", r.Bool("activate") ?? true, "Element"));
        On("POST", "api/mins-unit/element/create", r => SaveEquipment(r, "Element", "elements", false));
        On("POST", "api/mins-unit/element/edit", r => SaveEquipment(r, "Element", "elements", true));

        // ---- PDF documents ----
        foreach (var (route, member) in new[] { ("mins-unit", "MinsUnitRecord"), ("mins-unit/area-calculation", "AreaCalculationMaintenance"), ("mins-unit/gps", "GpsMaintenance"),
                     ("mins-unit/neutron-detector", "NeutronDetectorMaintenance"), ("mins-unit/neutron-generator", "NeutronGeneratorMaintenance") })
            On("POST", $"api/{route}/maintenance-record", r => PdfDto($"Maintenance record - {r["MinsUnitName"]}", Flatten(r.Body), $"{member}.pdf"));
        On("POST", "api/project-application", r =>
        {
            var pin = db.Get("pins", r["Id"]) ?? Last("pins", p => Is(p, "ProjectId", r["ProjectId"]) && r["ProjectId"] != null);
            if (pin == null) return NotFound("PIN");
            var path = $"pin/{pin["Id"]}/project-application.pdf";
            db.SaveBlob(path, Files.Pdf($"Project application {r["ProjectId"]}", Flatten(pin).Append($"Signed: {r["SignatureBase64"] != null}")), "application/pdf");
            return Ok("Path", path);
        });
        JObject PdrpFor(Req r) => db.Get("pdrps", r["Id"]) ?? Last("pdrps", p => Is(p, "ProjectPeriodId", r["ProjectPeriodId"]) && r["ProjectPeriodId"] != null);
        On("POST", "api/pdrp-plan", r =>
        {
            if (PdrpFor(r) is not { } pdrp) return NotFound("PDRP");
            var path = $"pdrp/{pdrp["Id"]}/pdrp-plan{(r.Bool("IsDraft") == true ? "-draft" : "")}.pdf";
            var pdf = Files.Pdf($"Project design review plan {pdrp["Id"]}", Flatten(pdrp));
            db.SaveBlob(path, pdf, "application/pdf");
            if (r.Bool("SaveFileToPdrp") == true) pdrp["PlanFile"] = path;
            return Ok("Files", new JArray(Convert.ToBase64String(pdf)));
        });
        On("POST", "api/pdrp-plan-by-claim", r => PdrpFor(r) is { } p ? PdfDto($"Project design review plan {p["Id"]}", Flatten(p), "pdrp-plan.pdf") : NotFound("PDRP"));
        On("POST", "api/mrv-pdf", r => db.Get("projects", r["ProjectId"]) is { } p
            ? PdfDto($"MRV contract - {Str(p, "Title")}", Flatten(p).Concat(Flatten(Last("pdrps", d => Is(d, "ProjectId", r["ProjectId"]))?["MrvContract"] ?? new JObject())), "mrv-contract.pdf") : NotFound("Project"));
        On("POST", "api/buyer-invoice-pdf", r => db.Get("orders", r["Id"]) is { } o && Is(o, "BuyerId", r["BuyerId"])
            ? PdfDto($"Invoice {Str(o, "InvoiceNumber") ?? Str(o, "Id")}", Flatten(o), "invoice.pdf") : NotFound("BuyerOrder"));
        // Scores a product (kg CO2e per unit) from the PDRP's computed assessments of it, stores the score with its
        // certificate, and answers with the certificate.
        On("POST", "api/cis-pdf", r =>
        {
            if (db.Get("pdrps", r["PdrpId"]) is not { } pdrp) return NotFound("PDRP");
            var (kind, data) = r["ProductName"] switch { "Milk" => ("Dairy", "DairyData"), "Beef" => ("Beef", "BeefData"), "Potato" => ("Potato", "PotatoData"), "Rice" => ("Rice", "RiceData"), _ => ("Crop", "CropData") };
            double Total(JToken ghgs) => ghgs?.Children().Where(g => kind != "Crop" || Str(g[data]?["crop"], "type") == r["ProductName"])
                .Sum(g => double.TryParse((string)g.SelectToken($"{kind}Result.summary.emissions_total[0]"), NumberStyles.Float, CultureInfo.InvariantCulture, out var t) ? t : 0) ?? 0;
            var baseline = pdrp.SelectToken($"BaselineGhgQuantification.{kind}") as JObject ?? new JObject();
            var years = new[] { "Year1", "Year2", "Year3" }.Where(y => baseline[y] is JArray { Count: > 0 }).ToList();
            var quantity = r.Body.Value<double?>("ProductQuantity") is > 0 and var q ? q : 1;
            var cis = db.Where("cis", c => Is(c, "PdrpId", r["PdrpId"]) && Is(c, "ProductName", r["ProductName"])).FirstOrDefault() ?? new JObject { ["PdrpId"] = r["PdrpId"], ["ProductName"] = r["ProductName"] };
            cis["Product"] = r["ProductName"];
            cis["ProductQuantity"] = quantity;
            cis["BaselineScore"] = Math.Round((baseline.Value<bool>("UseAverage") ? Total(baseline["AverageGhg"]) : years.Sum(y => Total(baseline[y])) / Math.Max(years.Count, 1)) / quantity, 2);
            cis["ProjectScore"] = Math.Round(Total(pdrp.SelectToken($"ProjectGhgQuantification.{kind}.Ghg")) / quantity, 2);
            cis["RecordedAt"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            var pdf = Files.Pdf($"Carbon intensity score - {r["ProductName"]}", Flatten(r.Body).Concat(Flatten(cis)));
            cis["Certificate"] = $"pdrp/{r["PdrpId"]}/cis/{r["ProductName"]}_CIS_Certificate.pdf";
            db.SaveBlob((string)cis["Certificate"], pdf, "application/pdf");
            db.Put("cis", cis);
            return FileDto(pdf, "cis.pdf", "application/pdf");
        });
        On("POST", "api/independent-review", r => PdfDto("Independent review report", Flatten(r.Body), "independent-review.pdf"));
        On("POST", "api/validation-report", r =>
        {
            if (r.Obj("CreditClaim") is not { } claim) return Fail("Invalid", "CreditClaim is required");
            var saved = db.Put("creditClaims", claim);
            var path = $"credit-claims/{saved["Id"]}/validation-report.pdf";
            var report = saved["AuditorReport"] as JObject ?? (JObject)(saved["AuditorReport"] = new JObject());
            report["ValidationReportFilePath"] = path;
            report["ValidationReportFileVersion"] = (report.Value<int?>("ValidationReportFileVersion") ?? 0) + 1;
            var pdf = Files.Pdf($"Validation report {saved["Id"]}", Flatten(saved));
            db.SaveBlob(path, pdf, "application/pdf");
            return Ok("CreditClaim", saved, "Message", path, "Content", pdf, "FileName", "ValidationReport.pdf", "ContentType", "application/pdf");
        });

        // ---- Project interest applications (PIAF) and e-mail verification (simulated) ----
        On("POST", "api/piaf", r =>
        {
            if (r.Obj("ProjectInterestApp") is not { } app) return Fail("Invalid", "ProjectInterestApp is required");
            if (Str(app, "Status") == null) app["Status"] = "Draft";
            var saved = db.Put("piafs", app);
            if (SaveIn($"piaf/{saved["Id"]}", r.Obj("ProjectAreaFile")) is { } path)
            {
                var area = saved["ProjectArea"] as JObject ?? (JObject)(saved["ProjectArea"] = new JObject());
                area["Boundaries"] = path;
                area["BoundariesUploadedAt"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            }
            return Ok("ProjectInterestApp", saved, "Message", saved["Id"]);
        });
        On("POST", "api/piaf/submit", r =>
        {
            if (r.Obj("ProjectInterestApp") is not { } app) return Fail("Invalid", "ProjectInterestApp is required");
            app["Status"] = "Submitted";
            var saved = db.Put("piafs", app);
            foreach (var access in r.Objs("CoProgramManager").Prepend(r.Obj("ProgramManager")).Where(a => a != null)) db.Put("pmAccesses", access);
            return Ok("ProjectInterestApp", saved);
        });
        On("GET", "api/piaf/reject", r =>
        {
            if (db.Get("piafs", r["applicationId"]) is not { } app) return NotFound("PIAF");
            app["Status"] = "Rejected";
            app["RejectionReason"] = r["rejectionReason"];
            return Ok();
        });
        On("POST", "api/piaf/list", r =>
        {
            var all = db.Where("piafs", a => (r["Country"] == null || Eq(Country(a), r["Country"])) && Search(r["SearchText"], a)).ToList();
            JObject page(string status) => Paged("List", all.Where(a => Is(a, "Status", status)), r);
            return Ok("Submitted", page("Submitted")["List"], "Approved", page("Approved")["List"], "Rejected", page("Rejected")["List"], "TotalCount", all.Count);
        });
        On("GET", "api/piaf", r => One("ProjectInterestApp", db.Get("piafs", r["applicationId"]), "PIAF"));
        foreach (var route in new[] { "api/verificationCode", "api/resend-verificationCode" })
            On("GET", route, r =>
            {
                if (r["poEmail"] is not { } email) return Fail("Invalid", "poEmail is required");
                var code = (Convert.ToUInt32(Hash(email)[..8], 16) % 1000000).ToString("D6");
                db.Put("verifications", new JObject { ["Id"] = email, ["Name"] = r["poName"], ["Code"] = code, ["Verified"] = false });
                return Ok("Message", $"Code sent to {email}: {code}");
            });
        On("GET", "api/emailVerification", r => db.Get("verifications", r["poEmail"]) is { } v && Is(v, "Code", r["code"]) && r["code"] != null
            ? Set("verifications", r["poEmail"], "Verified", true, "") : Fail("InvalidCode", "The verification code does not match"));

        // ---- PINs and PDRPs (edit-section routes) ----
        JObject EditSection(string kind, Req r, string what)
        {
            if (db.Get(kind, r["Id"]) is not { } doc) return NotFound(what);
            var data = r.Obj("Data");
            var section = r["Section"] ?? Str(data, "Key");
            if (section == null) return Fail("Invalid", "Section is required");
            SetSection(doc, section, data?.GetValue("Value", StringComparison.OrdinalIgnoreCase)?.DeepClone() ?? JValue.CreateNull(), int.TryParse(r["Index"], out var i) ? i : null);
            return Ok();
        }
        JObject PinOf(string projectId) => Last("pins", p => Is(p, "ProjectId", projectId) && projectId != null);
        On("POST", "api/pin", r => One("ProjectInterestNote", db.Get("pins", r["Id"]) ?? PinOf(r["ProjectId"])
            ?? db.Where("projects", p => r["ProjectId"] != null && Is(p, "ProjectOwnerId", r["ProjectId"])).Select(p => PinOf(Str(p, "Id"))).LastOrDefault(p => p != null), "PIN"));
        On("POST", "api/pin/edit", r => EditSection("pins", r, "PIN"));
        On("POST", "api/pin/project-area-boundaries", r => ZipFiles("boundaries.zip",
            r.List("Boundaries").Select(p => ($"boundaries/{Path.GetFileName(p)}", p)).Concat(r.List("Excluded").Select(p => ($"excluded/{Path.GetFileName(p)}", p)))));
        On("GET", "api/pin/project", r =>
        {
            // Shared by PINClientApiService.GetPINForProject (ProjectId, PartitionId) and
            // ProjectAreaClientApiService.GetProjectAreasForProjectAsync (projectId, partId): answers both DTOs' members.
            var pin = Last("pins", p => Is(p, "ProjectId", r["ProjectId"]) && Is(p, "PartitionId", r["PartitionId"])) ?? PinOf(r["ProjectId"]);
            var parts = db.Where("areaParts", a => Is(a, "ProjectId", r["ProjectId"]) && (r["partId"] == null || Is(a, "Id", r["partId"]) || Is(a, "PartitionId", r["partId"]))).ToList();
            return pin == null && parts.Count == 0 ? NotFound("PIN") : Ok("ProjectInterestNote", pin, "ProjectAreaParts", parts);
        });
        On("GET", "api/pin/public/project", r => One("ProjectInterestNote", PinOf(r["ProjectId"]), "PIN"));
        On("POST", "api/pin/project-owner", r => Ok("ProjectInterestNotes", db.Where("projects", p => Is(p, "ProjectOwnerId", r["ProjectOwnerId"]))
            .SelectMany(p => db.Where("pins", n => Is(n, "ProjectId", Str(p, "Id"))))));

        JObject PdrpOfPeriod(Req r) => (r["PDRPId"] != null ? db.Get("pdrps", r["PDRPId"]) : null)
            ?? Last("pdrps", p => Is(p, "ProjectId", r["ProjectId"]) && Is(p, "ProjectPeriodId", r["ProjectPeriodId"]) && (r["ProjectId"] ?? r["ProjectPeriodId"]) != null);
        // GetPdrp sends its projectId as Id: a PDRP id or the project's latest PDRP.
        On("GET", "api/pdrp", r => One("Pdrp", db.Get("pdrps", r["Id"]) ?? Last("pdrps", p => Is(p, "ProjectId", r["Id"]) && Is(p, "PartitionId", r["PartitionId"]) && r["Id"] != null), "PDRP"));
        On("GET", "api/pdrp/id", r => One("Pdrp", db.Get("pdrps", r["pdrpId"]), "PDRP"));
        On("GET", "api/pdrp/latest", r => One("Pdrp", Last("pdrps", p => Is(p, "ProjectId", r["projectId"]) && r["projectId"] != null), "PDRP"));
        foreach (var route in new[] { "api/pdrp/project", "api/pdrp/projectperiod", "api/pdrp/public/projectperiod" })
            On("GET", route, r => One("Pdrp", PdrpOfPeriod(r), "PDRP"));
        On("POST", "api/pdrp", r => EditSection("pdrps", r, "PDRP"));
        On("POST", "api/pdrp/create", r => Save("pdrps", r.Obj("Pdrp"), "Pdrp"));
        On("POST", "api/pdrp/copy", r =>
        {
            if (db.Get("pdrps", r["oldPdrpId"] ?? r["OldPdrpId"]) is not { } old) return NotFound("PDRP");
            var copy = (JObject)old.DeepClone();
            copy["Id"] = Guid.NewGuid().ToString();
            copy["Status"] = "Draft";
            return Ok("Pdrp", db.Put("pdrps", copy));
        });
        On("POST", "api/pdrp/createChangeHistory", r => Save("pdrpChanges", r.Obj("ChangeHistory"), "ChangeHistory"));
        On("DELETE", "api/pdrp", r => db.Get("pdrps", r["id"]) is { } p && Is(p, "ProjectPeriodId", r["projectPeriodId"]) && db.Remove("pdrps", r["id"]) ? Ok() : NotFound("PDRP"));
        On("GET", "api/carbon-intensity-score/get", r => Ok("CarbonIntensityScores", db.Where("cis", c => Is(c, "PdrpId", r["pdrpId"]))));
        On("POST", "api/carbon-intensity-score/get-paginate", r => Paged("CarbonIntensityScores", db.Where("cis", c => Is(c, "PdrpId", r["PdrpId"])), r));
        On("POST", "api/carbon-intensity-score/edit", r => Save("cis", r.Obj("CarbonIntensityScore"), "CarbonIntensityScore"));
        On("GET", "api/carbon-intensity-score/delete", r =>
        {
            var gone = db.Where("cis", c => (r["id"] != null ? Is(c, "Id", r["id"]) : r["productName"] != null && Is(c, "ProductName", r["productName"])) && Is(c, "PdrpId", r["pdrpId"]))
                .Count(c => db.Remove("cis", Str(c, "Id")));
            if (r["certificate"] is { } file) db.DeleteBlob(file);
            return gone > 0 ? Ok() : NotFound("CarbonIntensityScore");
        });

        // ---- Projects, project periods, project area parts, PM access, counters ----
        bool Involves(JObject project, string userId) => userId == null || Mentions(project, userId)
            || db.All("pmAccesses").Any(a => Is(a, "ProjectId", Str(project, "Id")) && Is(a, "ProgramManagerId", userId))
            || db.All("creditClaims").Any(c => Is(c, "ProjectId", Str(project, "Id")) && Mentions(c, userId));
        IEnumerable<JObject> PeriodsOf(JObject p) => db.Where("projectPeriods", x => Is(x, "ProjectId", Str(p, "Id")));
        bool ProjectListed(JObject p, Req r) => In(Country(p), r.List("Countries")) && In(Str(p, "Status"), r.List("Statuses"))
            && (r.List("PeriodStatuses").Count == 0 || PeriodsOf(p).Any(x => In(Str(x, "Status"), r.List("PeriodStatuses"))))
            && (r.List("SDGs").Count == 0 || r.List("SDGs").Any(s => Mentions(p, s) || Mentions(PinOf(Str(p, "Id")), s)));
        On("GET", "api/project", r => One("Project", db.Get("projects", r["ProjectId"]) is { } p && Is(p, "ProjectOwnerId", r["ProjectOwnerId"]) ? p : null, "Project"));
        On("GET", "api/public/project", r => One("Project", db.Get("projects", r["ProjectId"]), "Project"));
        On("POST", "api/project", r => Save("projects", r.Obj("Project"), "Project"));
        On("POST", "api/projects/project-owner", r => Paged("Projects", db.Where("projects", p => Is(p, "ProjectOwnerId", r["ProjectOwnerId"]) && Is(p, "Status", r["Status"]) && Search(r["SearhText"], p)), r));
        On("POST", "api/projects/project-owner/paginate", r => Paged("Projects", db.Where("projects", p => Is(p, "ProjectOwnerId", r["UserId"])), r));
        On("POST", "api/projects/program-manager", r => Paged("Projects", db.Where("projects", p => Involves(p, r["UserId"])
            && (r["Country"] == null || Eq(Country(p), r["Country"])) && Is(p, "Status", r["Status"]) && Search(r["SearhText"], p)), r));
        On("POST", "api/projects/auditor", r => Paged("Projects", db.Where("projects", p => Involves(p, r["UserId"])), r));
        On("POST", "api/projects", r => Paged("Projects", db.Where("projects", p => ProjectListed(p, r) && Search(r["SearchText"], p)), r));
        On("POST", "api/project/create", r => r.Obj("ProjectAreaPart") is { } part ? Save("areaParts", part, "ProjectAreaPart") : Fail("Invalid", "ProjectAreaPart is required"));
        On("DELETE", "api/project-area", r => db.Remove("areaParts", r["id"]) ? Ok() : NotFound("ProjectAreaPart"));
        On("GET", "api/project-counter/generate-claim", r =>
        {
            var counter = db.Get("counters", "claim") ?? db.Put("counters", new JObject { ["Id"] = "claim", ["Value"] = 0 });
            counter["Value"] = (int)counter["Value"] + 1;
            return Ok("Value", ((int)counter["Value"]).ToString("D6"));
        });
        On("GET", "api/project-period", r => One("ProjectPeriod", Last("projectPeriods", x => Is(x, "ProjectId", r["projectId"]) && r["projectId"] != null), "ProjectPeriod"));
        On("GET", "api/project-period-by-period-id", r => One("ProjectPeriod", db.Get("projectPeriods", r["projectPeriodId"]) is { } x && Is(x, "ProjectId", r["projectId"]) ? x : null, "ProjectPeriod"));
        On("GET", "api/project-period-by-owner-id", r => One("ProjectPeriod", db.Where("projects", p => Is(p, "ProjectOwnerId", r["projectOwnerId"]) && r["projectOwnerId"] != null)
            .SelectMany(PeriodsOf).LastOrDefault(), "ProjectPeriod"));
        On("POST", "api/project-period", r => Save("projectPeriods", r.Obj("ProjectPeriod"), "ProjectPeriod"));
        On("POST", "api/project-period/edit", r => Edit("projectPeriods", r.Obj("ProjectPeriod"), "ProjectPeriod"));
        On("DELETE", "api/project-period", r => db.Get("projectPeriods", r["id"]) is { } x && Is(x, "ProjectId", r["projectId"]) && db.Remove("projectPeriods", r["id"]) ? Ok() : NotFound("ProjectPeriod"));
        foreach (var route in new[] { "api/project-periods", "api/public-project-periods" })
            On("POST", route, r => Paged("ProjectPeriods", db.Where("projectPeriods", x => In(Str(x, "Status"), r.List("PeriodStatuses")) && ProjectOf(x) is { } p
                && ProjectListed(p, r) && Search(r["SearchText"], x, p)), r));
        On("POST", "api/project-pm-access/create", r =>
        {
            if (r.Obj("ProjectPmAccess") is not { } access) return Fail("Invalid", "ProjectPmAccess is required");
            if (Str(access, "ProjectId") == null) access["ProjectId"] = Str(r.Obj("Project"), "Id");
            return Ok("ProjectPmAccess", db.Put("pmAccesses", access));
        });
        On("GET", "api/project-pm-access/get-by-project", r => Ok("ProjectPmAccesses", db.Where("pmAccesses", a => Is(a, "ProjectId", r["projectId"]))));
        On("GET", "api/project-pm-access/remove-pm-from-project", r => db.Get("pmAccesses", r["id"]) is { } a && Is(a, "ProjectId", r["projectId"]) && db.Remove("pmAccesses", r["id"]) ? Ok() : NotFound("ProjectPmAccess"));
        On("GET", "api/project-pm-access", r => One("ProjectPmAccess", Last("pmAccesses", a => Is(a, "ProgramManagerId", r["pmId"]) && Is(a, "ProjectId", r["projectId"]) && r["pmId"] != null), "ProjectPmAccess"));

        // ---- Smart contracts (simulated: transaction hashes and holder addresses from the request) ----
        On("POST", "api/SmartContract/IssueFcru", r =>
        {
            if (db.Get("creditClaims", Str(r.Obj("CreditClaim"), "Id")) is not { } claim) return NotFound("CreditClaim");
            claim["TransactionHash"] = "0x" + Hash(Json(r.Body));
            return Ok("TransactionHash", claim["TransactionHash"]);
        });
        On("POST", "api/SmartContract/Fulfill", r =>
        {
            if (db.Get("orders", Str(r.Obj("BuyerOrder"), "Id")) is not { } order) return NotFound("BuyerOrder");
            order["Status"] = "Fulfilled";
            order["TransactionHash"] = "0x" + Hash(Json(r.Body));
            return Ok("Message", order["TransactionHash"]);
        });
        On("POST", "api/SmartContract/CreateHolder", r =>
        {
            if (db.Get("users", Str(r.Obj("buyer"), "Id")) is not { } buyer) return NotFound("Buyer");
            buyer["HolderAddress"] = "0x" + Hash("holder:" + Str(buyer, "Id"))[..40];
            return Ok("Message", buyer["HolderAddress"], "HolderAddress", buyer["HolderAddress"]);
        });

        // ---- Users and contractor offices ----
        JObject UserAs(string id, string role) => db.Get("users", id) is { } u && (role == null || Is(u, "Role", role)) ? u : null;
        IEnumerable<JObject> ByRole(string role, string office = null) => db.Where("users", u => Is(u, "Role", role) && Is(u, "ContractorOfficeId", office));
        JObject ApplyUser(Req r, JObject user)
        {
            if (r.Obj("Address") is { } address) user["Address"] = address;
            if (r["ContractOfficeId"] is { } office) user["ContractorOfficeId"] = office;
            return db.Put("users", user);
        }
        On("GET", "api/user", r => One("User", UserAs(r["objectId"], null), "User"));
        foreach (var (route, role) in RoleRoutes) On("GET", "api/user/" + route, r => One("User", UserAs(r["objectId"], role), role));
        On("GET", "api/user/auditors", r => Ok("Users", ByRole("auditor")));
        On("GET", "api/user/program-managers", r => Ok("Users", ByRole("programManager")));
        On("GET", "api/user/operators", r => Ok("Users", ByRole("operator", r["contractorOfficeId"])));
        On("GET", "api/user/contractors", r => Ok("Users", ByRole("contractor", r["contractorOfficeId"])));
        On("GET", "api/user/project-owner/email", r => One("User", Last("users", u => Is(u, "Role", "projectOwner") && Is(u, "Email", r["email"]) && r["email"] != null), "User"));
        On("GET", "api/user-email", r => One("User", Last("users", u => (r["email"] != null || r["username"] != null) && Is(u, "Email", r["email"]) && Is(u, "Username", r["username"])), "User"));
        On("POST", "api/users/all", r =>
        {
            var users = db.Where("users", u => Is(u, "Role", r["Role"]) && (r["Country"] == null || Eq(Country(u), r["Country"])) && Search(r["SearchText"], u)
                                             && (r.Bool("IsActive") == null || Is(u, "IsActive", r["IsActive"])));
            var res = Paged("Users", users, r);
            var page = ((JArray)res["Users"]).Children<JObject>().ToList();
            res["Users"] = new JArray(page.Where(u => !RoleLists.Any(l => Is(u, "Role", l.Role))));
            foreach (var (role, member) in RoleLists) res[member] = new JArray(page.Where(u => Is(u, "Role", role)));
            return res;
        });
        On("POST", "api/user", r =>
        {
            if (r.Obj("User") is not { } user) return Fail("Invalid", "User is required");
            if (Str(user, "Email") is { } email && db.All("users").Any(u => Is(u, "Email", email))) return Fail("AlreadyExists", $"A user with e-mail {email} exists");
            var saved = ApplyUser(r, user);
            return Ok("UserId", saved["Id"], "Password", "Pw-" + Hash(Json(r.Body))[..12]);
        });
        On("POST", "api/user/edit", r => db.Get("users", Str(r.Obj("User"), "Id")) != null ? Ok("User", ApplyUser(r, r.Obj("User"))) : NotFound("User"));
        On("POST", "api/buyer/user", r =>
        {
            if (r.Obj("BuyerInterestApplication") is not { } app) return Fail("Invalid", "BuyerInterestApplication is required");
            if (db.All("users").Any(u => Is(u, "Email", Str(app, "ContactEmail")))) return Fail("AlreadyExists", $"A user with e-mail {Str(app, "ContactEmail")} exists");
            var buyer = db.Put("users", new JObject
            {
                ["Name"] = $"{Str(app, "ContactFirstName")} {Str(app, "ContactLastName")}".Trim(), ["Username"] = Str(app, "ContactEmail"), ["Email"] = Str(app, "ContactEmail"),
                ["Phone"] = Str(app, "ContactPhone"), ["Role"] = "buyer", ["IsActive"] = true, ["Address"] = app["Address"]?.DeepClone(),
                ["CompanyName"] = Str(app, "CompanyName"), ["BuyerInterestId"] = Str(app, "Id"),
            });
            return Ok("Buyer", buyer);
        });
        On("GET", "api/user/activate", r => Set("users", r["userId"], "IsActive", r.Bool("activate") ?? true, "User"));
        On("GET", "api/user/revoke-sessions", r => Set("users", r["userId"], "SessionsRevokedAt", DateTimeOffset.UtcNow.ToUnixTimeSeconds(), "User"));
        // The sign-in name is the username at the platform's domain; the answer is the new credentials as a PDF.
        On("POST", "api/user-reset", r => Last("users", u => (r["Email"] != null || r["Username"] != null) && Is(u, "Email", r["Email"])
                && (Is(u, "Username", r["Username"]) || Eq(Str(u, "Username") + "@corp.example", r["Username"]))) is { } u
            ? Ok("Message", $"Password reset link sent to {Str(u, "Email")}", "FileName", "credentials.pdf", "ContentType", "application/pdf",
                "Content", Files.Pdf("Credentials", new[] { $"Username: {r["Username"]}", "Temporary password: Tmp-" + Hash(Str(u, "Id") + DateTime.UtcNow.Ticks)[..10] }))
            : NotFound("User"));
        On("POST", "api/user/contractor-offices", r => Paged("ContractorOffices", db.Where("contractorOffices", o => (r["Country"] == null || Eq(Country(o), r["Country"]))
            && Search(r["SearchText"], o) && (r.Bool("IsActive") == null || Is(o, "IsActive", r["IsActive"]))), r));
        On("POST", "api/user/contractor-office/create", r => Save("contractorOffices", r.Obj("ContractorOffice"), "ContractorOffice"));
        On("POST", "api/user/contractor-office/edit", r => Edit("contractorOffices", r.Obj("ContractorOffice"), "ContractorOffice"));
        On("GET", "api/user/contractor-office/get", r => One("ContractorOffice", db.Get("contractorOffices", r["id"]), "ContractorOffice"));
        On("GET", "api/user/contractor-office/activate", r => Set("contractorOffices", r["contractorOfficeId"], "IsActive", r.Bool("activate") ?? true, "ContractorOffice"));
    }

    /// <summary>Sets a '/'-separated camelCase section path (e.g. "baselineGhgQuantification/crop") on the document's
    /// PascalCase members; with an index, replaces (or appends) that element of the list at the path.</summary>
    public static void SetSection(JObject doc, string section, JToken value, int? index)
    {
        var parts = section.Split('/', StringSplitOptions.RemoveEmptyEntries);
        var current = doc;
        for (var i = 0; i < parts.Length; i++)
        {
            var name = current.Properties().FirstOrDefault(p => Eq(p.Name, parts[i]))?.Name ?? char.ToUpperInvariant(parts[i][0]) + parts[i][1..];
            if (i < parts.Length - 1)
            {
                if (current[name] is not JObject next) current[name] = next = new JObject();
                current = next;
            }
            else if (index is int at)
            {
                if (current[name] is not JArray list) current[name] = list = new JArray();
                if (at >= 0 && at < list.Count) list[at] = value; else list.Add(value);
            }
            else current[name] = value;
        }
    }
}
