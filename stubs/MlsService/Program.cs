// MLS web service stand-in: a small HTTP server on 127.0.0.1 with the calls MLSDoppelnachweis makes,
// answering from its own data file (the accepted credentials, the estates and the prospects known for them).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json;

namespace MlsService
{
    record Prospect(string Email, int Code);
    record Estate(string MlsDsn, List<Prospect> Prospects);
    record Data(string User, string Password, List<Estate> Estates);
    record Entry(List<string> Email);
    record Request(List<Entry> DoubleConfirmationRequest);

    static class Program
    {
        static readonly JsonSerializerOptions Json = new JsonSerializerOptions(JsonSerializerDefaults.Web);

        static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: MlsService <port> <data file>");
                return 2;
            }
            var data = JsonSerializer.Deserialize<Data>(File.ReadAllText(args[1]), Json);
            var listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + args[0] + "/");
            listener.Start();
            Console.WriteLine("MLS web service stand-in on 127.0.0.1:" + args[0] + ", data " + args[1]);
            while (true)
            {
                var context = listener.GetContext();
                var (status, body) = Answer(context.Request, data);
                Console.WriteLine(context.Request.HttpMethod + " " + context.Request.Url.AbsolutePath + " -> " + status);
                context.Response.StatusCode = status;
                if (status == 401)
                    context.Response.AddHeader("WWW-Authenticate", "Basic realm=\"MLS\"");
                if (body == null)
                    context.Response.ContentLength64 = 0;
                else
                {
                    // chunked: only so does Mono's HttpWebRequest free the connection of a response read to the end but not closed
                    context.Response.SendChunked = true;
                    context.Response.ContentType = "application/json; charset=utf-8";
                    context.Response.OutputStream.Write(Encoding.UTF8.GetBytes(body));
                }
                context.Response.Close();
            }
        }

        static (int, string) Answer(HttpListenerRequest request, Data data)
        {
            var text = new StreamReader(request.InputStream).ReadToEnd();
            var auth = request.Headers["Authorization"];
            if (auth == null || !auth.StartsWith("Basic ")
                || Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6))) != data.User + ":" + data.Password)
                return (401, null);

            var path = request.Url.AbsolutePath.TrimEnd('/').Split('/');
            // GET /mls/api/util/estatesByProspect/{md5}: the estates whose prospects have this e-mail hash
            if (request.HttpMethod == "GET" && path.Length == 6 && path[3] == "util" && path[4] == "estatesByProspect")
                return (200, JsonSerializer.Serialize(new
                {
                    prospect = path[5],
                    estates = data.Estates.Where(e => e.Prospects.Any(p => Md5(p.Email) == path[5])).Select(e => e.MlsDsn)
                }));
            if (request.HttpMethod != "POST" || path.Length < 4 || path[3] != "estates")
                return (404, null);
            // POST /mls/api/estates/ with an empty body: nothing to take; MLSDoppelnachweis posts it to test the credentials
            if (path.Length == 4)
                return (204, null);
            // POST /mls/api/estates/{mlsDsn}/prospects: for each requested prospect the code of the first hash known for the estate, 0 if none
            var estate = data.Estates.FirstOrDefault(e => string.Equals(e.MlsDsn, path[4], StringComparison.OrdinalIgnoreCase));
            if (path.Length != 6 || path[5] != "prospects" || estate == null)
                return (404, null);
            var body = JsonSerializer.Deserialize<Request>(text, Json);
            return (200, JsonSerializer.Serialize(new
            {
                doubleConfirmationResponse = body.DoubleConfirmationRequest.Select(r => new
                {
                    code = r.Email.Select(h => estate.Prospects.FirstOrDefault(p => Md5(p.Email) == h)).FirstOrDefault(p => p != null)?.Code ?? 0
                })
            }));
        }

        // as MLSDoppelnachweis hashes an address: MD5 of the lower-cased address, lower-case hex
        static string Md5(string email) => Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(email.ToLowerInvariant())));
    }
}
