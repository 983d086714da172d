/*
 * Exposes print-station HTTP endpoints that pass each request to OrionBartenderInterface. Each
 * handler fetches a request index, makes one interface call that sets the HTTP status through an
 * out parameter, and wraps the returned string as JSON data. Exceptions inside a handler become a
 * 500 response carrying the exception message.
 */
using Nancy;
using Nancy.Extensions;
using System;
using System.IO;

namespace NorleRio.Orion.UIRESTApiServer
{
    public class BartenderNancyModule : NancyModule
    {
		/// <summary>
		/// Module path prefixed to every route registered in the constructor.
		/// </summary>
		public const string API_ROUTE_BASE = "bartender";
		public const string API_ENDPOINT_PRINTSTATIONS = "/print-stations";
		public const string API_ENDPOINT_CREATEMESSAGE = "/printStations/{id}/templates";
		public const string API_ENDPOINT_SENDAUTODATA = "/printStations/{id}/variabledata";

		/// <summary>
		/// Fallback for exceptions that escape a handler: logs the message to standard error and
		/// returns a 500 whose body is the plain message text rather than JSON.
		/// </summary>
		private object MyOnError(NancyContext nancyContext, Exception ex)
		{
			Console.Error.WriteLine(ex.Message);

			return new Response
			{
				StatusCode = Nancy.HttpStatusCode.InternalServerError,
				Contents = (stream) =>
				{
					using (var writer = new StreamWriter(stream))
					{
						writer.Write(ex.Message);
					}
				}
			};
		}

		public BartenderNancyModule() : base(API_ROUTE_BASE)
		{
			Get[API_ENDPOINT_PRINTSTATIONS] = parameters =>
			{
				var requestIndex = OrionBartenderInterface.GetRequestIndex();
				// OK is only a starting value; the interface call overwrites it through its out
				// parameter, and the catch replaces it with 500.
				var statusCode = Nancy.HttpStatusCode.OK;
				string response;

				try
				{
					response = OrionBartenderInterface.GetPrintStations(requestIndex, out statusCode);
				}
				catch (Exception ex)
				{
					response = ex.Message;
					statusCode = Nancy.HttpStatusCode.InternalServerError;
				}

				return Response.AsJson(new { data = response }, statusCode);
			};

			Post[API_ENDPOINT_CREATEMESSAGE] = parameters =>
			{
				var requestIndex = OrionBartenderInterface.GetRequestIndex();
				var statusCode = Nancy.HttpStatusCode.OK;
				var json = string.Empty;
				string response;

				try
				{
					// Trailing whitespace is trimmed from the body before it is passed on with the
					// route id as a string.
					json = Request.Body.AsString().TrimEnd();
					response = OrionBartenderInterface.CreateMessage(requestIndex, (string)parameters.id, json, out statusCode);
				}
				catch (Exception ex)
				{
					response = ex.Message;
					statusCode = Nancy.HttpStatusCode.InternalServerError;
				}

				return Response.AsJson(new { data = response }, statusCode);
			};

			Post[API_ENDPOINT_SENDAUTODATA] = parameters =>
			{
				var requestIndex = OrionBartenderInterface.GetRequestIndex();
				var statusCode = Nancy.HttpStatusCode.OK;
				var json = string.Empty;
				string response;

				try
				{
					json = Request.Body.AsString().TrimEnd();
					response = OrionBartenderInterface.SendAutoData(requestIndex, (string)parameters.id, json, out statusCode);
				}
				catch (Exception ex)
				{
					response = ex.Message;
					statusCode = Nancy.HttpStatusCode.InternalServerError;
				}

				return Response.AsJson(new { data = response }, statusCode);
			};

			OnError += MyOnError;
		}
	}
}
