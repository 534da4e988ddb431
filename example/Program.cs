// The start: does the Norvano VW runtime's part for one request of the screen cwoaucwomain, and no more.
// Arguments: control id, event name, message text.
using System;
using System.Collections;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Xml;
using Norvano.VW.RT.Web.Core;
using Plf.Norvano.WebCallout.Interface;

namespace Norvano_Telsarex_UI.Example
{
    /// <summary>
    /// Runs the screen's hooks once, in the order of one request, and prints what each returns, so
    /// the output shows how the screen answers a single control event.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Builds a request with an in-process session that holds ISManager under "SessionManager", and makes it the current one.
        /// </summary>
        public static void StartRequest(ISessionManager ISManager)
        {
            // The request has an empty query string and the response writes into a StringWriter,
            // so nothing the screen writes to the response reaches the console.
            HttpContext context = new HttpContext(new HttpRequest("cwoaucwomain.aspx", "http://localhost/cwoaucwomain.aspx", ""), new HttpResponse(new StringWriter()));
            // Builds a new session: the id is a fresh GUID in "N" form (32 hex digits, no
            // hyphens), with a 20-minute timeout, cookie based, in-process and not read-only,
            // which the store just below needs.
            HttpSessionStateContainer session = new HttpSessionStateContainer(Guid.NewGuid().ToString("N"), new SessionStateItemCollection(), new HttpStaticObjectsCollection(), 20, true, HttpCookieMode.UseCookies, SessionStateMode.InProc, false);
            // Until the session is attached, context.Session is null and the store below would
            // fail.
            SessionStateUtility.AddHttpSessionStateToContext(context, session);
            context.Session["SessionManager"] = ISManager;
            // This is set last, so code that reads the session through HttpContext.Current finds
            // it already holding the manager; FillMessageObject near the end of Main depends on
            // that.
            HttpContext.Current = context;
        }

        public static int Main(string[] args)
        {
            // Exactly three arguments are required; otherwise the usage goes to stderr and the
            // exit code is 1.
            if (args.Length != 3)
            {
                Console.Error.WriteLine("usage: mono Norvano_Telsarex_UI.Example.exe <control id> <event name> <message text>");
                return 1;
            }
            string sControlID = args[0];
            string sEventName = args[1];
            string sMessageText = args[2];

            // This one manager is both the one in the session and the source of IMsg, so a message
            // posted through the session shows up in the list printed at the end.
            SessionManager objSessionManager = new SessionManager();
            StartRequest(objSessionManager);

            cwoaucwo_.cwoaucwomain objScreen = new cwoaucwo_.cwoaucwomain();
            IIlboCallOut ICallOut = objScreen;
            IILBO IIlbo = objScreen;
            IContext ISMContext = objScreen;
            ISessionManager ISManager = objSessionManager;
            IMessage IMsg = objSessionManager.GetMessageObject();
            IScreenObjectLauncher IHandler = null;
            IDataBroker IDBroker = null;
            Hashtable htContextItems = new Hashtable();

            // The constructor hooks run in the order their names mark: start, view info, controls,
            // end.
            Console.WriteLine("Constructor_Start: " + ICallOut.Constructor_Start(ref htContextItems));
            ICallOut.AddViewInfo_Start(ref htContextItems);
            ICallOut.AddViewInfo_End(ref htContextItems, ref ISManager, ref ISMContext);
            Console.WriteLine("Constructor_After_AddViewInfo: " + ICallOut.Constructor_After_AddViewInfo(ref htContextItems));
            ICallOut.InitializeControls_Start(ref htContextItems);
            ICallOut.InitializeControls_End(ref htContextItems);
            Console.WriteLine("Constructor_After_InitializeControls: " + ICallOut.Constructor_After_InitializeControls(ref htContextItems));
            Console.WriteLine("Constructor_End: " + ICallOut.Constructor_End(ref htContextItems));

            string sDataItemName = "event_name";
            // Sets event_name on link "", instance 1, then reads it back; CallOutTests expects ""
            // from a read even after a set.
            IIlbo.SetDataItem("", sDataItemName, 1, sEventName);
            Console.WriteLine("GetDataItem(\"\", \"" + sDataItemName + "\", 1): \"" + IIlbo.GetDataItem("", sDataItemName, 1) + "\"");

            string sTargetURL;
            string sServiceName = "cwoaucwo_srv";
            bool bServiceResult = true;
            // C# evaluates the + operands left to right, so the call assigns sTargetURL before it
            // is appended to the line.
            Console.WriteLine("PerformTask_Start: " + ICallOut.PerformTask_Start(sControlID, sEventName, "", out sTargetURL, ref htContextItems) + ", sTargetURL = \"" + sTargetURL + "\"");
            Console.WriteLine("ExecuteService_Start: " + ICallOut.ExecuteService_Start(ref sServiceName));
            Console.WriteLine("ExecuteService_End: " + ICallOut.ExecuteService_End(ref sServiceName));
            Console.WriteLine("PerformTask_End: " + ICallOut.PerformTask_End(sControlID, sEventName, "", out sTargetURL, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker, ref bServiceResult) + ", sTargetURL = \"" + sTargetURL + "\"");
            Console.WriteLine("PerformTask: " + IIlbo.PerformTask(sControlID, sEventName, "", out sTargetURL) + ", sTargetURL = \"" + sTargetURL + "\"");

            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.LoadXml("<screen><tab name=\"main\" /></screen>");
            IIlbo.GetScreenData("main", xmlDoc.DocumentElement);
            IIlbo.UpdateScreenData("main", xmlDoc.DocumentElement);
            Console.WriteLine("Screen data: " + xmlDoc.DocumentElement.OuterXml);

            ISMContext.SetContextValue("sEventName", sEventName);
            Console.WriteLine("GetContextValue(\"sEventName\"): " + ISMContext.GetContextValue("sEventName"));

            // FillMessageObject reaches the session's message object through HttpContext.Current,
            // as MessageTests checks, so StartRequest must have run first.
            objScreen.FillMessageObject("cwoaucwomain : PerformTask(sControlID = \"" + sControlID + "\",  sEventName = \"" + sEventName + "\")", "ILBO0009", sMessageText);

            Console.WriteLine("Messages:");
            // The cast holds only because this manager hands back the Message class, which keeps
            // its items in order; any other IMessage would throw InvalidCastException.
            foreach (MessageItem objItem in ((Message)IMsg).Messages)
            {
                Console.WriteLine(objItem.sErrNumber + " | " + objItem.sErrMessage + " | " + objItem.sMethod + " | severity " + objItem.sSeverity);
            }
            return 0;
        }
    }
}
