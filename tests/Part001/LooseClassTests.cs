/*
 * Tests the classes that stand apart from the scene toolkit. TheHandler's framed byte protocol
 * runs over real loopback TCP socket pairs, including split headers, headers with no colon, early
 * disconnects and an HTTP cross-domain policy request. The analytics value types (GAEvent,
 * GALevel, GAUserTimer, GAPurchaseItem) are checked for their parameter strings and thrown
 * exceptions, DataEnvelop for its JSON, and SQLiteManager for its per-name wrappers and for
 * lasting through a scene load. Tests that touch the working directory switch to a fresh temp
 * directory and restore the old one in finally. ByteSlices cuts the raw bytes read off a socket.
 */
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text.Json;
using PRIDALIN;
using UnityEngine;
using Xunit;

public class LooseClassTests : Part001Test {

    /// <summary>
    /// After one frame in an empty working directory, the handler's private field "server" is still
    /// null. GetField returns null if that field is renamed, and the chained GetValue then throws
    /// NullReferenceException rather than failing the assertion.
    /// </summary>
    [Fact]
    public void TheHandler_StartsNoServerOffItsOwnAccount() {
        string cwd = Directory.GetCurrentDirectory();
        string temp = Directory.CreateTempSubdirectory("thehandler").FullName;
        Directory.SetCurrentDirectory(temp);
        try {
            TheHandler handler = new GameObject("Handler").AddComponent<TheHandler>();
            EngineHost.Step();
            Assert.Null(typeof(TheHandler).GetField("server", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(handler));
        } finally {
            // The old directory is made current again before the temp one is deleted, so the
            // delete does not remove the process's current directory.
            Directory.SetCurrentDirectory(cwd);
            Directory.Delete(temp, true);
        }
    }

    [Fact]
    public void TheHandler_FramesDataWithA20ByteSizeHeader_OverALoopbackSocketPair() {
        // Port 0 lets the operating system pick a free port, which is read back from LocalEndpoint
        // for the client to connect to.
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        using (TcpClient sender = new TcpClient()) {
            sender.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
            using (TcpClient receiver = listener.AcceptTcpClient()) {
                NetworkStream from = sender.GetStream(), to = receiver.GetStream();

                TheHandler.SendDataWithHeader("GetUpdateList".GetASCIIBytes(), from);
                Assert.Equal("GetUpdateList", TheHandler.GetDataDecodedByHeader(to).GetASCIIString());

                TheHandler.SendDataWithHeader(new byte[] { 1, 2, 3 }, from);
                // The 23 bytes are the 20-byte header "Size:" plus 15 zero-padded digits, followed
                // by the 3 payload bytes. Read may return fewer bytes than asked, so the loop
                // keeps reading until all 23 have arrived.
                byte[] raw = new byte[23];
                int got = 0;
                while (got < raw.Length) {
                    got += to.Read(raw, got, raw.Length - got);
                }
                Assert.Equal("Size:000000000000003", raw.Take(20).GetASCIIString());
                Assert.Equal(new byte[] { 1, 2, 3 }, raw.Take(20, 3));
                // Merge puts the first array's bytes ahead of the second's: {9} and {1, 2} give
                // {9, 1, 2}.
                Assert.Equal(new byte[] { 9, 1, 2 }, TheHandler.Merge(new byte[] { 9 }, new byte[] { 1, 2 }));

                // Base64 encoding and decoding are done by the test around the send and receive;
                // the handler only moves the bytes.
                TheHandler.SendDataWithHeader("Ok".EncodeBase64String().GetASCIIBytes(), from);
                Assert.Equal("Ok", TheHandler.GetDataDecodedByHeaderWithExecption(to).GetASCIIString().DecodeBase64String());
                float progress = -1;
                // The 70000-byte send runs on another task so that the receiver reads at the same
                // time, because a blocking write can stall once the socket buffers fill. progress
                // starts at -1 so the InRange check shows the method wrote a value between 0 and
                // 1.
                System.Threading.Tasks.Task sending = System.Threading.Tasks.Task.Run(() => TheHandler.SendDataWithHeader(new byte[70000], from));
                Assert.Equal(70000, TheHandler.GetDataDecodedByHeaderProgress(to, ref progress).Length);
                sending.Wait();
                Assert.InRange(progress, 0f, 1f);

                // A header that comes in two parts is joined; one with no colon comes back as it is.
                to.ReadTimeout = 5000;
                // Nine header bytes go first and, 100 ms later, the other eleven digits plus "ok":
                // 9 + 11 = 20 header bytes announcing size 2.
                from.Write("Size:0000".GetASCIIBytes(), 0, 9);
                System.Threading.Tasks.Task.Delay(100).ContinueWith(t => from.Write("00000000002ok".GetASCIIBytes(), 0, 13));
                Assert.Equal("ok", TheHandler.GetDataDecodedByHeader(to).GetASCIIString());
                // Forty bytes hold two copies of the 20-character "<policy-file-request". Each
                // call takes exactly one 20-byte header slot, so the plain-exception variant and
                // the progress variant each get one copy.
                from.Write("<policy-file-request<policy-file-request".GetASCIIBytes(), 0, 40);
                Assert.Equal("<policy-file-request", TheHandler.GetDataDecodedByHeaderWithExecption(to).GetASCIIString());
                Assert.Equal("<policy-file-request", TheHandler.GetDataDecodedByHeaderProgress(to, ref progress).GetASCIIString());
                // A sender gone before the announced size is an error, not an endless wait.
                from.Write("Size:000000000000010abc".GetASCIIBytes(), 0, 23);
                sender.Close();
                // The read runs on a task so that a hang shows up as a failed five-second WaitOne.
                // Task.Exception wraps the fault in an AggregateException, so the assertion checks
                // InnerException.
                System.Threading.Tasks.Task<byte[]> reading = System.Threading.Tasks.Task.Run(() => TheHandler.GetDataDecodedByHeader(to));
                Assert.True(((IAsyncResult)reading).AsyncWaitHandle.WaitOne(5000));
                Assert.IsType<EndOfStreamException>(reading.Exception.InnerException);
            }
        }
        listener.Stop();
    }

    [Fact]
    public void TheHandler_AnswersAnHttpRequestForTheCrossDomainPolicy() {
        string cwd = Directory.GetCurrentDirectory();
        string temp = Directory.CreateTempSubdirectory("thehandler").FullName;
        Directory.SetCurrentDirectory(temp);
        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        try {
            File.WriteAllText("crossdomain.xml", "<cross-domain-policy/>");
            using (TcpClient browser = new TcpClient()) {
                browser.Connect(IPAddress.Loopback, ((IPEndPoint)listener.LocalEndpoint).Port);
                using (TcpClient server = listener.AcceptTcpClient()) {
                    // The 31 bytes are the request line plus two newlines. Its first 20 bytes,
                    // "GET /crossdomain.xml", fill the header slot exactly and have no colon, so
                    // they come back unchanged.
                    browser.GetStream().Write("GET /crossdomain.xml HTTP/1.1\n\n".GetASCIIBytes(), 0, 31);
                    Assert.Equal("GET /crossdomain.xml", TheHandler.GetDataDecodedByHeader(server.GetStream()).GetASCIIString());
                    // Closing the server end lets the browser side's ReadToEnd see the end of the
                    // stream. The reply read there was written by the handler itself during the
                    // header read.
                    server.Close();
                    string reply = new StreamReader(browser.GetStream()).ReadToEnd();
                    Assert.StartsWith("HTTP/1.1 200 OK\n", reply);
                    // Content-Length 22 is the length of "<cross-domain-policy/>", the file
                    // written into the temp working directory.
                    Assert.EndsWith("Content-Length: 22\n\n<cross-domain-policy/>", reply);
                }
            }
        } finally {
            listener.Stop();
            Directory.SetCurrentDirectory(cwd);
            Directory.Delete(temp, true);
        }
    }

    [Fact]
    public void Analytics_ParameterStrings() {
        // Event strings take the form 5(category*action[*label])(value). The label is URL-escaped
        // ("a b" becomes "a%20b"), and a value of 0 is still written.
        Assert.Equal("5(Menu*Open)(3)", new GAEvent(new GALevel("Main"), "Menu", "Open", null, 3, false).ToUrlParamString());
        Assert.Equal("5(Menu*Open*a%20b)(0)", new GAEvent(null, "Menu", "Open", "a b", 0, false).ToUrlParamString());
        Assert.Equal("Level%201", new GALevel("Level 1").ToUrlParamString());
        // The 2000 in both parts matches the gap of 2 between the times 10 and 12, multiplied by
        // 1000.
        Assert.Equal("14(90!load*lvl*2000)(90!2000)", new GAUserTimer(null, "lvl", "load", null, 10, 12).ToUrlParamString());
        // The code, the escaped name, the price and the quantity land under separate keys. The
        // utmiva key is present only when the third argument, "Shop" in the next line, is not
        // null.
        Hashtable item = new GAPurchaseItem("coins_1", "Coins pack", null, 0.99m, 2).ToParamHashtable();
        Assert.Equal("coins_1|Coins%20pack|0.99|2|False", item["utmipc"] + "|" + item["utmipn"] + "|" + item["utmipr"] + "|" + item["utmiqt"] + "|" + item.ContainsKey("utmiva"));
        Assert.Equal("Shop", new GAPurchaseItem("a", "b", "Shop", 1, 1).ToParamHashtable()["utmiva"]);
    }

    [Fact]
    public void Analytics_MinusOneLeavesOutTheValue_RequiredPartsAndTimesThrow() {
        // A value of -1 drops the second parenthesised part. A null category, a null level name, a
        // start or end time of 0, and a null item code are each rejected when the string or table
        // is built, not in the constructor.
        Assert.Equal("5(Menu*Open)", new GAEvent(null, "Menu", "Open", null, -1, false).ToUrlParamString());
        Assert.Throws<ArgumentException>(() => new GAEvent(null, null, "Open", null, 1, false).ToUrlParamString());
        Assert.Throws<ArgumentException>(() => new GALevel(null).ToUrlParamString());
        Assert.Throws<ArgumentException>(() => new GAUserTimer(null, "lvl", "load", null, 0, 12).ToUrlParamString());
        Assert.Throws<ArgumentException>(() => new GAUserTimer(null, "lvl", "load", null, 10, 0).ToUrlParamString());
        Assert.Throws<ArgumentNullException>(() => new GAPurchaseItem(null, "b", null, 1, 1).ToParamHashtable());
    }

    [Fact]
    public void DataEnvelop_SerializesItsFields() {
        DataEnvelop envelop = new DataEnvelop();
        envelop.gameID = "zombie";
        envelop.type = DataEnvelop.DataType.ScreenShot.ToString();
        envelop.data = new byte[] { 1, 2 };
        // The byte array comes out of the JSON as a base64 string, which GetBytesFromBase64 turns
        // back into the bytes. The enum is stored as its name.
        JsonElement json = JsonDocument.Parse(envelop.Serialize()).RootElement;
        Assert.Equal("zombie", json.GetProperty("gameID").GetString());
        Assert.Equal("ScreenShot", json.GetProperty("type").GetString());
        Assert.Equal(new byte[] { 1, 2 }, json.GetProperty("data").GetBytesFromBase64());
    }

    [Fact]
    public void SQLiteManager_HandsOutOneWrapperPerName_AndOutlivesSceneLoads() {
        // An object already named "SQLiteManager" is the one Instance adopts, rather than a new
        // one.
        GameObject existing = new GameObject("SQLiteManager");
        SQLiteManager manager = SQLiteManager.Instance;
        Assert.Same(existing, manager.gameObject);
        // Asking twice for one name gives the same wrapper, and different names give different
        // wrappers.
        Assert.Same(manager.GetSQLiteAsync("scores"), manager.GetSQLiteAsync("scores"));
        Assert.NotSame(manager.GetSQLiteAsync("scores"), manager.GetSQLiteAsync("levels"));
        EngineHost.RegisterScene(1, "Next", () => { });
        EngineHost.Step();
        Application.LoadLevel(1);
        EngineHost.Step();
        Assert.Same(manager, SQLiteManager.Instance);
        // This uses UnityEngine.Object's bool conversion, which is false once the object has been
        // destroyed. Together with Assert.Same, it shows that the load of scene 1 neither
        // destroyed the manager nor replaced the instance.
        Assert.True(manager);
    }
}

/// <summary>
/// Slices received byte arrays for the framing test. Array.Copy throws if start plus count runs
/// past the end of the data.
/// </summary>
static class ByteSlices {
    public static byte[] Take(this byte[] data, int count) { return Take(data, 0, count); }
    public static byte[] Take(this byte[] data, int start, int count) {
        byte[] part = new byte[count];
        Array.Copy(data, start, part, 0, count);
        return part;
    }
}
