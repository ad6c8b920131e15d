using System;
using System.Collections.Generic;
using System.Linq;
using EdsClientSdk;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CloudApi.Tests
{
    public class EdsClientTests
    {
        private const string Endpoint = "127.0.0.1:18090";

        /// <summary>
        /// Runs once, before the first test. The variable must be set before any request, because
        /// the server refuses calls that have no access key id.
        /// </summary>
        static EdsClientTests()
        {
            Environment.SetEnvironmentVariable("ALIBABA_CLOUD_ACCESS_KEY_ID", "test-id");
            new EdsAicServer.Server(Endpoint, 2).Start();
        }

        public EdsClientTests()
        {
            EdsClient.InitClient(Endpoint);
        }

        /// <summary>
        /// Fails the test, using the response text as the message, when the call did not succeed.
        /// Otherwise it parses that text as JSON.
        /// </summary>
        private static JObject Data(EdsClentResponse response)
        {
            Assert.True(response.success, response.data);
            return JObject.Parse(response.data);
        }

        private static List<string> List(params string[] ids)
        {
            return ids.ToList();
        }

        private static string[] Ids(JObject data, string list)
        {
            return data[list].Select(instance => (string)instance["InstanceId"]).ToArray();
        }

        [Fact]
        public void DescribeFiltersAndPages()
        {
            // With pages of two, group ag-01's first page holds two of its three instances and
            // NextToken "2". The second call starts at index 2 and returns the last instance.
            // Because 2 + 2 is not below 3, that page has no token.
            JObject first = Data(EdsClient.DescribeAndroidInstances(List("ag-01"), null, 0, null));
            Assert.Equal(new[] { "acp-01", "acp-02" }, Ids(first, "InstanceModel"));
            Assert.Equal(3, (int)first["TotalCount"]);
            JObject second = Data(EdsClient.DescribeAndroidInstances(List("ag-01"), (string)first["NextToken"], 0, null));
            Assert.Equal(new[] { "acp-03" }, Ids(second, "InstanceModel"));
            Assert.Null(second["NextToken"]);

            // A null group list matches every group, so only the user filter applies here.
            JObject byUser = Data(EdsClient.DescribeAndroidInstances(null, null, 1, "user-a"));
            Assert.Equal(new[] { "acp-01", "acp-04" }, Ids(byUser, "InstanceModel"));
        }

        [Fact]
        public void TicketsForEachInstance()
        {
            JObject data = Data(EdsClient.BatchGetAcpConnectionTicket(List("acp-01", "acp-02"), null));
            Assert.Equal(new[] { "acp-01", "acp-02" }, Ids(data, "InstanceConnectionModels"));
            Assert.All(data["InstanceConnectionModels"], ticket => Assert.False(string.IsNullOrEmpty((string)ticket["Ticket"])));
        }

        [Fact]
        public void DisconnectIsSeenInDescribe()
        {
            Data(EdsClient.DisconnectAndroidInstance(List("acp-05"), "user-b"));
            JObject data = Data(EdsClient.DescribeAndroidInstances(List("ag-02"), null, 0, "user-b"));
            Assert.Equal("disconnected", (string)data["InstanceModel"].Single()["SessionStatus"]);
        }

        [Theory]
        [InlineData("acp-99", null, "InvalidInstanceId.NotFound")]
        [InlineData("acp-01", "user-b", "InvalidEndUserId")]
        public void ServiceRefusalIsReported(string instanceId, string endUserId, string code)
        {
            EdsClentResponse response = EdsClient.BatchGetAcpConnectionTicket(List(instanceId), endUserId);
            Assert.False(response.success);
            Assert.StartsWith(code + ": ", response.data);
        }

        [Fact]
        public void UnreachableEndpointIsReported()
        {
            // Nothing is expected to listen on port 1, so the failure comes from the HTTP
            // transport, not the service.
            EdsClient.InitClient("127.0.0.1:1");
            EdsClentResponse response = EdsClient.DisconnectAndroidInstance(List("acp-01"), null);
            Assert.False(response.success);
            Assert.Contains("HttpRequestException", response.data);
        }
    }
}
