// The content packs (LoadFromFile): GET /assetbundles/android/{name} answers a small pack file naming the pack's object for
// each pack the game offers, 404 for any other name.
using System;
using System.Collections.Generic;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

namespace GameServer
{
    public static partial class Server
    {
        static readonly HashSet<string> contentPacks = new HashSet<string>
        {
            "hindi", "chinnaStd", "edenStd", "wanStd", "chepStd", "rajeevStd", "lordStd", "dubaiStd", "ovalStd"
        };

        static partial void MapContent(WebApplication app)
        {
            app.MapGet("/assetbundles/android/{name}", (string name) =>
                contentPacks.Contains(name)
                    ? Results.Text("{\"name\":\"" + name + "\"}", "application/octet-stream")
                    : Results.NotFound());
        }
    }
}
