// Stand-in for the back end's document module: case folders and documents, document properties,
// the document files themselves (streamed from beside the data file, or as uploaded), uploads,
// and follow-ups on documents.
using System.Text.Json.Nodes;

namespace TelroVo.Server;

public static class DocumentModule
{
    public static void Map(IEndpointRouteBuilder api, Store s)
    {
        // A folder id of null or 0 means the case's top level, where its root folder is.
        api.Map(s, "POST", "CommonModule/Search_SearchFoldersAndDocuments", c =>
        {
            var folder = FolderId(c.Body);
            var folders = Subfolders(s, c.Body.L("caseId"), folder).Select(f => Folder(s, f))
                .Where(f => !c.QB("removeEmptyFolders") || f.L("nrOfDocuments") + f.L("nrOfFolders") > 0);
            var documents = s.All("documents").Where(d => folder != null && d.L("folderId") == folder).Select(Item);
            return s.Page(folders.Concat(documents), c.Body);
        });
        api.Map(s, "POST", "CommonModule/Search_SearchFolders", c => s.Page(Subfolders(s, c.Body.L("caseId"), FolderId(c.Body)).Select(f => Folder(s, f)), c.Body));
        api.Map(s, "GET", "CommonModule/Search_GetFolderById", c => Folder(s, s.Get("folders", c.QL("virtualFolderId"))));
        api.Map(s, "POST", "CommonModule/Search_SearchDocuments", c => s.Page(s.All("documents"), c.Body));
        api.Map(s, "POST", "CaseModule/CaseOverviewPage_SearchCaseDocuments", c => s.Page(s.All("documents").Where(d => d.L("case.id") == c.QL("caseId")), c.Body));
        api.Map(s, "GET", "DocumentModule/DocumentsCommon_GetDocumentInfo", c => s.Get("documents", c.QL("docId")));
        api.Map(s, "GET", "DocumentModule/DocumentsCommon_GetDocumentProperties", c =>
        {
            c.Need("Documents");
            var d = s.Get("documents", c.QL("docId"));
            return new
            {
                documentProperties = new
                {
                    id = d.L("id"), title = d.S("title"), extension = d.S("extension"), typology = d["typology"], description = d.S("description"),
                    caseId = d.L("case.id"), folderId = d.L("folderId"), ownerId = d.L("owner.id"), isCaseEditingEnabled = true
                },
                @case = s.Find("cases", d.L("case.id")),
                owner = s.Find("identities", d.L("owner.id")),
                folder = s.Find("folders", d.L("folderId")) is { } f ? Folder(s, f) : null
            };
        });
        api.Map(s, "PUT", "DocumentModule/DocumentsCommon_UpdateDocumentProperties", c =>
        {
            c.Need("EditDocumentProperties");
            var d = s.Get("documents", c.Body.L("id"));
            d["title"] = string.IsNullOrWhiteSpace(c.Body.S("title")) ? throw ApiError.Invalid("The document has no title") : c.Body.S("title");
            d["description"] = c.Body.S("description");
            d["typology"] = c.Body["typology"]?.DeepClone() ?? d["typology"]?.DeepClone();
            if (c.Body.L("caseId") is { } caseId)
            {
                d["case"] = s.CaseOf(s.Get("cases", caseId).L("id"));
            }
            if (c.Body.L("folderId") is > 0 and var folderId)
            {
                d["folderId"] = s.Get("folders", folderId).L("id");
            }
            if (c.Body.L("ownerId") is { } ownerId)
            {
                d["owner"] = s.UserOf(ownerId) ?? throw ApiError.NotFound($"identity {ownerId}");
            }
            d["lastModifiedDate"] = Store.Stamp(DateTime.Now);
            return null;
        });
        api.Map(s, "GET", "DocumentModule/DocumentsCommon_GetDocument", c => File(s, s.Get("documents", c.QL("docId")), false));
        api.Map(s, "GET", "DocumentModule/DocumentsCommon_GetPreview", c => File(s, s.Get("documents", c.QL("docId")), true));
        api.Map(s, "GET", "WKServiceCore/GetForbiddenFileExtensions", _ => s.Section("options")["forbiddenFileExtensions"]);
        // Multipart: the JSON part "input" (UploadDocumentDTO) and the part "file".
        api.Map(s, "POST", "DocumentModule/DocumentsCommon_Upload", c =>
        {
            c.Need("DocumentUpload");
            var file = c.Form?.Files["file"] ?? throw ApiError.Invalid("No file was sent");
            var extension = c.Body.S("extension") ?? Path.GetExtension(file.FileName);
            if ((s.Section("options")["forbiddenFileExtensions"] as JsonArray)?.Any(x => string.Equals(x?.ToString(), extension, StringComparison.OrdinalIgnoreCase)) == true)
            {
                throw ApiError.Invalid($"Files of type {extension} are not accepted");
            }
            var @case = s.Get("cases", c.Body.L("caseId"));
            var folderId = c.Body.L("folderId") is > 0 and var id ? s.Get("folders", id).L("id")
                : s.All("folders").FirstOrDefault(f => f.L("case.id") == @case.L("id") && f.B("isRootFolder"))?.L("id");
            using var content = new MemoryStream();
            file.OpenReadStream().CopyTo(content);
            var document = Store.Obj(new
            {
                title = c.Body.S("title") ?? Path.GetFileNameWithoutExtension(file.FileName),
                extension,
                description = c.Body.S("description"),
                typology = 0,
                size = content.Length,
                lastModifiedDate = Store.Stamp(DateTime.Now),
                owner = s.UserOf(s.MeId),
                @case = s.CaseOf(@case.L("id")),
                folderId,
                isPreviewAvailable = IsPdf(extension),
                isPropertiesAvailable = true,
                isDownloadAvailable = true
            });
            s.Uploads[s.Add("documents", document)] = content.ToArray();
            return document;
        });

        api.Map(s, "POST", "DocumentModule/FollowUpPage_SearchFollowUp", c =>
        {
            var p = c.Body;
            var found = s.All("followUps").Where(f =>
                (p?["statusFilter"] is not { } status || status.Is("AllStatuses", 2) || (status.Is("Completed", 1) ? f["status"].Is("Closed", 2) : f["status"].Is("Open", 1)))
                && (p?["urgentFilter"] is not { } urgent || urgent.Is("All", 2) || f.B("urgent") == urgent.Is("Urgent", 0))
                && (p?["categoryFilter"] is not { } category || category.Is("All", 0)
                    || (category.Is("AssignedToMe", 1) ? f.L("performer.id") == s.MeId : f.L("creator.id") == s.MeId)));
            return s.Page(found, p, f =>
            {
                var item = f.DeepClone();
                item["assignedToMe"] = f.L("performer.id") == s.MeId;
                return item;
            });
        });
        api.Map(s, "GET", "DocumentModule/FollowUpForm_GetInitData", c => new
        {
            actions = s.All("followUpActions").Where(a => a["typologies"] is not JsonArray kinds || kinds.Any(k => string.Equals(k?.ToString(), c.Q("documentTypology"), StringComparison.OrdinalIgnoreCase))),
            followUp = c.QL("followUpId") is { } id ? FollowUpForm(s.Get("followUps", id)) : null
        });
        api.Map(s, "POST", "DocumentModule/FollowUpForm_SaveFollowUp", c =>
        {
            c.Need("EditFollowUp");
            var dto = c.Body;
            var document = s.Get("documents", dto.L("documentId"));
            var action = s.Get("followUpActions", dto.L("actionId"));
            var performer = s.UserOf(dto.L("performerId")) ?? throw ApiError.Invalid("The follow-up has no performer");
            var followUp = dto.L("id") is > 0 and var id ? s.Get("followUps", id) : Store.Obj(new
            {
                creator = s.UserOf(s.MeId),
                assignmentDate = Store.Stamp(DateTime.Now),
                status = "Open"
            });
            followUp["actionId"] = action.L("id");
            followUp["actionDescription"] = action.S("name");
            followUp["comment"] = dto.S("comment");
            followUp["performer"] = performer;
            followUp["urgent"] = dto.B("urgent");
            followUp["priority"] = dto.B("urgent") ? "High" : "Normal";
            followUp["isEmailFollowUp"] = dto.B("isEmailFollowUp");
            if (dto["status"] is { } status && (status.Is("Open", 1) || status.Is("Closed", 2) || status.Is("Cancelled", 3)))
            {
                followUp["status"] = status.DeepClone();
            }
            followUp["document"] = Store.DocumentOf(document);
            followUp["case"] = document["case"]?.DeepClone();
            var followUpId = followUp.L("id") ?? s.Add("followUps", followUp);
            document["hasFollowUp"] = true;
            document["followUpId"] = followUpId;
            return null;
        });
        api.Map(s, "DELETE", "DocumentModule/FollowUpPage_DeleteFollowUp", c =>
        {
            var followUp = s.Get("followUps", c.QL("followUpId"));
            s.Remove("followUps", followUp.L("id"));
            PointAtNextOpen(s, followUp);
            return null;
        });
        api.Map(s, "POST", "DocumentModule/FollowUpPage_SetFollowUpAsCompleted", c =>
        {
            var followUp = s.Get("followUps", c.QL("followUpId"));
            followUp["status"] = "Closed";
            PointAtNextOpen(s, followUp);
            return null;
        });
    }

    /// <summary>A document whose follow-up was deleted or completed points at its next open follow-up, if any.</summary>
    static void PointAtNextOpen(Store s, JsonObject followUp)
    {
        if (s.Find("documents", followUp.L("document.id")) is { } document && document.L("followUpId") == followUp.L("id"))
        {
            var next = s.All("followUps").FirstOrDefault(f => f.L("document.id") == document.L("id") && f["status"].Is("Open", 1));
            document["hasFollowUp"] = next != null;
            document["followUpId"] = next?.L("id");
        }
    }

    static long? FolderId(JsonNode p) => p.L("virtualFolderId") is > 0 and var id ? id : null;

    static IEnumerable<JsonObject> Subfolders(Store s, long? caseId, long? parent) => s.All("folders").Where(f => f.L("case.id") == caseId && f.L("parentFolderId") == parent);

    /// <summary>A folder as the app's FolderAndDocument, with what it holds counted.</summary>
    static JsonObject Folder(Store s, JsonObject folder)
    {
        var item = (JsonObject)folder.DeepClone();
        item["isDocument"] = false;
        item["nrOfDocuments"] = s.All("documents").Count(d => d.L("folderId") == folder.L("id"));
        item["nrOfFolders"] = s.All("folders").Count(f => f.L("parentFolderId") == folder.L("id"));
        return item;
    }

    static JsonObject Item(JsonObject document)
    {
        var item = (JsonObject)document.DeepClone();
        item["isDocument"] = true;
        item["name"] = document.S("title");
        item["parentFolderId"] = document.L("folderId");
        return item;
    }

    static JsonObject FollowUpForm(JsonObject f) => Store.Obj(new
    {
        id = f.L("id"), actionId = f.L("actionId"), actionDescription = f.S("actionDescription"), comment = f.S("comment"),
        performerId = f.L("performer.id"), performer = f["performer"], documentId = f.L("document.id"),
        urgent = f.B("urgent"), status = f["status"], isEmailFollowUp = f.B("isEmailFollowUp")
    });

    static bool IsPdf(string extension) => string.Equals(extension, ".pdf", StringComparison.OrdinalIgnoreCase);

    /// <summary>The document's content (or its preview: a file named "preview", else a PDF's own content).</summary>
    static Blob File(Store s, JsonObject d, bool preview)
    {
        var id = d.L("id") ?? 0;
        var name = preview && d.S("preview") is { } previewFile ? previewFile : d.S("file");
        if (preview && name == d.S("file") && !IsPdf(d.S("extension")))
        {
            throw ApiError.NotFound("preview of document " + id);
        }
        var bytes = s.Uploads.GetValueOrDefault(id) is { } uploaded && !(preview && !IsPdf(d.S("extension")))
            ? uploaded
            : name != null && System.IO.File.Exists(Path.Combine(s.Folder, name)) ? System.IO.File.ReadAllBytes(Path.Combine(s.Folder, name))
            : throw ApiError.NotFound("content of document " + id);
        var pdf = preview || IsPdf(d.S("extension"));
        return new Blob(bytes, pdf ? "application/pdf" : "application/octet-stream", d.S("title") + (pdf ? ".pdf" : d.S("extension")));
    }
}
