/*
 * Sends one request through the named pipe and checks that the server side dispatches it to a
 * wrapper API and returns the result. The client call runs on a worker task because it blocks
 * until the reply arrives, while the test thread acts as the server: create, wait for the
 * connection, receive, dispatch, send.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Selnevel.IJ.Setup.Core.CoreHandlers;
using Selnevel.IJ.Setup.Core.Properties;
using Selnevel.IJ.Setup.Core.Services;
using Selnevel.IJ.Setup.Stubs;
using Xunit;

namespace Core.Tests
{
    public class ApiDispatchTests
    {
        public ApiDispatchTests() => CoreWorld.Use();

        [Fact]
        public void ARequestArrivingOverThePipeRunsTheNamedWrapperApiAndAnswersWithItsResult()
        {
            var wrappers = new object[] { new CnwwapiWrapper() };
            var server = new ProcessCommService(wrappers);
            var api = new ExecuteApiService(wrappers);
            Assert.True(server.CreateServer());
            var request = new Dictionary<string, object> { ["Type"] = "ICnwwapiWrapper", ["API"] = "CnwwapiSetDefaultPrinter", ["Param"] = "Home Photo" };

            // Started on a task so the test thread is free to accept the connection below.
            var client = Task.Run(() => NamedPipeClientHandler.SendDataAndGetResponse(CoreConstants.PipeServerName, request));
            Assert.True(server.WaitConnectionAsync(5000).Result);
            var received = server.ReceiveData();
            Assert.False(server.IsCommEndRequest(received));
            Assert.True(server.SendData(api.ExecuteAPI(received)));

            Assert.True(client.Wait(5000));
            Assert.Equal(true, client.Result["Return"]);
            Assert.Equal("Home Photo", client.Result["Param0"]);
            // Reading the printer back through a separate service shows the dispatched call
            // changed the default.
            Assert.Equal("Home Photo", new DefaultPrinterService(wrappers).GetDefaultPrinter());
        }
    }
}
