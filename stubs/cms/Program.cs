// Stand-in for the Squidex CMS: dotnet run --project stubs/cms -- <data file> [address, default http://127.0.0.1:5080]
CmsServer.Create(args[0], args.Length > 1 ? args[1] : "http://127.0.0.1:5080").Run();
