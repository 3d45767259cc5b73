// Shared core of the server stand-in: the reply envelope, JSON options, form reading and the
// parsing of the texts the app posts.
using System.Globalization;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.RegularExpressions;

namespace EvvovelServer;

/// <summary>
/// The app's reply envelope (appglobal.AppResponseMessage): the outcome is in status, never in
/// the HTTP status.
/// </summary>
public sealed record Envelope(bool status, string message, object? data);

public static class Api
{
    public static IResult Ok(string message, object? data) => Results.Json(new Envelope(true, message, data));

    public static IResult Fail(string message, object? data = null) => Results.Json(new Envelope(false, message, data));

    public const string SessionInvalid = "Sesi login tidak valid, silahkan login ulang";

    /// <summary>
    /// Middleware: an exception in a handler still answers HTTP 200 with status false, as every
    /// other failure does.
    /// </summary>
    public static async Task AlwaysAnEnvelope(HttpContext context, Func<Task> next)
    {
        try
        {
            await next();
        }
        catch (Exception e) when (!context.Response.HasStarted)
        {
            Console.Error.WriteLine("server: " + context.Request.Path + context.Request.QueryString + ": " + e);
            context.Response.Clear();
            context.Response.StatusCode = 200;
            await context.Response.WriteAsJsonAsync(new Envelope(false, "Terjadi kesalahan pada server", null), Json.Options);
        }
    }

    /// <summary>
    /// The request's form, or an empty one when the request has no form content type (a POST may
    /// have no body). Read by hand, so no antiforgery is involved.
    /// </summary>
    public static async Task<IFormCollection> ReadForm(HttpRequest request)
    {
        return request.HasFormContentType ? await request.ReadFormAsync() : FormCollection.Empty;
    }

    /// <summary>A text field of the form, or null when absent.</summary>
    public static string? Field(this IFormCollection form, string name)
    {
        return form.TryGetValue(name, out var value) ? value.ToString() : null;
    }
}

public static class Json
{
    public static readonly JsonSerializerOptions Options = Configure(new JsonSerializerOptions());

    /// <summary>
    /// Property names exactly as declared (the client's spelling), dates without offset, non-ASCII
    /// text written as is.
    /// </summary>
    public static JsonSerializerOptions Configure(JsonSerializerOptions options)
    {
        options.PropertyNamingPolicy = null;
        options.DictionaryKeyPolicy = null;
        options.PropertyNameCaseInsensitive = false;
        options.Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping;
        options.ReadCommentHandling = JsonCommentHandling.Skip;
        options.AllowTrailingCommas = true;
        if (!options.Converters.Any(c => c is DateWithoutOffset))
        {
            options.Converters.Add(new DateWithoutOffset());
        }
        return options;
    }

    /// <summary>
    /// Writes "yyyy-MM-ddTHH:mm:ss": with an offset the client's Newtonsoft would convert to the
    /// device's time and shift the hour that photo folders are built from.
    /// </summary>
    public sealed class DateWithoutOffset : JsonConverter<DateTime>
    {
        public const string Format = "yyyy-MM-dd'T'HH:mm:ss";

        public override DateTime Read(ref Utf8JsonReader reader, Type typeToConvert, JsonSerializerOptions options)
        {
            return DateTime.Parse(reader.GetString()!, CultureInfo.InvariantCulture, DateTimeStyles.None);
        }

        public override void Write(Utf8JsonWriter writer, DateTime value, JsonSerializerOptions options)
        {
            writer.WriteStringValue(value.ToString(Format, CultureInfo.InvariantCulture));
        }
    }
}

/// <summary>Parsing of the texts the app posts.</summary>
public static partial class Parse
{
    /// <summary>A decimal with a dot (the app formats with en-US).</summary>
    public static bool TryDouble(string? text, out double value)
    {
        return double.TryParse(text?.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
    }

    public static bool TryInt(string? text, out int value)
    {
        return int.TryParse(text?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out value);
    }

    /// <summary>
    /// A date the app wrote with ToString("yyyy/MM/dd"): "/" there is the device culture's date
    /// separator, so any non-digit separates year, month and day.
    /// </summary>
    public static bool TryDateYmd(string? text, out DateTime value)
    {
        value = default;
        var m = YmdPattern().Match(text ?? "");
        return m.Success
            && DateTime.TryParseExact(m.Groups[1].Value + "-" + m.Groups[2].Value + "-" + m.Groups[3].Value,
                "yyyy-M-d", CultureInfo.InvariantCulture, DateTimeStyles.None, out value);
    }

    [GeneratedRegex(@"^\s*(\d{4})\D+(\d{1,2})\D+(\d{1,2})\s*$")]
    private static partial Regex YmdPattern();
}
