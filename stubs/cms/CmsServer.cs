// Stand-in for the Squidex CMS: serves the content and asset metadata of one JSON data file over HTTP,
// as README's CMS contract says. Data file: {"contents": {"<schema>": [item, …]}, "assets": [asset, …]}.
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;

/// <summary>
/// Reads the data file once in Create, then answers list, single item and asset requests from that
/// snapshot, localising items by the X-Languages header.
/// </summary>
public static class CmsServer
{
    public static WebApplication Create(string dataFile, string url)
    {
        var data = JsonNode.Parse(File.ReadAllText(dataFile))!;
        var builder = WebApplication.CreateSlimBuilder();
        builder.Logging.ClearProviders();
        var app = builder.Build();
        app.Urls.Add(url);

        JsonArray Items(string schema) => data["contents"]?[schema] as JsonArray ?? new JsonArray();

        app.MapGet("/api/content/pelvemex/{schema}", (string schema, HttpRequest request) =>
        {
            IEnumerable<JsonNode?> items = Items(schema);
            if (request.Query.TryGetValue("$filter", out var filter))
            {
                // Only an equality on one field's iv value is understood. Other OData filters,
                // which Squidex accepts, get 400 here.
                var match = Regex.Match(filter.ToString(), @"^data/(\w+)/iv eq '(.*)'$");
                if (!match.Success)
                    return Results.BadRequest();
                items = items.Where(item => item?["data"]?[match.Groups[1].Value]?["iv"]?.ToString() == match.Groups[2].Value);
            }
            var found = items.Select(item => Localised(item!, request)).ToArray();
            return Json(new JsonObject { ["total"] = found.Length, ["items"] = new JsonArray(found) });
        });
        app.MapGet("/api/content/pelvemex/{schema}/{id}", (string schema, string id, HttpRequest request) =>
            Found(Items(schema).FirstOrDefault(item => (string?)item?["id"] == id), item => Localised(item, request)));
        app.MapGet("/api/apps/pelvemex/assets/{id}", (string id) =>
            Found(data["assets"]!.AsArray().FirstOrDefault(asset => (string?)asset?["id"] == id), asset => asset.DeepClone()));
        return app;
    }

    static IResult Found(JsonNode? node, Func<JsonNode, JsonNode> answer) => node == null ? Results.NotFound() : Json(answer(node));

    static IResult Json(JsonNode node) => Results.Text(node.ToJsonString(), "application/json");

    // With X-Languages, each field keeps "iv" and the languages listed, and no other.
    static JsonNode Localised(JsonNode item, HttpRequest request)
    {
        var copy = item.DeepClone();
        var languages = request.Headers["X-Languages"].ToString().Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
        if (languages.Length == 0)
            return copy;
        foreach (var field in copy["data"]!.AsObject().Select(f => f.Value).OfType<JsonObject>())
            foreach (var language in field.Select(l => l.Key).Where(key => key != "iv" && !languages.Contains(key)).ToList())
                field.Remove(language);
        return copy;
    }
}
