// Stand-in for the Nancy web framework (no registry reachable here serves it): only the members the code uses,
// written from 016's BartenderNancyModule and RESTApiServer. Modules declare routes in Get[...]/Post[...] tables with
// {name} segments; DefaultNancyBootstrapper finds the modules by reflection and answers requests that a host (the
// Nancy.Hosting.Self stand-in) hands it. JSON is written by Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Text;
using Nancy.Bootstrapper;
using Newtonsoft.Json;

namespace Nancy
{
    public enum HttpStatusCode
    {
        OK = 200,
        NotFound = 404,
        InternalServerError = 500,
    }

    /// <summary>A request as the host received it: method, path below the host's base address, body.</summary>
    public class Request
    {
        public Request(string method, string path, Stream body)
        {
            Method = method;
            Path = path;
            Body = body;
        }

        public string Method { get; private set; }

        public string Path { get; private set; }

        public Stream Body { get; private set; }
    }

    public class NancyContext
    {
        public Request Request { get; set; }
    }

    public class Response
    {
        public Response()
        {
            StatusCode = HttpStatusCode.OK;
            ContentType = "text/html";
            Contents = stream => { };
        }

        public HttpStatusCode StatusCode { get; set; }

        public string ContentType { get; set; }

        /// <summary>Writes the body.</summary>
        public Action<Stream> Contents { get; set; }
    }

    /// <summary>Makes responses for a module (its Response property).</summary>
    public class ResponseFormatter
    {
        public Response AsJson(object model, HttpStatusCode statusCode = HttpStatusCode.OK)
        {
            byte[] json = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(model));
            return new Response
            {
                StatusCode = statusCode,
                ContentType = "application/json; charset=utf-8",
                Contents = stream => stream.Write(json, 0, json.Length),
            };
        }
    }

    /// <summary>A module's routes for one HTTP method: this[path] = parameters => response.</summary>
    public class RouteBuilder
    {
        private readonly NancyModule _module;
        private readonly string _method;

        internal RouteBuilder(NancyModule module, string method)
        {
            _module = module;
            _method = method;
        }

        public Func<dynamic, dynamic> this[string path]
        {
            set { _module.Routes.Add(new Route(_method, _module.ModulePath + "/" + path.Trim('/'), value)); }
        }
    }

    internal class Route
    {
        private readonly string[] _segments;

        public Route(string method, string path, Func<dynamic, dynamic> action)
        {
            Method = method;
            Path = path;
            Action = action;
            _segments = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
        }

        public string Method { get; private set; }

        public string Path { get; private set; }

        public Func<dynamic, dynamic> Action { get; private set; }

        /// <summary>The captured {name} segments when the path matches, otherwise null.</summary>
        public RouteParameters Match(string method, string path)
        {
            string[] parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (!Method.Equals(method, StringComparison.OrdinalIgnoreCase) || parts.Length != _segments.Length)
                return null;
            var parameters = new RouteParameters();
            for (int i = 0; i < parts.Length; i++)
            {
                string segment = _segments[i];
                if (segment.StartsWith("{") && segment.EndsWith("}"))
                    parameters.Values[segment.Substring(1, segment.Length - 2)] = Uri.UnescapeDataString(parts[i]);
                else if (!segment.Equals(parts[i], StringComparison.OrdinalIgnoreCase))
                    return null;
            }
            return parameters;
        }
    }

    /// <summary>The captured route segments, read as members (parameters.id).</summary>
    internal class RouteParameters : DynamicObject
    {
        public readonly Dictionary<string, string> Values = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            string value;
            Values.TryGetValue(binder.Name, out value);
            result = value;
            return true;
        }
    }

    public abstract class NancyModule
    {
        internal readonly List<Route> Routes = new List<Route>();

        protected NancyModule()
            : this(string.Empty)
        {
        }

        protected NancyModule(string modulePath)
        {
            ModulePath = modulePath.Length == 0 ? string.Empty : "/" + modulePath.Trim('/');
            Get = new RouteBuilder(this, "GET");
            Post = new RouteBuilder(this, "POST");
            Response = new ResponseFormatter();
        }

        public string ModulePath { get; private set; }

        public RouteBuilder Get { get; private set; }

        public RouteBuilder Post { get; private set; }

        public NancyContext Context { get; internal set; }

        public Request Request
        {
            get { return Context == null ? null : Context.Request; }
        }

        public ResponseFormatter Response { get; private set; }

        /// <summary>Called with exceptions a route lets escape; a Response it returns is sent.</summary>
        public Func<NancyContext, Exception, object> OnError { get; set; }
    }

    /// <summary>Finds the NancyModule classes of the loaded assemblies and answers requests with their routes.</summary>
    public class DefaultNancyBootstrapper : INancyBootstrapper
    {
        private List<Type> _modules;

        public void Initialise()
        {
            _modules = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a =>
                {
                    try { return a.GetTypes(); }
                    catch (System.Reflection.ReflectionTypeLoadException ex) { return ex.Types.Where(t => t != null).ToArray(); }
                })
                .Where(t => typeof(NancyModule).IsAssignableFrom(t) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
                .ToList();
        }

        public Response Handle(NancyContext context)
        {
            if (_modules == null)
                Initialise();
            foreach (Type type in _modules)
            {
                // A module is made for each request, as its routes and state belong to that request.
                var module = (NancyModule)Activator.CreateInstance(type);
                foreach (Route route in module.Routes)
                {
                    RouteParameters parameters = route.Match(context.Request.Method, context.Request.Path);
                    if (parameters == null)
                        continue;
                    module.Context = context;
                    try
                    {
                        return ToResponse(route.Action(parameters));
                    }
                    catch (Exception ex)
                    {
                        var handled = module.OnError == null ? null : module.OnError(context, ex) as Response;
                        return handled ?? Text(HttpStatusCode.InternalServerError, ex.Message);
                    }
                }
            }
            return Text(HttpStatusCode.NotFound, "No route for " + context.Request.Method + " " + context.Request.Path);
        }

        private static Response ToResponse(object result)
        {
            if (result is Response)
                return (Response)result;
            if (result is HttpStatusCode)
                return new Response { StatusCode = (HttpStatusCode)result };
            return Text(HttpStatusCode.OK, Convert.ToString(result));
        }

        private static Response Text(HttpStatusCode status, string text)
        {
            byte[] bytes = Encoding.UTF8.GetBytes(text ?? string.Empty);
            return new Response
            {
                StatusCode = status,
                ContentType = "text/plain; charset=utf-8",
                Contents = stream => stream.Write(bytes, 0, bytes.Length),
            };
        }
    }
}

namespace Nancy.Bootstrapper
{
    /// <summary>What a host needs of a bootstrapper: it answers each request.</summary>
    public interface INancyBootstrapper
    {
        void Initialise();

        Response Handle(NancyContext context);
    }
}

namespace Nancy.Extensions
{
    public static class StreamExtensions
    {
        /// <summary>The whole stream read as UTF-8 text.</summary>
        public static string AsString(this Stream stream)
        {
            if (stream.CanSeek)
                stream.Position = 0;
            using (var reader = new StreamReader(stream, Encoding.UTF8, true, 4096, true))
                return reader.ReadToEnd();
        }
    }
}
