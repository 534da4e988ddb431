/*
 * Drives the hooks of IIlboCallOut on the screen object cwoaucwomain, together with the matching
 * IILBO and IContext methods, and pins down the values they hand back. Each Fact follows one or
 * more runtime methods through the Start hook, any middle hooks, the method itself, the End hook
 * and the ErrHdlr hook. The tests expect the hooks to leave things as they find them: every bool
 * hook gives true, the lookup hooks give null, "" or 1, target URLs come back "", and the XML node
 * stays the same object with the same text. Most hooks that return void are checked only by not
 * throwing.
 */
using System;
using System.Collections;
using System.Xml;
using Norvano.VW.RT.Web.Core;
using Plf.Norvano.WebCallout.Interface;
using Xunit;

namespace Norvano_Telsarex_UI.Tests
{
    // Calls the callout class as the Norvano VW runtime does: through IIlboCallOut, IILBO and IContext.
    public class CallOutTests
    {
        /// <summary>
        /// xUnit makes a new instance of the class for each Fact, so every test starts with its own
        /// screen, context table and exception, and no state carries over between tests.
        /// </summary>
        private readonly cwoaucwo_.cwoaucwomain objScreen = new cwoaucwo_.cwoaucwomain();
        private IIlboCallOut CallOut { get { return objScreen; } }
        private IILBO Ilbo { get { return objScreen; } }
        private Hashtable htContextItems = new Hashtable();
        /// <summary>
        /// This exception is passed to every ErrHdlr hook but never thrown; those hooks must accept
        /// it and give back the same value as their Start and End hooks.
        /// </summary>
        private Exception exx = new Exception("runtime error");

        [Fact]
        public void ScreenConstructionGoesOn()
        {
            // The session manager is null here, so the AddViewInfo hooks must not need it.
            ISessionManager ISManager = null;
            IContext ISMContext = objScreen;

            // Each bool constructor hook is required to return true.
            Assert.True(CallOut.Constructor_Start(ref htContextItems));
            CallOut.AddViewInfo_Start(ref htContextItems);
            CallOut.AddViewInfo_After_Context(ref htContextItems, ref ISManager, ref ISMContext);
            CallOut.AddViewInfo_End(ref htContextItems, ref ISManager, ref ISMContext);
            CallOut.AddViewInfo_ErrHdlr(ref htContextItems, ref ISManager, ref ISMContext, ref exx);
            Assert.True(CallOut.Constructor_After_AddViewInfo(ref htContextItems));
            CallOut.InitializeControls_Start(ref htContextItems);
            CallOut.InitializeControls_End(ref htContextItems);
            CallOut.InitializeControls_ErrHdlr(ref htContextItems, ref exx);
            Assert.True(CallOut.Constructor_After_InitializeControls(ref htContextItems));
            Assert.True(CallOut.Constructor_End(ref htContextItems));
            CallOut.ResetControls_Start(ref htContextItems);
            // The runtime method sits between its Start and End hooks, the pattern every Fact
            // follows.
            Ilbo.ResetControls();
            CallOut.ResetControls_End(ref htContextItems);
            CallOut.ResetControls_ErrHdlr(ref htContextItems, ref exx);
        }

        [Fact]
        public void ControlsAndDataItemsLeaveTheRuntimesOwn()
        {
            string sControlID = "btnsave";
            string sLinkID = "hdr";
            string sDataItemName = "wo_no";
            long nInstance = 1;
            string sValue = "WO-1";
            string sVariable = "ouinstance";

            // GetControl and each of its hooks are expected to give null for btnsave.
            Assert.Null(Ilbo.GetControl(sControlID));
            Assert.Null(CallOut.GetControl_Start(ref htContextItems, ref sControlID));
            Assert.Null(CallOut.GetControl_End(ref htContextItems, ref sControlID));
            Assert.Null(CallOut.GetControl_ErrHdlr(ref htContextItems, ref sControlID, ref exx));

            CallOut.SetDataItem_Start(ref sLinkID, ref sDataItemName, ref nInstance, ref sValue, ref htContextItems);
            Ilbo.SetDataItem(sLinkID, sDataItemName, nInstance, sValue);
            CallOut.SetDataItem_End(ref sLinkID, ref sDataItemName, ref nInstance, ref sValue, ref htContextItems);
            CallOut.SetDataItem_ErrHdlr(ref sLinkID, ref sDataItemName, ref nInstance, ref sValue, ref htContextItems, ref exx);

            // The value is still "" although WO-1 was just set: the test expects no stored value
            // back from the screen or from any GetDataItem hook.
            Assert.Equal("", Ilbo.GetDataItem(sLinkID, sDataItemName, nInstance));
            Assert.Equal("", CallOut.GetDataItem_Start(ref sLinkID, ref sDataItemName, ref nInstance, ref htContextItems));
            Assert.Equal("", CallOut.GetDataItem_End(ref sLinkID, ref sDataItemName, ref nInstance, ref htContextItems));
            Assert.Equal("", CallOut.GetDataItem_ErrHdlr(ref sLinkID, ref sDataItemName, ref nInstance, ref htContextItems, ref exx));

            // The instance count is expected to be 1 from the method and from all three hooks.
            Assert.Equal(1, Ilbo.GetDataItemInstances(sLinkID, sDataItemName));
            Assert.Equal(1, CallOut.GetDataItemInstances_Start(ref sLinkID, ref sDataItemName, ref htContextItems));
            Assert.Equal(1, CallOut.GetDataItemInstances_End(ref sLinkID, ref sDataItemName, ref htContextItems));
            Assert.Equal(1, CallOut.GetDataItemInstances_ErrHdlr(ref sLinkID, ref sDataItemName, ref htContextItems, ref exx));

            Assert.Null(Ilbo.GetVariable(sVariable));
            Assert.Null(CallOut.GetVariable(ref sVariable, ref htContextItems));
        }

        [Fact]
        public void TasksGoOnWithNoTargetURL()
        {
            // sTargetURL is an out argument, so each PerformTask call must assign it; it is
            // checked for "" after the start hook, the end hook and PerformTask itself.
            string sTargetURL;
            string sServiceName = "wosrvsave";
            bool bServiceResult = true;
            IContext ISMContext = objScreen;
            ISessionManager ISManager = null;
            // The message object, launcher and data broker are all null, so the PerformTask hooks
            // must not need them.
            IMessage IMsg = null;
            IScreenObjectLauncher IHandler = null;
            IDataBroker IDBroker = null;

            Assert.True(CallOut.PerformTask_Start("btnsave", "click", "", out sTargetURL, ref htContextItems));
            Assert.Equal("", sTargetURL);
            Assert.True(CallOut.PerformTask_After_Context("btnsave", "click", "", out sTargetURL, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker));
            Assert.True(CallOut.PerformTask_Before_ExecuteService("btnsave", "click", "", out sTargetURL, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker));
            Assert.True(CallOut.ExecuteService_Start(ref sServiceName));
            Assert.True(CallOut.ExecuteService_End(ref sServiceName));
            // ExecuteService_ErrHdlr must also give true after an error.
            Assert.True(CallOut.ExecuteService_ErrHdlr(ref sServiceName, ref exx));
            Assert.True(CallOut.PerformTask_After_ExecuteService("btnsave", "click", "", out sTargetURL, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker, ref bServiceResult));
            Assert.True(CallOut.PerformTask_End("btnsave", "click", "", out sTargetURL, ref htContextItems, ref ISMContext, ref ISManager, ref IMsg, ref IHandler, ref IDBroker, ref bServiceResult));
            Assert.Equal("", sTargetURL);
            Assert.True(CallOut.PerformTask_ErrHdlr("btnsave", "click", "", out sTargetURL, ref htContextItems, ref exx));
            Assert.True(Ilbo.PerformTask("btnsave", "click", "", out sTargetURL));
            Assert.Equal("", sTargetURL);

            Assert.True(Ilbo.PreProcess1());
            Assert.True(Ilbo.PreProcess2());
            Assert.True(Ilbo.PreProcess3());
            // && stops at the first false, so the later hooks in a chain are skipped and the
            // failure does not say which hook returned false.
            Assert.True(CallOut.PreProcess1_Start(ref htContextItems) && CallOut.PreProcess1_End(ref htContextItems) && CallOut.PreProcess1_ErrHdlr(ref htContextItems, ref exx));
            Assert.True(CallOut.PreProcess2_Start(ref htContextItems) && CallOut.PreProcess2_After_ExecuteService(ref htContextItems) && CallOut.PreProcess2_End(ref htContextItems) && CallOut.PreProcess2_ErrHdlr(ref htContextItems, ref exx));
            Assert.True(CallOut.PreProcess3_Start(ref htContextItems) && CallOut.PreProcess3_After_ExecuteService(ref htContextItems) && CallOut.PreProcess3_End(ref htContextItems) && CallOut.PreProcess3_ErrHdlr(ref htContextItems, ref exx));
        }

        [Fact]
        public void ScreenDataIsLeftAsItWas()
        {
            XmlDocument xmlDoc = new XmlDocument();
            // sExpected is taken before any hook runs, so the check at the end compares against
            // the untouched text.
            xmlDoc.LoadXml("<screen><tab name=\"main\"><dataitem name=\"wo_no\">WO-1</dataitem></tab></screen>");
            XmlNode nodeScreenInfo = xmlDoc.DocumentElement;
            string sExpected = nodeScreenInfo.OuterXml;
            string sTabName = "main";
            string sTaskName = "wotasksave";

            // nodeScreenInfo goes by ref, so a hook could swap in another node; Assert.Same below
            // checks that none did, and the OuterXml check that none changed its content.
            CallOut.GetScreenData_Start(ref sTabName, ref nodeScreenInfo, ref htContextItems);
            Ilbo.GetScreenData(sTabName, nodeScreenInfo);
            CallOut.GetScreenData_End(ref sTabName, ref nodeScreenInfo, ref htContextItems);
            CallOut.GetScreenData_ErrHdlr(ref sTabName, ref nodeScreenInfo, ref htContextItems, ref exx);
            CallOut.UpdateScreenData_Start(ref sTabName, ref nodeScreenInfo, ref htContextItems);
            CallOut.UpdateScreenData_Inside_SelectCase_TabName(ref sTabName, ref nodeScreenInfo, ref htContextItems);
            Ilbo.UpdateScreenData(sTabName, nodeScreenInfo);
            CallOut.UpdateScreenData_End(ref sTabName, ref nodeScreenInfo, ref htContextItems);
            CallOut.UpdateScreenData_ErrHdlr(ref sTabName, ref nodeScreenInfo, ref htContextItems, ref exx);
            CallOut.GetTaskData_Start(ref sTabName, ref sTaskName, ref nodeScreenInfo);
            Ilbo.GetTaskData(sTabName, sTaskName, nodeScreenInfo);
            CallOut.GetTaskData_End(ref sTabName, ref sTaskName, ref nodeScreenInfo);
            CallOut.GetTaskData_ErrHdlr(ref sTabName, ref sTaskName, ref nodeScreenInfo, ref exx);
            Assert.Same(xmlDoc.DocumentElement, nodeScreenInfo);
            Assert.Equal(sExpected, nodeScreenInfo.OuterXml);

            // The display URL is expected to be "" from the method and from each hook.
            Assert.Equal("", Ilbo.GetDisplayURL(sTabName));
            Assert.Equal("", CallOut.GetDisplayURL_Start(ref sTabName));
            Assert.Equal("", CallOut.GetDisplayURL_End(ref sTabName));
            Assert.Equal("", CallOut.GetDisplayURL_ErrHdlr(ref sTabName, ref exx));
        }

        [Fact]
        public void ContextValuesLeaveTheRuntimesOwn()
        {
            IContext ISMContext = objScreen;
            string sContextName = "ouinstance";
            // The value is held as object because SetContextValue_Start takes an object by ref.
            object sContextValue = "2";

            CallOut.SetContextValue_Start(ref sContextName, ref sContextValue, ref htContextItems);
            ISMContext.SetContextValue(sContextName, sContextValue);
            CallOut.SetContextValue_End(ref sContextName, ref sContextValue, ref htContextItems);
            CallOut.SetContextValue_ErrHdlr(ref sContextName, ref sContextValue, ref htContextItems, ref exx);

            // The Get hooks give null.
            Assert.Null(CallOut.GetContextValue_Start(ref sContextName, ref htContextItems));
            // This expects the boxed bool true, not the "2" set above; Assert.Equal on objects
            // compares with Equals, so a string "True" would fail.
            Assert.Equal(true, ISMContext.GetContextValue(sContextName));
            Assert.Null(CallOut.GetContextValue_End(ref sContextName, ref htContextItems));
            Assert.Null(CallOut.GetContextValue_ErrHdlr(ref sContextName, ref htContextItems, ref exx));
        }
    }
}
