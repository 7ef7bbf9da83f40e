// Stand-in for the Pendo SDK's Android binding (product analytics; its service is not reached here):
// a started session is recorded with its visitor, account and their data, so it can be read back.
using System.Collections.Generic;

namespace Sdk.Pendo.IO
{
    public static class Pendo
    {
        public static List<(string VisitorId, string AccountId, IDictionary<string, object> VisitorData, IDictionary<string, object> AccountData)> Sessions { get; } = new();

        public static void StartSession(string visitorId, string accountId, IDictionary<string, object> visitorData, IDictionary<string, object> accountData)
            => Sessions.Add((visitorId, accountId, visitorData, accountData));
    }
}
