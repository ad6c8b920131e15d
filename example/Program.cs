// The library's example: each call of EdsClient on a couple of the stand-in's instances.
using System;
using System.Collections.Generic;
using EdsClientSdk;

// The default matches the default endpoint of EdsAicServer.Server.Main, so both run without
// arguments.
EdsClient.InitClient(args.Length > 0 ? args[0] : "127.0.0.1:8090");
List<string> instanceIds = new List<string> { "acp-01", "acp-02" };
Print("DescribeAndroidInstances", EdsClient.DescribeAndroidInstances(new List<string> { "ag-01" }, null, 1, null));
Print("BatchGetAcpConnectionTicket", EdsClient.BatchGetAcpConnectionTicket(instanceIds, null));
Print("DisconnectAndroidInstance", EdsClient.DisconnectAndroidInstance(instanceIds, null));

static void Print(string call, EdsClentResponse response)
{
    Console.WriteLine(call + ": " + response.success + " " + response.data);
}
