using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Assets.REST;
using Assets.Scripts.Managers;
using UnityEngine;
using Xunit;

// Rest run from the game's RESTManager behaviour against a server on 127.0.0.1 that answers by path; "/silent" never answers.
public class RestTests : IDisposable
{
	readonly HttpListener server = new HttpListener();
	readonly List<string> received = new List<string>();
	readonly string address;
	readonly float frameWait = WWW.FrameWaitSeconds;

	public RestTests()
	{
		// Port 0 lets the system pick a free port; the probe is stopped so the HttpListener can
		// take it.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		address = "http://127.0.0.1:" + ((IPEndPoint)probe.LocalEndpoint).Port + "/";
		probe.Stop();
		server.Prefixes.Add(address);
		server.Start();
		Task.Run(Serve);
		EngineHost.Reset();
	}

	async Task Serve()
	{
		while (server.IsListening)
		{
			HttpListenerContext context;
			// GetContextAsync throws once the listener is closed, which ends the loop.
			try { context = await server.GetContextAsync(); } catch { return; }
			HttpListenerRequest request = context.Request;
			string body = new StreamReader(request.InputStream).ReadToEnd();
			// Recorded as method, raw URL, X-Token header and body: a GET with no header and no
			// body ends in two spaces.
			lock (received) received.Add(request.HttpMethod + " " + request.RawUrl + " " + request.Headers["X-Token"] + " " + body);
			// The request is recorded, but its response is never closed, so the client keeps
			// waiting.
			if (request.RawUrl.StartsWith("/silent")) continue;
			// The boolean reply carries a leading space and a trailing newline around true.
			string reply = request.RawUrl.StartsWith("/json") ? "{\"id\": 7, \"tags\": [\"a\", true]}" : request.RawUrl.StartsWith("/bool") ? " true\n" : "h\u00e9llo";
			byte[] bytes = Encoding.UTF8.GetBytes(reply);
			context.Response.OutputStream.Write(bytes, 0, bytes.Length);
			context.Response.Close();
		}
	}

	public void Dispose()
	{
		WWW.FrameWaitSeconds = frameWait;
		server.Close();
	}

	// Steps frames (simulated time) until the handler has run, at most the given seconds.
	static Rest.Request? Await(Func<Action<Rest.Request>, Rest.RequestState> start, float seconds = 2)
	{
		Rest.Request? result = null;
		start(r => result = r);
		// 30 frames for each simulated second: the default 2 seconds are 60 steps, 12 seconds are
		// 360.
		for (int i = 0; i < seconds * 30 && result == null; i++) EngineHost.Step(1);
		return result;
	}

	[Fact]
	public void RequestsReachTheServerAndResultsAreParsed()
	{
		Rest rest = new Rest(RESTManager.Instance);
		Dictionary<string, string> headers = new Dictionary<string, string> { { "X-Token", "t1" } };

		// The parameters are appended to the query already in the URL: the space becomes %20 and
		// 2.5 keeps a dot.
		Rest.Request json = Await(h => rest.Execute(Rest.HttpMethod.GET, address + "json?x=1", new Dictionary<string, object> { { "name", "a b" }, { "n", 2.5 } }, null, h, Rest.ResponseType.JSON)).Value;
		Assert.False(json.Failed);
		Dictionary<string, object> data = (Dictionary<string, object>)json.Result;
		// JSON integers come back as long, and arrays as List<object>.
		Assert.Equal(7L, data["id"]);
		Assert.Equal(new List<object> { "a", true }, data["tags"]);

		// POST parameters go in the body, with '&' escaped as %26.
		Rest.Request text = Await(h => rest.Execute(Rest.HttpMethod.POST, address + "text", new Dictionary<string, object> { { "k", "v&w" } }, headers, h, Rest.ResponseType.String)).Value;
		Assert.Equal("h\u00e9llo", text.Result);

		Rest.Request flag = Await(h => rest.ExecutePost(address + "bool", headers, Encoding.UTF8.GetBytes("{\"raw\":1}"), h, Rest.ResponseType.Boolean)).Value;
		Assert.Equal(true, flag.Result);

		Assert.Equal(new[] { "GET /json?x=1&name=a%20b&n=2.5  ", "POST /text t1 k=v%26w", "POST /bool t1 {\"raw\":1}" }, received);

		// A reply that is not a boolean falls back to its text.
		Assert.Equal("h\u00e9llo", Await(h => rest.Execute(Rest.HttpMethod.GET, address + "text", (Dictionary<string, object>)null, null, h, Rest.ResponseType.Boolean)).Value.Result);
	}

	[Fact]
	public void UnansweredOrRefusedRequestFails()
	{
		// The stand-in holds the next frame until a fresh request settles (15 s by default); the silent server never lets it.
		WWW.FrameWaitSeconds = 0.5f;
		Rest rest = new Rest(RESTManager.Instance);
		// Real time is measured, so the check below covers the request's timeout in wall-clock
		// seconds.
		float start = Time.realtimeSinceStartup;

		Rest.Request request = Await(h => rest.Execute(Rest.HttpMethod.GET, address + "silent", (Dictionary<string, object>)null, null, h, Rest.ResponseType.String), 12).Value;

		Assert.True(request.Failed && request.Canceled);
		Assert.Null(request.Result);
		// The failure must arrive between RequestState.TimeOut and one second after it.
		Assert.InRange(Time.realtimeSinceStartup - start, Rest.RequestState.TimeOut, Rest.RequestState.TimeOut + 1);

		// Once the server is closed, a new request is refused and must fail.
		server.Close();
		Assert.True(Await(h => rest.ExecutePost(address + "text", null, new byte[] { 1 }, h, Rest.ResponseType.String)).Value.Failed);
	}
}
