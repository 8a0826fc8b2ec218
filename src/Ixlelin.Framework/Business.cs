using System;

using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
    /// Base of the business logic of a panel
    public class BLogic
    {
        public string ZZLiveBlock { get; set; } = "";
        public StreamContext Trans { get; set; }
        public string ZZLOGON_ID { get; set; } = "";
    }

    /// A rule broken by the data of a field: Logistic is the message code (DataMiss, DataNotFd, DataExist, ...)
    public class LogisticException : Exception
    {
        public string Name { get; private set; }
        public string Logistic { get; private set; }
        public string Refx { get; private set; }

        public LogisticException(string name, string logistic, string refx) : base(name + ": " + logistic + " " + refx)
        {
            Name = name;
            Logistic = logistic;
            Refx = refx;
        }
    }

    public class XEventArgs
    {
        public string UDEF_CODE { get; set; } = "";
        public string Events { get; set; } = "";
        public string STATUS_CODE { get; set; } = "";
        public string Sender { get; set; } = "";
        public int Top { get; set; }
        public VContexts Data { get; set; } = new VContexts();
    }
}
