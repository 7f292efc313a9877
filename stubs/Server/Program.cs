// Stand-in servers for the client library (platform REST API, GHG calculation API, soil-data lookup):
// entry point; the setup lives in StubServer.Create so that tests can start it in-process.
Stubs.Server.StubServer.Create(args).Run();
