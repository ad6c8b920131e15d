// Stand-in for the Alibaba Cloud SDK packages (Tea, AlibabaCloud.TeaUtil, AlibabaCloud.OpenApiClient,
// Aliyun.Credentials, AlibabaCloud.SDK.Eds_aic20230930): only the members that EdsClientSdk.cs calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using AlibabaCloud.OpenApiClient.Models;
using AlibabaCloud.SDK.Eds_aic20230930.Models;
using AlibabaCloud.TeaUtil.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Tea;

namespace Tea
{
    public class TeaException : Exception
    {
        /// <summary>
        /// Only the message is kept here, unlike the real Tea exception, which also exposes the
        /// map's code and data as properties.
        /// </summary>
        public TeaException(IDictionary<string, object> map) : base(Convert.ToString(map["message"]))
        {
        }
    }
}

namespace AlibabaCloud.TeaUtil
{
    public static class Common
    {
        public static string AssertAsString(object value)
        {
            return value as string ?? throw new ArgumentException("not a string");
        }
    }
}

namespace AlibabaCloud.TeaUtil.Models
{
    public class RuntimeOptions
    {
    }
}

namespace Aliyun.Credentials
{
    public class Client
    {
        public string GetAccessKeyId()
        {
            return Environment.GetEnvironmentVariable("ALIBABA_CLOUD_ACCESS_KEY_ID");
        }
    }
}

namespace AlibabaCloud.OpenApiClient.Models
{
    public class Config
    {
        public Aliyun.Credentials.Client Credential { get; set; }
        public string Endpoint { get; set; }
    }
}

namespace AlibabaCloud.SDK.Eds_aic20230930.Models
{
    public class DescribeAndroidInstancesRequest
    {
        public List<string> InstanceGroupIds { get; set; }
        public string NextToken { get; set; }
        public string SaleMode { get; set; }
        public string AuthorizedUserId { get; set; }
    }

    public class DisconnectAndroidInstanceRequest
    {
        public List<string> InstanceIds { get; set; }
        public string EndUserId { get; set; }
    }

    public class BatchGetAcpConnectionTicketRequest : DisconnectAndroidInstanceRequest
    {
    }

    public class Response
    {
        public int StatusCode { get; set; }
        public JObject Body { get; set; }
    }

    public class DescribeAndroidInstancesResponse : Response
    {
    }

    public class DisconnectAndroidInstanceResponse : Response
    {
    }

    public class BatchGetAcpConnectionTicketResponse : Response
    {
    }
}

namespace AlibabaCloud.SDK.Eds_aic20230930
{
    public class Client
    {
        private static readonly HttpClient http = new HttpClient();
        private readonly Config config;

        public Client(Config config)
        {
            this.config = config;
        }

        /// <summary>
        /// The runtime options are ignored in this stub, whereas the real SDK uses them for call
        /// settings such as timeouts and retries.
        /// </summary>
        public DescribeAndroidInstancesResponse DescribeAndroidInstancesWithOptions(DescribeAndroidInstancesRequest request, RuntimeOptions runtime)
        {
            return Call<DescribeAndroidInstancesResponse>("DescribeAndroidInstances", request);
        }

        public DisconnectAndroidInstanceResponse DisconnectAndroidInstance(DisconnectAndroidInstanceRequest request)
        {
            return Call<DisconnectAndroidInstanceResponse>("DisconnectAndroidInstance", request);
        }

        public BatchGetAcpConnectionTicketResponse BatchGetAcpConnectionTicket(BatchGetAcpConnectionTicketRequest request)
        {
            return Call<BatchGetAcpConnectionTicketResponse>("BatchGetAcpConnectionTicket", request);
        }

        private T Call<T>(string action, object request) where T : Response, new()
        {
            HttpRequestMessage message = new HttpRequestMessage(HttpMethod.Post, "http://" + config.Endpoint + "/" + action);
            // Only the access key id is sent, over plain HTTP and with no request signature, while
            // the real SDK signs each request with the credential's secret.
            message.Headers.TryAddWithoutValidation("x-acs-accesskey-id", config.Credential.GetAccessKeyId());
            message.Content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
            HttpResponseMessage answer = http.Send(message);
            JObject body = JObject.Parse(new StreamReader(answer.Content.ReadAsStream()).ReadToEnd());
            if (!answer.IsSuccessStatusCode)
            {
                throw new TeaException(new Dictionary<string, object> { { "message", body["Code"] + ": " + body["Message"] } });
            }
            return new T { StatusCode = (int)answer.StatusCode, Body = body };
        }
    }
}
