/*
 * Sends GET or POST requests through Unity's WWW and reports the outcome to a callback. Each
 * Execute overload calls execute, which puts GET parameters into the URL, wraps method, body,
 * headers and handler in a RequestState and starts a coroutine on the MonoBehaviour passed to the
 * constructor. The coroutine creates the WWW and polls it until it is done or times out.
 * getResponseCallback then parses the body, calls the handler and disposes the state. Body
 * encoding, request creation, parsing and dispatch are virtual, so a subclass can replace them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Assets.Scripts.Managers;

namespace Assets.REST {
	public class Rest {
	
		#region sub classes
		
		/// <summary>
		/// Result is null whenever Failed is set, because parsing only runs on the success path.
		/// </summary>
		public struct Request
		{
			public readonly object Result;
			public readonly bool Failed;
			public readonly bool Canceled;
			public readonly ResponseType ResponseType;

			public Request(object result, bool failed, bool canceled, ResponseType responseType)
			{
				this.Result = result;
				this.Failed = failed;
				this.Canceled = canceled;
				this.ResponseType = responseType;
			}
		}

		/// <summary>
		/// Per-request state shared by execute, the coroutine and getResponseCallback; it is also
		/// returned to the caller, but once the handler has run its WWW, handler, body and headers
		/// are cleared.
		/// </summary>
		public class RequestState : IDisposable {

			public const float TimeOut = 10;

			public WWW WebRequest;
			public HttpMethod HttpMethod;
			internal Action<Request> Handler;
			internal byte[] SendData;
			public ResponseType ResponseType;
			public bool IsDisposed;

			internal Dictionary<string, string> Headers;

			public RequestState(WWW webRequest, HttpMethod httpMethod, Action<Request> handler, byte[] sendData, Dictionary<string, string> headers, ResponseType responseType) {
				this.WebRequest = webRequest;
				this.HttpMethod = httpMethod;
				this.Handler = handler;
				this.SendData = sendData;
				this.Headers = headers;
				this.ResponseType = responseType;
				this.IsDisposed = false;
			}

			public void Dispose() {
				if(WebRequest != null) {
					WebRequest.Dispose();
					WebRequest = null;
				}
				Handler = null;
				SendData = null;
				Headers = null;
				GC.SuppressFinalize(this);
			}
		}
		
		#endregion
	
		#region constants and enums
		
		public enum HttpMethod {
			GET,
			POST
		}
		
		public enum ResponseType {
			JSON,
			Boolean,
			String
		}
		
		private const string DEBUG_TAG = "Assets.REST.Rest => ";
		
		#endregion
		
		#region properties
		
		protected readonly MonoBehaviour Script;
		
		#endregion
		
		#region constructors

		public Rest(MonoBehaviour script) {
			this.Script = script;
		}
		
		#endregion
		
		#region protected methods
		
		public RequestState ExecutePost(string url, Dictionary<string, string> headers, byte[] sendData, Action<Request> handler, ResponseType responseType) {
			return this.execute(HttpMethod.POST, url, null, headers, sendData, handler, responseType);
		}
		
		public RequestState Execute(HttpMethod method, string url, Dictionary<string, string> headers, byte[] sendData, Action<Request> handler, ResponseType responseType) {
			return this.execute(method, url, null, headers, sendData, handler, responseType);
		}
		
		public RequestState Execute(HttpMethod method, string url, Dictionary<string, object> parameters, Dictionary<string, string> headers, Action<Request> handler, ResponseType responseType) {
			// For POST the parameters become the body via BuildPostData; for GET the body stays
			// null and execute appends them to the URL instead.
			byte[] sendData = method != HttpMethod.GET && parameters != null ? this.BuildPostData(parameters) : null;
			return this.execute(method, url, parameters, headers, sendData, handler, responseType);
		}
		
		#endregion

		#region private methods
		
		private RequestState execute(HttpMethod method, string url, Dictionary<string, object> parameters, Dictionary<string, string> headers, byte[] sendData, 
	                               Action<Request> handler, ResponseType responseType) {
			if(parameters != null && method == HttpMethod.GET) {
				if(parameters.Count > 0) {
					// If the URL already has a '?', the encoded part is joined with '&'; the flag
					// is passed on to the encoder, and an empty dictionary leaves the URL
					// unchanged.
					bool first = !url.Contains("?");
					url += (!first ? "&" : string.Empty) + Util.EncodeDictionaryToQuery(parameters, first);
				}
			}
			
			RequestState rs = new RequestState(null, method, handler, null, headers, responseType);
			// Only POST keeps a body, so bytes passed together with GET are dropped.
			if (method == HttpMethod.POST) {
				rs.SendData = sendData;
			}

			StartCoroutine(url, rs);

			return rs;
        }
		
		#endregion
		
		#region virtual methods
		
		protected virtual byte[] BuildPostData(Dictionary<string, object> parameters) {
			return Encoding.UTF8.GetBytes(Util.EncodeDictionaryToQuery(parameters, false));
		}
		
		/// <summary>
		/// Picks the WWW constructor by whether headers were given and whether the method is GET;
		/// GET never sends a body.
		/// </summary>
		protected virtual WWW CreateWWW(string url, RequestState requestState) {
			WWW webRequest = null;
			if (requestState.Headers == null) {
				if (requestState.HttpMethod == HttpMethod.GET) {
					webRequest = new WWW(url);
				} else {
					webRequest = new WWW(url, requestState.SendData);
				}
			} else {
				if (requestState.HttpMethod == HttpMethod.GET) {
					webRequest = new WWW(url, null, requestState.Headers);
				} else {
					webRequest = new WWW(url, requestState.SendData, requestState.Headers);
				}
			}
			return webRequest;
		}
		
		/// <summary>
		/// Decodes by the requested type first; if that gives null it tries JSON, then string, and
		/// finally returns the raw bytes, so Result's runtime type can differ from ResponseType.
		/// </summary>
		protected virtual object ParseResponse(ResponseType responseType, WWW request) {
			object data = null;
			
			if (responseType == ResponseType.JSON) {
				data = Util.DecodeResponseToJson(request.bytes);
			} else {
				string response = Util.DecodeResponseToString(request.bytes);
				if (responseType == ResponseType.Boolean) {
					// Text other than "true" or "false" (case-insensitive, surrounding whitespace
					// allowed) leaves data null, so the fallbacks below apply.
					data = bool.TryParse(response, out bool result) ? (object)result : null;
				} else {
					data = response;
				}
			}

			if (data == null) {
				data = Util.DecodeResponseToJson(request.bytes);
			}
			if (data == null) {
				data = Util.DecodeResponseToString(request.bytes);
			}
			if (data == null) {
				data = request.bytes;
			}

			return data;
		}
		
		protected virtual void StartCoroutine(string url, RequestState requestState) {
			this.Script.StartCoroutine(startCoroutine(url, requestState));
		}
		
		protected virtual void CallRequestHandler(RequestState requestState, object data, bool failed = false, bool canceled = false) {
			Request req = new Request(data, failed, canceled, requestState.ResponseType);
			// Without a handler the result is dropped, but the state is still disposed afterwards.
			if (requestState.Handler != null) {
				requestState.Handler(req);
			}
		}

		#endregion
		
		#region coroutines
		
		/// <summary>
		/// Polls the WWW instead of yielding it, so the coroutine can give up after TimeOut
		/// seconds.
		/// </summary>
		private IEnumerator startCoroutine(string url, RequestState requestState) {

			GameUtil.Log(Rest.DEBUG_TAG + "start coroutine: " + url);			
			
			requestState.WebRequest = CreateWWW(url, requestState);
			
			RESTManager restManager = RESTManager.Instance;
			
			//  request timeout
			float elapsedTime = 0, startTime = Time.realtimeSinceStartup;
			while (!requestState.WebRequest.isDone) {
				// Checked before each half-second wait, so the cut comes on the first check at or
				// past 10 s of real time.
				if (elapsedTime >= RequestState.TimeOut) {
					GameUtil.Log(Rest.DEBUG_TAG + "request timeout - elapsed time: " + elapsedTime);
					
					requestState.WebRequest.Dispose();
					requestState.IsDisposed = true;
					break;
				}

				IEnumerator sleepSteps = restManager.TimeScaleIndependentWaitForSeconds(0.5f);
				while(sleepSteps.MoveNext()) {
					yield return sleepSteps.Current;
				}
				
				// Time.realtimeSinceStartup is unaffected by Time.timeScale.
				elapsedTime = Time.realtimeSinceStartup - startTime;
			}
            
			GameUtil.Log(Rest.DEBUG_TAG + "end request: " + elapsedTime);
			
			getResponseCallback(requestState);
		}

		private void getResponseCallback(RequestState requestState) {
			WWW request = requestState.WebRequest;

			//check response
			object data = null;
			bool failed = false;
			bool canceled = false;
			// Success needs an undisposed, finished request with at least one byte downloaded; a
			// timeout and an empty body both end as failed and canceled, which the handler cannot
			// tell apart.
			if (!requestState.IsDisposed && request.bytesDownloaded > 0 && request.isDone && request.progress == 1) {
				//	parse response
				data = ParseResponse(requestState.ResponseType, request);
			}
			else {
				failed = true;
				canceled = true;
			}
			
			//	callback
			CallRequestHandler(requestState, data, failed, canceled);

			// Runs after the callback, so a handler that keeps the RequestState later finds
			// WebRequest and Handler null.
			requestState.Dispose();
		}
		
		#endregion
	}
}
