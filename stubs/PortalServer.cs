// Stand-in for the service portal's web API: serves the client's calls (login, services, notices)
// on 127.0.0.1 from portal-data.json. Service calls need a token that this server issued.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;

#pragma warning disable CS0649 // filled by the JSON reader
namespace Stubs
{
    public class PortalServer
    {
        private class User { public string UserId, Password, MemberType; }
        private class Service { public string Owner, SubId, ServiceType, PayType; public bool IsUsed; }
        private class Data { public List<User> Users; public List<Service> Services; public List<object> Notices; }

        private readonly Data _data;
        private readonly ConcurrentDictionary<string, string> _tokens = new ConcurrentDictionary<string, string>();
        private readonly HttpListener _listener = new HttpListener();

        public PortalServer(string dataFile, int port)
        {
            _data = JsonConvert.DeserializeObject<Data>(File.ReadAllText(dataFile));
            _listener.Prefixes.Add($"http://127.0.0.1:{port}/");
            _listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (true)
            {
                var context = await _listener.GetContextAsync();
                try { context.Response.StatusCode = Handle(context.Request, out var body); Write(context.Response, body); }
                catch (Exception ex) { context.Response.StatusCode = 500; Write(context.Response, ex.Message); }
                finally { context.Response.Close(); }
            }
        }

        private int Handle(HttpListenerRequest request, out object body)
        {
            body = null;
            var path = request.Url.AbsolutePath.TrimEnd('/');
            if (path == "/api/login" && request.HttpMethod == "POST")
            {
                var login = JsonConvert.DeserializeObject<User>(new StreamReader(request.InputStream).ReadToEnd());
                var user = _data.Users.FirstOrDefault(u => u.UserId == login.UserId && u.Password == login.Password);
                if (user == null) return 401;
                var token = Guid.NewGuid().ToString("N");
                _tokens[token] = user.UserId;
                body = new { user.MemberType, AccessToken = token, RefreshToken = Guid.NewGuid().ToString("N") };
                return 200;
            }
            if (path == "/api/notices")
            {
                body = Page(_data.Notices, request);
                return 200;
            }

            var auth = request.Headers["Authorization"] ?? string.Empty;
            if (!auth.StartsWith("Bearer ") || !_tokens.TryGetValue(auth.Substring(7), out var userId)) return 401;
            if (path == "/api/services")
            {
                body = Page(_data.Services.Where(s => s.Owner == userId), request);
                return 200;
            }
            if (path.StartsWith("/api/services/"))
            {
                var subId = Uri.UnescapeDataString(path.Substring("/api/services/".Length));
                body = _data.Services.FirstOrDefault(s => s.SubId == subId && (s.Owner == userId || s.SubId == userId));
                return body == null ? 404 : 200;
            }
            return 404;
        }

        private static IEnumerable<T> Page<T>(IEnumerable<T> items, HttpListenerRequest request)
        {
            int page = int.Parse(request.QueryString["page"]), pageSize = int.Parse(request.QueryString["pageSize"]);
            return items.Skip((page - 1) * pageSize).Take(pageSize).ToList();
        }

        private static void Write(HttpListenerResponse response, object body)
        {
            if (body == null) return;
            var bytes = Encoding.UTF8.GetBytes(body as string ?? JsonConvert.SerializeObject(body));
            response.ContentType = "application/json; charset=utf-8";
            response.OutputStream.Write(bytes, 0, bytes.Length);
        }
    }
}
