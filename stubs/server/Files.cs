// Uploaded files of the server stand-in: the shared file store every area saves its photos and
// PDFs with, and the image endpoint the app's photo views request.
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.AspNetCore.StaticFiles;

namespace EvvovelServer;

/// <summary>
/// A stored upload. Name is the unique, URL-safe file name (what lokasi_foto_* fields carry);
/// Path is "/&lt;module&gt;/yyyy/MM/dd/HH/&lt;Name&gt;", the value of the image endpoint's p.
/// </summary>
public sealed record StoredFile(string Name, string Path);

/// <summary>
/// Files under the data folder, one folder per module and hour of the record's date, each under
/// a new unique name: the app builds a photo's URL from the module, the record's date formatted
/// "/yyyy/MM/dd/HH/" and the stored name.
/// </summary>
public sealed partial class FileStore
{
    public string Root { get; }

    public FileStore(string root)
    {
        Root = root;
        Directory.CreateDirectory(root);
    }

    /// <summary>
    /// Stores the form's file part under module and the hour of date. Null when the part is absent
    /// or empty (an optional photo the user did not take).
    /// </summary>
    public async Task<StoredFile?> SavePartAsync(IFormCollection form, string partName, string module, DateTime date)
    {
        var file = form.Files.GetFile(partName);
        return file == null || file.Length == 0 ? null : await SaveAsync(file, module, date);
    }

    public async Task<StoredFile> SaveAsync(IFormFile file, string module, DateTime date)
    {
        if (!ModulePattern().IsMatch(module))
        {
            throw new ArgumentException("module must be lower-case letters, digits or '_': " + module);
        }
        var folder = "/" + module + date.ToString("/yyyy/MM/dd/HH", CultureInfo.InvariantCulture);
        var name = Guid.NewGuid().ToString("N") + ExtensionOf(file);
        var directory = System.IO.Path.Combine(Root, folder.TrimStart('/'));
        Directory.CreateDirectory(directory);
        await using (var target = File.Create(System.IO.Path.Combine(directory, name)))
        {
            await file.CopyToAsync(target);
        }
        return new StoredFile(name, folder + "/" + name);
    }

    /// <summary>Deletes a stored file given its Path; false when there was none.</summary>
    public bool Delete(string? path)
    {
        var physical = Find(path);
        if (physical == null)
        {
            return false;
        }
        File.Delete(physical);
        return true;
    }

    /// <summary>
    /// The physical file for a requested path: the exact file when it exists, else the file of
    /// that stored name anywhere under the module (the device formats the date folder with its own
    /// culture's date separator). Null when none, or when the path is not one this store makes.
    /// </summary>
    public string? Find(string? path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return null;
        }
        var segments = path.Split('/', StringSplitOptions.RemoveEmptyEntries);
        if (path.StartsWith('/') && segments.Length > 0 && segments.All(s => SegmentPattern().IsMatch(s) && s != "." && s != ".."))
        {
            var exact = System.IO.Path.Combine(Root, System.IO.Path.Combine(segments));
            if (File.Exists(exact))
            {
                return exact;
            }
        }
        var m = StoredNamePattern().Match(path);
        if (!m.Success)
        {
            return null;
        }
        var moduleDir = System.IO.Path.Combine(Root, m.Groups[1].Value);
        return Directory.Exists(moduleDir)
            ? Directory.EnumerateFiles(moduleDir, m.Groups[2].Value, SearchOption.AllDirectories).FirstOrDefault()
            : null;
    }

    static string ExtensionOf(IFormFile file)
    {
        var extension = System.IO.Path.GetExtension(file.FileName ?? "").ToLowerInvariant();
        if (ExtensionPattern().IsMatch(extension))
        {
            return extension == ".jpeg" ? ".jpg" : extension;
        }
        return file.ContentType switch
        {
            "image/jpeg" => ".jpg",
            "image/png" => ".png",
            "application/pdf" => ".pdf",
            _ => ".bin",
        };
    }

    [GeneratedRegex("^[a-z0-9_]+$")]
    private static partial Regex ModulePattern();

    [GeneratedRegex("^[A-Za-z0-9._-]+$")]
    private static partial Regex SegmentPattern();

    [GeneratedRegex(@"^\.[a-z0-9]{1,5}$")]
    private static partial Regex ExtensionPattern();

    /// <summary>"/module" at the start, a stored name (32 hex digits and an extension) at the end.</summary>
    [GeneratedRegex(@"^/([a-z0-9_]+)\W.*?([0-9a-f]{32}\.[a-z0-9]{1,5})$")]
    private static partial Regex StoredNamePattern();
}

public static class Files
{
    static readonly FileExtensionContentTypeProvider ContentTypes = new();

    public static void Map(WebApplication app, State state)
    {
        // GET /mvv/image?p=<path>&k=<token>: p arrives decoded (the app URL-encodes the module and
        // the date folder, then appends the stored name); k is the saved login's access token.
        app.MapGet("/mvv/image", (HttpRequest request) =>
        {
            if (state.UserOf(request.Query["k"].ToString()) == null)
            {
                return Results.StatusCode(StatusCodes.Status403Forbidden);
            }
            var physical = state.Files.Find(request.Query["p"].ToString());
            if (physical == null)
            {
                return Results.NotFound();
            }
            if (!ContentTypes.TryGetContentType(physical, out var contentType))
            {
                contentType = "application/octet-stream";
            }
            return Results.File(physical, contentType);
        });
    }
}
