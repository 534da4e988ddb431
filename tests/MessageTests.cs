/*
 * Checks that FillMessageObject posts into the message object of the session manager that
 * Program.StartRequest puts in the session, and that it posts nothing when HttpContext.Current is
 * null. xUnit makes a new instance per test, so each test has its own manager and screen.
 */
using System.Web;
using Norvano.VW.RT.Web.Core;
using Norvano_Telsarex_UI.Example;
using Xunit;

namespace Norvano_Telsarex_UI.Tests
{
    // FillMessageObject on a request built as the example builds it.
    public class MessageTests
    {
        private readonly SessionManager objSessionManager = new SessionManager();
        private readonly cwoaucwo_.cwoaucwomain objScreen = new cwoaucwo_.cwoaucwomain();

        [Fact]
        public void MessageGoesToTheSessionsMessageObject()
        {
            Program.StartRequest(objSessionManager);

            objScreen.FillMessageObject("cwoaucwomain : PerformTask()", "ILBO0009", "Work order saved");

            // Assert.Single requires exactly one message; details "" and severity "5" are expected
            // although neither is passed in.
            MessageItem objItem = Assert.Single(((Message)objSessionManager.GetMessageObject()).Messages);
            Assert.Equal("ILBO0009", objItem.sErrNumber);
            Assert.Equal("Work order saved", objItem.sErrMessage);
            Assert.Equal("cwoaucwomain : PerformTask()", objItem.sMethod);
            Assert.Equal("", objItem.sDetails);
            Assert.Equal("5", objItem.sSeverity);
        }

        [Fact]
        public void WithNoRequestNothingIsPostedOrThrown()
        {
            Program.StartRequest(objSessionManager);
            // The session still exists but is unreachable, and any exception from
            // FillMessageObject would fail the test.
            HttpContext.Current = null;

            objScreen.FillMessageObject("cwoaucwomain : PerformTask()", "ILBO0009", "Work order saved");

            Assert.Empty(((Message)objSessionManager.GetMessageObject()).Messages);
        }
    }
}
