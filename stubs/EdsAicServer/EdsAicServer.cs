// Stand-in for the Alibaba Cloud cloud phone service (EDS AIC 2023-09-30), which commands other machines:
// it keeps the instances of instances.json in memory and answers the three actions that EdsClient calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Newtonsoft.Json.Linq;

namespace EdsAicServer
{
    public class Server
    {
        private readonly HttpListener listener = new HttpListener();
        private readonly List<JObject> instances;
        private readonly int pageSize;

        public Server(string endpoint, int pageSize)
        {
            this.pageSize = pageSize;
            instances = JArray.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "instances.json"))).Children<JObject>().ToList();
            listener.Prefixes.Add("http://" + endpoint + "/");
        }

        public static void Main(string[] args)
        {
            new Server(args.Length > 0 ? args[0] : "127.0.0.1:8090", args.Length > 1 ? int.Parse(args[1]) : 10).Start();
            Console.WriteLine("EDS AIC stand-in listening");
            Thread.Sleep(Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            new Thread(Serve) { IsBackground = true }.Start();
        }

        private void Serve()
        {
            while (listener.IsListening)
            {
                try
                {
                    Reply(listener.GetContext());
                }
                catch (Exception error)
                {
                    Console.WriteLine(error.Message);
                }
            }
        }

        private void Reply(HttpListenerContext context)
        {
            JObject answer;
            try
            {
                answer = Answer(context.Request);
            }
            catch (Exception error)
            {
                context.Response.StatusCode = 400;
                answer = new JObject { ["Code"] = (error as ServiceError)?.Code ?? "InvalidParameter", ["Message"] = error.Message };
            }
            answer["RequestId"] = Guid.NewGuid().ToString();
            context.Response.Close(Encoding.UTF8.GetBytes(answer.ToString()), false);
        }

        private JObject Answer(HttpListenerRequest http)
        {
            // Only the presence of this header is checked here, whereas the real service also
            // verifies the request signature made with the matching secret.
            if (string.IsNullOrEmpty(http.Headers["x-acs-accesskey-id"]))
            {
                throw new ServiceError("MissingAccessKeyId", "the access key id is missing");
            }
            JObject request = JObject.Parse(new StreamReader(http.InputStream).ReadToEnd());
            string action = http.Url.AbsolutePath.Trim('/');
            switch (action)
            {
                case "DescribeAndroidInstances":
                    return Describe(request);
                case "BatchGetAcpConnectionTicket":
                    return new JObject { ["InstanceConnectionModels"] = new JArray(Find(request).Select(instance =>
                    {
                        instance["SessionStatus"] = "connected";
                        return new JObject { ["InstanceId"] = instance["InstanceId"], ["Ticket"] = Guid.NewGuid().ToString("N"), ["TaskStatus"] = "FINISHED" };
                    })) };
                case "DisconnectAndroidInstance":
                    Find(request).ForEach(instance => instance["SessionStatus"] = "disconnected");
                    return new JObject();
                default:
                    throw new ServiceError("InvalidAction.NotFound", "unknown action " + action);
            }
        }

        private JObject Describe(JObject request)
        {
            JToken groups = request["InstanceGroupIds"];
            string saleMode = (string)request["SaleMode"];
            string userId = (string)request["AuthorizedUserId"];
            List<JObject> found = instances.Where(instance =>
                (groups?.HasValues != true || groups.Values<string>().Contains((string)instance["InstanceGroupId"]))
                && (saleMode == null || saleMode == (string)instance["SaleMode"])
                && (userId == null || userId == (string)instance["AuthorizedUserId"])).ToList();
            int start = int.Parse((string)request["NextToken"] ?? "0");
            JObject answer = new JObject { ["InstanceModel"] = new JArray(found.Skip(start).Take(pageSize)), ["TotalCount"] = found.Count };
            if (start + pageSize < found.Count)
            {
                answer["NextToken"] = (start + pageSize).ToString();
            }
            return answer;
        }

        private List<JObject> Find(JObject request)
        {
            string endUserId = (string)request["EndUserId"];
            return request["InstanceIds"].Select(id =>
            {
                JObject instance = instances.FirstOrDefault(i => (string)i["InstanceId"] == (string)id)
                    ?? throw new ServiceError("InvalidInstanceId.NotFound", "no instance " + id);
                if (endUserId != null && endUserId != (string)instance["AuthorizedUserId"])
                {
                    throw new ServiceError("InvalidEndUserId", "instance " + id + " is not " + endUserId + "'s");
                }
                return instance;
            }).ToList();
        }

        private class ServiceError : Exception
        {
            public readonly string Code;

            public ServiceError(string code, string message) : base(message)
            {
                Code = code;
            }
        }
    }
}
