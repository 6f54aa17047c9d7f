// Stand-in for the quote portal server, which can't be had here: it keeps posted quote slips in
// memory and answers with counts computed from each slip.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Web.Script.Serialization;

namespace Portal
{
    public class PortalStub
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly Dictionary<string, string> slips = new Dictionary<string, string>();

        public PortalStub(string prefix)
        {
            listener.Prefixes.Add(prefix);
        }

        public static void Main(string[] args)
        {
            new PortalStub(args[0]).Start();
            Console.WriteLine("Portal stand-in listening on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            listener.Close();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    return;
                }
                int status = 200;
                string reply = "";
                if (context.Request.HttpMethod == "POST")
                {
                    status = Keep(new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd(), ref reply);
                }
                else if (!slips.TryGetValue(context.Request.QueryString["DOCUMENT_ID"] ?? "", out reply))
                {
                    status = 404;
                }
                byte[] bytes = Encoding.UTF8.GetBytes(reply ?? "");
                context.Response.StatusCode = status;
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(bytes, 0, bytes.Length);
                context.Response.Close();
            }
        }

        /// <summary>
        /// Keeps the body under its slip's DOCUMENT_ID and returns 200 with the counts, or 400 where the
        /// body is no Portal_Req or has no DOCUMENT_ID.
        /// </summary>
        private int Keep(string body, ref string reply)
        {
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            QUOTE_SLIP slip;
            try
            {
                slip = serializer.Deserialize<Portal_Req>(body)?.ROOT?.QUOTE_SLIP;
            }
            catch (Exception)
            {
                return 400;
            }
            if (string.IsNullOrEmpty(slip?.DOCUMENT_ID))
            {
                return 400;
            }
            slips[slip.DOCUMENT_ID] = body;
            List<MEMBER> members = slip.MEMBER_DETAILS?.MEMBER ?? new List<MEMBER>();
            int covers = members.Sum(m => m.COVERS?.COVER?.Count ?? 0);
            reply = serializer.Serialize(new { slip.DOCUMENT_ID, MEMBERS = members.Count, COVERS = covers });
            return 200;
        }
    }
}
