// Stand-in for the Norvano VW runtime's message object (the maker's host program, not served by any registry):
// it keeps every message it is given, in order, with all five values.
using System.Collections.Generic;

namespace Norvano.VW.RT.Web.Core
{
    public class Message : IMessage
    {
        public readonly List<MessageItem> Messages = new List<MessageItem>();

        public void AddMessage(string sErrNumber, string sErrMessage, string sMethod, string sDetails, string sSeverity)
        {
            Messages.Add(new MessageItem(sErrNumber, sErrMessage, sMethod, sDetails, sSeverity));
        }
    }

    public class MessageItem
    {
        public readonly string sErrNumber;
        public readonly string sErrMessage;
        public readonly string sMethod;
        public readonly string sDetails;
        public readonly string sSeverity;

        public MessageItem(string sErrNumber, string sErrMessage, string sMethod, string sDetails, string sSeverity)
        {
            this.sErrNumber = sErrNumber;
            this.sErrMessage = sErrMessage;
            this.sMethod = sMethod;
            this.sDetails = sDetails;
            this.sSeverity = sSeverity;
        }
    }
}
