// Stand-in for the Norvano VW runtime's session manager (the maker's host program, not served by any registry):
// the object that the ASP.NET session holds under "SessionManager", with the session's one message object.
namespace Norvano.VW.RT.Web.Core
{
    public class SessionManager : ISessionManager
    {
        private readonly Message objMessage = new Message();

        public IMessage GetMessageObject()
        {
            return objMessage;
        }
    }
}
