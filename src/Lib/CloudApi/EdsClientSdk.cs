/*
 * Wraps three calls of the Alibaba Cloud Eds_aic20230930 SDK behind static methods that return a
 * two-field result: listing Android instances, disconnecting instances and fetching ACP connection
 * tickets. InitClient must run first because it builds the single shared SDK client that every
 * other method reads. A call made before InitClient fails inside its try block and comes back as
 * success false with the exception text. Each call method copies only the supplied optional
 * arguments onto a request and sends it. It then turns either the response body or the error into
 * an EdsClentResponse instead of letting exceptions escape.
 */
using System;
using System.Collections.Generic;
using Aliyun.Credentials;
using AlibabaCloud.TeaUtil;
using AlibabaCloud.TeaUtil.Models;
using Tea;
using AlibabaCloud.OpenApiClient;
using AlibabaCloud.OpenApiClient.Models;
using Newtonsoft.Json;

namespace EdsClientSdk
{
    /// <summary>
    /// Result of every EdsClient call; success stays false and data stays null until a call fills
    /// them in.
    /// </summary>
    public class EdsClentResponse
    {
        public bool success { get; set; }
        /// <summary>
        /// Holds the response body serialized to JSON when the SDK call returns, or error text when
        /// it throws, so callers must check success before parsing it as JSON.
        /// </summary>
        public string data { get; set; }
        public EdsClentResponse()
        {
        }
    }

    /// <summary>
    /// The constructor is private and every member that is used is static, so the class is never
    /// instantiated and its only state is the static client field.
    /// </summary>
    public class EdsClient
    {
        /// <summary>
        /// Shared by all calls and replaced by each InitClient call; null until the first one.
        /// </summary>
        private static AlibabaCloud.SDK.Eds_aic20230930.Client client;

        /// <summary>
        /// Private and empty, so no instance can be created from outside, and the endpoint argument
        /// is ignored.
        /// </summary>
        private EdsClient(string endpoint)
        {
        }

        /// <summary>
        /// 初始化客户端
        /// </summary>
        /// <param name="endpoint"></param>
        public static void InitClient(string endpoint)
        {
            // Created with no settings, so credentials come from the library's own default lookup
            // rather than from anything passed in here.
            Aliyun.Credentials.Client credClient = new Aliyun.Credentials.Client();
            // Every later request goes to this endpoint through this client.
            client = new AlibabaCloud.SDK.Eds_aic20230930.Client(new Config
            {
                Credential = credClient,
                Endpoint = endpoint
            });
        }

        /// <summary>
        /// 查询实例信息
        /// </summary>
        /// <param name="instanceGroupIds">实例组id列表</param>
        /// <param name="nextToken"></param>
        /// <param name="saleMode">售卖方式 1-按量付费</param>
        /// <param name="endUserId">终会id，包年包月类型实例：当实例已经完成分配，给定四要素鉴权类型的授权，或者指定云手机服务用户ID类型的授权，该参数要校验和实例对应的终端用户信息是否匹配。其他情况下默认为实例默认终端用户</param>
        /// <returns></returns>
        public static EdsClentResponse DescribeAndroidInstances(List<string> instanceGroupIds, string nextToken, int saleMode, string endUserId)
        {
            // Each argument is copied onto the request only when it carries a value, so unset
            // optional fields stay out of the request.
            AlibabaCloud.SDK.Eds_aic20230930.Models.DescribeAndroidInstancesRequest describeAndroidInstancesRequest = new AlibabaCloud.SDK.Eds_aic20230930.Models.DescribeAndroidInstancesRequest();
            // A null or empty list is treated as no filter rather than as a filter that matches
            // nothing.
            if (instanceGroupIds != null && instanceGroupIds.Count > 0)
            {
                describeAndroidInstancesRequest.InstanceGroupIds = instanceGroupIds;
            }
            if (!string.IsNullOrEmpty(nextToken))
            {
                describeAndroidInstancesRequest.NextToken = nextToken;
            }
            // Only the value 1 is mapped, to "Node"; any other saleMode, for example 0 or 2,
            // leaves SaleMode unset.
            if (saleMode == 1)
            {
                describeAndroidInstancesRequest.SaleMode = "Node";
            }
            if (!string.IsNullOrEmpty(endUserId))
            {
                describeAndroidInstancesRequest.AuthorizedUserId = endUserId;
            }

            // A fresh, empty RuntimeOptions, so no per-call overrides are applied.
            RuntimeOptions runtimeObject = new RuntimeOptions();
            EdsClentResponse edsClentResponse = new EdsClentResponse();
            try
            {
                // Unlike the other two methods, this one uses the WithOptions overload and passes
                // the runtime options above explicitly.
                AlibabaCloud.SDK.Eds_aic20230930.Models.DescribeAndroidInstancesResponse response = client.DescribeAndroidInstancesWithOptions(describeAndroidInstancesRequest, runtimeObject);
                // success is true only for HTTP 200; any other status that returns normally still
                // has its body serialized into data.
                edsClentResponse.success = response.StatusCode == 200;
                edsClentResponse.data = JsonConvert.SerializeObject(response.Body);
            }
            catch (TeaException error)
            {
                // 错误信息
                Console.WriteLine(error.Message);
                // Diagnosis: 具体参见诊断章节
                Console.WriteLine(error.Data["Recommend"]);
                AlibabaCloud.TeaUtil.Common.AssertAsString(error.Message);

                edsClentResponse.success = false;
                edsClentResponse.data = error.Message;
            }
            catch (System.Exception _error)
            {
                // This TeaException only wraps the message for the logging below and is never
                // thrown; data gets the original exception's text instead.
                var error = new TeaException(new Dictionary<string, object>
                {
                    { "message", _error.ToString() }
                });
                Console.WriteLine(_error.ToString());//打印错误信息

                // Diagnosis: 具体参见诊断章节
                Console.WriteLine(error.Data["Recommend"]);
                AlibabaCloud.TeaUtil.Common.AssertAsString(error.Message);

                edsClentResponse.success = false;
                // ToString includes the exception type and stack trace, so data here is longer
                // than the plain message stored by the TeaException branch.
                edsClentResponse.data = _error.ToString();
            }

            // Both catch blocks record the failure in the result instead of rethrowing, so callers
            // get a result object whether or not the call worked.
            return edsClentResponse;
        }

        /// <summary>
        /// 主动释放云手机的连接
        /// </summary>
        /// <param name="instanceIds">实例id列表</param>
        /// <param name="endUserId">终端用户id</param>
        /// <returns></returns>
        public static EdsClentResponse DisconnectAndroidInstance(List<string> instanceIds, string endUserId)
        {
            AlibabaCloud.SDK.Eds_aic20230930.Models.DisconnectAndroidInstanceRequest disconnectAndroidInstanceRequest = new AlibabaCloud.SDK.Eds_aic20230930.Models.DisconnectAndroidInstanceRequest();
            // Same rule as in DescribeAndroidInstances: a null or empty list leaves InstanceIds
            // unset.
            if(instanceIds!=null && instanceIds.Count > 0)
            {
                disconnectAndroidInstanceRequest.InstanceIds = instanceIds;
            }
            if (!string.IsNullOrEmpty(endUserId))
            {
                disconnectAndroidInstanceRequest.EndUserId = endUserId;
            }
            EdsClentResponse edsClentResponse = new EdsClentResponse();
            try
            {
                // Called without runtime options, unlike DescribeAndroidInstances.
                AlibabaCloud.SDK.Eds_aic20230930.Models.DisconnectAndroidInstanceResponse response = client.DisconnectAndroidInstance(disconnectAndroidInstanceRequest);
                edsClentResponse.success = response.StatusCode == 200;
                edsClentResponse.data = JsonConvert.SerializeObject(response.Body);
            }
            catch (TeaException error)
            {
                // 错误信息
                Console.WriteLine(error.Message);
                // Diagnosis: 具体参见诊断章节
                Console.WriteLine(error.Data["Recommend"]);
                AlibabaCloud.TeaUtil.Common.AssertAsString(error.Message);
                edsClentResponse.success = false;
                // A TeaException yields only its message in data, while other exceptions below
                // yield their full ToString text.
                edsClentResponse.data = error.Message;
            }
            catch (System.Exception _error)
            {
                var error = new TeaException(new Dictionary<string, object>
                {
                    { "message", _error.ToString() }
                });
                Console.WriteLine(_error.ToString());//打印错误信息

                // Diagnosis: 具体参见诊断章节
                Console.WriteLine(error.Data["Recommend"]);
                AlibabaCloud.TeaUtil.Common.AssertAsString(error.Message);
                edsClentResponse.success = false;
                edsClentResponse.data = _error.ToString();
            }
            return edsClentResponse;
        }

        /// <summary>
        /// 批量获取ACP连接池票据
        /// </summary>
        /// <param name="instanceIds">实例id</param>
        /// <returns></returns>
        public static EdsClentResponse BatchGetAcpConnectionTicket(List<string> instanceIds,string endUserId)
        {
            AlibabaCloud.SDK.Eds_aic20230930.Models.BatchGetAcpConnectionTicketRequest batchGetAcpConnectionTicketRequest = new AlibabaCloud.SDK.Eds_aic20230930.Models.BatchGetAcpConnectionTicketRequest();
            // Assigned as given, with no null or empty check, so a null list is sent as null,
            // unlike in the other two methods.
            batchGetAcpConnectionTicketRequest.InstanceIds = instanceIds;
            if (!string.IsNullOrEmpty(endUserId))
            {
                batchGetAcpConnectionTicketRequest.EndUserId = endUserId;
            }
            EdsClentResponse edsClentResponse = new EdsClentResponse();
            try
            {
                // Same handling as the other calls: HTTP 200 sets success, and the body is stored
                // as JSON text.
                AlibabaCloud.SDK.Eds_aic20230930.Models.BatchGetAcpConnectionTicketResponse response = client.BatchGetAcpConnectionTicket(batchGetAcpConnectionTicketRequest);
                edsClentResponse.success = response.StatusCode == 200;
                edsClentResponse.data = JsonConvert.SerializeObject(response.Body);
            }
            catch (TeaException error)
            {
                // 错误信息
                Console.WriteLine(error.Message);
                // 诊断地址
                Console.WriteLine(error.Data["Recommend"]);
                AlibabaCloud.TeaUtil.Common.AssertAsString(error.Message);

                edsClentResponse.success = false;
                edsClentResponse.data = error.Message;
            }
            catch (System.Exception _error)
            {
                var error = new TeaException(new Dictionary<string, object>
                {
                    { "message", _error.ToString() }
                });
                Console.WriteLine(_error.ToString());//打印错误信息

                // Diagnosis: 具体参见诊断章节
                Console.WriteLine(error.Data["Recommend"]);
                AlibabaCloud.TeaUtil.Common.AssertAsString(error.Message);

                edsClentResponse.success = false;
                // Failures are reported in the result rather than rethrown, as in the other
                // methods.
                edsClentResponse.data = _error.ToString();
            }
            return edsClentResponse;
        }


    }
}
