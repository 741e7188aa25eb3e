/*
 * Runs a TCP file server from a Unity component. Start opens a main listener on port 61000 and a
 * policy listener on 62001, and each has an accept thread that gives every client its own thread.
 * A main-port client sends one framed command, and HandleClient matches it against fixed markers
 * to list, serve or store files under ExtraData and an update folder, check a user against a team
 * list, or keep per-project ID text. Frames carry a 20-byte ASCII header of "Size:" plus a
 * 15-digit length, written by SendDataWithHeader and read by the GetDataDecodedByHeader variants.
 * OnDisable clears the shared connected flag and stops both listeners.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using System.Net;
using System.Threading;
using System.Net.Sockets;
using System.Text;
using System.Linq;
using System.IO;
using System.Security.Cryptography;
using PRIDALIN;

public class TheHandler : MonoBehaviour
{
	TcpListener server;

    TcpListener crossDomainServer;
    /// <summary>
    /// Read by both accept loops on their own threads; set true only after both listeners start,
    /// and set false in OnDisable.
    /// </summary>
    bool connected;

    public static float currentProgressOfGetData;
    /// <summary>
    /// Set once in Start, then shared by every AppendLog call across client threads.
    /// </summary>
    string logFileName = "";

	/// <summary>
	/// Listeners open only when the lower-cased OS user name contains a fixed string. Otherwise
	/// only the log folder and log name are set, and no socket or thread is created.
	/// </summary>
	void Start(){

        DateTime now = System.DateTime.Now;

        if(!Directory.Exists("MegaServerLogs"))
            Directory.CreateDirectory("MegaServerLogs");

        // Day, month and year are joined unpadded with underscores. The name is fixed at start, so
        // a session that runs past midnight keeps writing to the start day's file.
        logFileName = "MegaServerLogs/"+now.Day+"_"+now.Month+"_"+now.Year+".txt";

        if(System.Environment.UserName.ToLower().Contains("valsanix"))
        {
    		server = new TcpListener( IPAddress.Any, 61000);
    		server.Start();

            crossDomainServer = new TcpListener( IPAddress.Any, 62001);
            crossDomainServer.Start();

            // Must be set before the threads start, because their while(connected) test runs
            // before the first accept.
            connected = true;

    		new Thread(new ThreadStart(AcceptClients)).Start();
            new Thread(new ThreadStart(AcceptClientsCrossDomain)).Start();
        }
	}

    /// <summary>
    /// Blocks on each accept and checks the flag only between accepts. It ends when OnDisable's
    /// Stop makes the pending AcceptTcpClient throw.
    /// </summary>
    void AcceptClientsCrossDomain(){
        while(connected){
            TcpClient client = crossDomainServer.AcceptTcpClient();
            new Thread(()=>{ HandleClientCrossDomain(client); }).Start();

            // Waits four seconds after handing off each client, so policy clients are accepted at
            // most once per four seconds.
            Thread.Sleep(4000);
        }
    }

    /// <summary>
    /// Writes crossdomain.xml as raw ASCII, with no header and without reading the request, then
    /// closes. Errors inside the try are swallowed, so the close calls still run.
    /// </summary>
    void HandleClientCrossDomain(TcpClient client){
        NetworkStream stream = client.GetStream();

        try{
            byte[] buffer = new byte[1000];

            string response = PRIDALINFile.ReadAllText("crossdomain.xml");

            stream.Write( Encoding.ASCII.GetBytes(response), 0,  Encoding.ASCII.GetBytes(response).Length );
        }
        catch{}

        stream.Close();
        client.Close();
    }

    /// <summary>
    /// Clearing connected first makes a loop that has just accepted exit at its next check. Stop
    /// then ends any blocked accept. The null checks cover runs where Start opened no listeners.
    /// </summary>
    void OnDisable(){
        connected = false;
        print("Disabled");

        if(server != null)
            server.Stop();
        if(crossDomainServer != null)
            crossDomainServer.Stop();
    }

	/// <summary>
	/// Each client gets a new thread, and the loop pauses half a second before the next accept,
	/// which caps main-port accepts at about two per second.
	/// </summary>
	void AcceptClients(){
		while(connected){
			TcpClient client = server.AcceptTcpClient();
            new Thread(()=>{ HandleClient(client); }).Start();
            Thread.Sleep(500);
		}
	}

    readonly object logLock = new object();

    /// <summary>
    /// Each entry is the remote endpoint, the text, then a dashed separator with no newline after
    /// it, so the next entry's endpoint starts on the separator's line.
    /// </summary>
    void AppendLog(TcpClient client, string data){

        // Clients are handled on their own threads; one append at a time.
        lock(logLock)
            System.IO.File.AppendAllText( logFileName, client.Client.RemoteEndPoint+"\n"+data+"\n---------------------");
    }

	/// <summary>
	/// Reads one framed request and answers it, and some branches read a second message on the same
	/// stream. Branches are tried in order, and the Contains markers match anywhere in the text, so
	/// the first match wins. An exception is written to ServerError.txt, and then the stream and
	/// client are closed.
	/// </summary>
	void HandleClient(TcpClient client){
        
        NetworkStream stream=null ;
        // Root folder for GetUpdateList, GetFiles$ and GetFile$; listed paths are sent relative to
        // it.
        string updatetoDirectory = "/Users/valsanix/Desktop/PRIDALIN Update/";
        // Only the Send_FileToServer branch assigns this. It stays null elsewhere, and the close
        // attempts below absorb that in empty catches.
        FileStream wr = null;
        try{
            stream = client.GetStream();

            // A command arrives as a frame. A 20-byte request without ':' comes back as its own
            // text instead.
            byte[] datar = TheHandler.GetDataDecodedByHeader(stream);
            
            string datarstr = Encoding.ASCII.GetString(datar);
            // Uses exact comparison, unlike the Contains checks below, so any extra character
            // makes this test miss.
            if(datarstr == "AISINIT"){

                byte[] AIInstallpkg = PRIDALINFile.ReadAllBytes( "ExtraData/aisinit.unitypackage" );

                AppendLog(client,"AISINIT Request");
                
                TheHandler.SendDataWithHeader( AIInstallpkg, stream );
            }else if(datarstr == "GetUpdateList"){

                AppendLog(client,"GetUpdateList Request");
                
                // Each line is the path relative to the update root, an asterisk, then the
                // last-write time as local text, e.g. "Data/a.bin*<time>". Paths containing .meta
                // in any case, or containing .DS_Store, are left out.
                string[] filesinUpdateDirectory = Directory.GetFiles( updatetoDirectory, "*.*", SearchOption.AllDirectories  );

                string filenames = "";
                for(int i=0;i<filesinUpdateDirectory.Length;i++)
                    if(!filesinUpdateDirectory[i].ToLower().Contains(".meta") && !filesinUpdateDirectory[i].Contains(".DS_Store"))
                    filenames += filesinUpdateDirectory[i].Replace(updatetoDirectory, "")+"*"+System.IO.File.GetLastWriteTime( filesinUpdateDirectory[i] ).ToString()+"\n";

                TheHandler.SendDataWithHeader( Encoding.ASCII.GetBytes(filenames), stream );
            }else if(datarstr.Contains("GetFiles$")){

                AppendLog(client,"GetFiles Request");

                // Drops the 9-character marker, base64-decodes the rest and splits it into one
                // name per line.
                string[] names = datarstr.Substring(9).DecodeBase64String().Split('\n');
                string namesstring = "";

                // Names of one character or less, such as the empty piece after a trailing
                // newline, are skipped. The reply has one base64 line per remaining name, in
                // request order, and each name is resolved inside the update root.
                for(int i=0;i<names.Length;i++){
                    string s = names[i];
                    if(s.Length > 1)
                    namesstring += Convert.ToBase64String( PRIDALINFile.ReadAllBytes( PathInside( updatetoDirectory, s ) ) ) + "\n";
                }

                TheHandler.SendDataWithHeader(namesstring.GetASCIIBytes(), stream );

            }else if(datarstr.Contains("GetFile$")){

                AppendLog(client,"GetFile Request");

                // Everything after the 8-character marker is the relative name. The file bytes go
                // back unencoded in one frame.
                string filepath = PathInside( updatetoDirectory, datarstr.Substring(8) );

                TheHandler.SendDataWithHeader(PRIDALINFile.ReadAllBytes( filepath ), stream );

            }else if(datarstr.Contains("Send_FileToServer ")){

                AppendLog(client,"Send_FileToServer Request");
                // Expected form is the marker, a name, '$', then a decimal size. The first 18
                // characters, the marker and its space, are cut from the first piece:
                // "Send_FileToServer a.png$2048" writes ExtraData/GotFiles/a.png and expects 2048
                // bytes.
                string[] s = datarstr.Split('$');
                
                string filetowrite = PathInside("ExtraData/GotFiles/", s[0].Substring(18));
                print("getfile "+filetowrite);

                // "Ok" goes out before the body. The body then arrives as raw bytes with no header
                // and is read until the stated size.
                TheHandler.SendDataWithHeader("Ok".GetASCIIBytes(), stream );

                long size = long.Parse(s[1]); 
					
                // Deletes an existing file first, because FileMode.CreateNew fails when the file
                // exists.
                if(System.IO.File.Exists(filetowrite))
                    System.IO.File.Delete(filetowrite);
					
                wr = new FileStream(filetowrite, FileMode.CreateNew);

                int len=0; 

                long datareceived=0;

                // Reads up to 65000 bytes per call. A zero-length read before the size is reached
                // raises EndOfStreamException, which the outer catch logs.
                do{
                    byte[] data1 = new byte[65000]; 
                    len = stream.Read( data1, 0, data1.Length);
                                        
                    if(len>0){ 
                        datareceived+=len;
                        wr.Write( data1, 0, len );
                    }else if(datareceived < size)
                        throw new EndOfStreamException("Connection closed after "+datareceived+" of "+size+" bytes");
						
                    data1=null;

                }while(datareceived < size);

                GC.Collect();

                wr.Close();
                wr.Dispose();

            }else if(datarstr.Contains("Validate$")){

                AppendLog(client,"Validate Request");

                // One name per line. Empty lines are ignored and names are compared
                // case-insensitively.
                string[] teammembersnames = File.ReadAllLines("ExtraData/Unity3dTeam.txt");

                // The text after the first '$' is base64 that decodes to lines, and only the third
                // line is checked. A payload with fewer than three lines throws and reaches the
                // outer catch.
                string[] names = datarstr.Split('$')[1].DecodeBase64String().Split('\n');
                string stringToCheck = names[2];

                bool isUserAuthorized = false;

                for(int i=0;i<teammembersnames.Length;i++)
                    if(teammembersnames[i].Length > 0 && stringToCheck.ToLower() == teammembersnames[i].ToLower())
                    isUserAuthorized = true;

                string toSend ="";
                // The whole decoded payload is appended with a timestamp to the success or the
                // failure log. The client gets "Ok" or "User Unauthorized".
                if(isUserAuthorized){
                    toSend = "Ok";
                    System.IO.File.AppendAllText("ExtraData/RecentlyAuthorized.txt", "\n\n"+System.DateTime.Now.ToString()+"\n"+ datarstr.Split('$')[1].DecodeBase64String());
                }else{
                    toSend = "User Unauthorized";
                    System.IO.File.AppendAllText("ExtraData/RecentlyFailedAttempts.txt", "\n\n"+System.DateTime.Now.ToString()+"\n"+ datarstr.Split('$')[1].DecodeBase64String());
                }

                TheHandler.SendDataWithHeader( Encoding.ASCII.GetBytes(toSend), stream );

            }else if(datarstr.Contains("GetMyFileList")){

                AppendLog(client,"GetMyFileList Request");

                // The sender name is everything after the 13-character marker. Its pending list is
                // ExtraData/Files/<name>.txt, which SendFile fills.
                string senderName = datarstr.Substring(13);
                string senderListFile = PathInside("ExtraData/Files/", senderName+".txt");

                // When a list exists, the reply is "Ok" plus the base64 of the bare file names
                // joined by newlines, followed by a wait for a second frame naming one of them.
                // Otherwise the reply is "No".
                if(File.Exists(senderListFile)){

                    string[] allfiles = File.ReadAllLines(senderListFile);
                    string allfilenames = "";
                    for(int i=0;i<allfiles.Length;i++){
                        allfilenames += Path.GetFileName(allfiles[i]);
                        if(i<allfiles.Length-1)
                        allfilenames += "\n";
                    }

                    allfilenames = "Ok"+allfilenames.EncodeBase64String();
                    TheHandler.SendDataWithHeader(allfilenames.GetASCIIBytes(), stream );

                    // This second round trip must start with "GetMyFile " followed by a name
                    // exactly as listed.
                    string secondReply = TheHandler.GetDataDecodedByHeader(stream).GetASCIIString();
                    if(secondReply.Contains("GetMyFile ")){
                        string fileTosend = secondReply.Substring(10);
                        List<string> pending = allfiles.ToList();
                        // Matches on bare file name, since list lines may include folders. An
                        // unlisted name sends nothing, but the list is still rewritten.
                        int sentIndex = pending.FindIndex(f => Path.GetFileName(f) == fileTosend);
                        if(sentIndex >= 0){
                        TheHandler.SendDataWithHeader(PRIDALINFile.ReadAllBytes(PathInside("ExtraData/Files/", fileTosend)), stream );
                        pending.RemoveAt(sentIndex);
                        }
                        // Only the sent file leaves the list; the list goes once it is empty.
                        if(pending.Count > 0)
                        File.WriteAllLines(senderListFile, pending);
                        else
                        File.Delete(senderListFile);
                    }
                }else{
                    TheHandler.SendDataWithHeader("No".GetASCIIBytes(), stream );
                }

            }else if(datarstr.Contains("SendFile")){

                AppendLog(client,"SendFile Request");

                // Fixed layout: the 8-character marker, a 13-character target name, then the file
                // name. Shorter requests throw in Substring.
                string targetName = datarstr.Substring(8,13);
                string fileName = datarstr.Substring(21);
                string fileTarget = PathInside("ExtraData/Files/", fileName);
                string targetListFile = PathInside("ExtraData/Files/", targetName+".txt");
                // After "Ok" the body comes as a second frame. It is stored under ExtraData/Files,
                // and its name is appended to the target's list, which GetMyFileList later drains.
                TheHandler.SendDataWithHeader("Ok".GetASCIIBytes(), stream );
                byte[] filedata = TheHandler.GetDataDecodedByHeader(stream);

                PRIDALINFile.WriteAllBytes(fileTarget, filedata);

                File.AppendAllText(targetListFile, fileName+"\n");

            }else if(datarstr.Contains("WebPlayer ")){

                AppendLog(client,"WebPlayer Request");

                // The build name follows the 10-character marker. The body arrives as a frame
                // after "Ok" and is saved as <name>.unity3d.
                string buildName = datarstr.Substring(10);
                string buildFile = PathInside("ExtraData/WebPlayerBuilds/", buildName+".unity3d");
                TheHandler.SendDataWithHeader("Ok".GetASCIIBytes(), stream );
                byte[] filedata = TheHandler.GetDataDecodedByHeader(stream);
                PRIDALINFile.WriteAllBytes(buildFile, filedata );

            }else if(datarstr.Contains("SaveProjectIDs")){

                string pathForIds = "ExtraData/IDs/";
                // The decoded payload is the project name, a U+0001 separator, then the file text.
                // Without a separator, names[1] throws. No reply and no log entry are written for
                // this command.
                string[] names = datarstr.Substring(14).DecodeBase64String().Split('\u0001');

                string projectName = names[0];
                string fileContents = names[1];

                File.WriteAllText( PathInside(pathForIds, projectName+".txt"), fileContents );

            }else if(datarstr.Contains("SyncIDs")){

                string pathForIds = "ExtraData/IDs/";
                string projectName = datarstr.Substring(7).DecodeBase64String();

                string filenameToOpen = PathInside(pathForIds, projectName+".txt");

                string fileContents = "";

                // Replies "negative" when the project file is missing or holds at most one
                // character, and the whole file text otherwise.
                if(!File.Exists(filenameToOpen))
                    fileContents = "negative";
                else{
                    string checkcontents = File.ReadAllText(filenameToOpen);
                    if(checkcontents.Length > 1)
                    fileContents = checkcontents;
                    else
                    fileContents = "negative";
                }

                TheHandler.SendDataWithHeader( Encoding.ASCII.GetBytes(fileContents), stream );

            }else if(datarstr == "GetAPKList"){

                AppendLog(client,"GetAPKList Request");

                // Lists only .apk files directly in ExtraData/APKToInstall. When there are none,
                // nothing is sent and the connection just closes.
                string[] allfiles = Directory.GetFiles("ExtraData/APKToInstall", "*.apk");
                if(allfiles.Length > 0){

                    string allfilenames = "";
                    for(int i=0;i<allfiles.Length;i++){
                        allfilenames += Path.GetFileName(allfiles[i]);
                        if(i<allfiles.Length-1)
                        allfilenames += "\n";
                    }

                    allfilenames = "Ok"+allfilenames.EncodeBase64String();

                    TheHandler.SendDataWithHeader(Encoding.ASCII.GetBytes(allfilenames), stream );

                    string secondReply = Encoding.ASCII.GetString( TheHandler.GetDataDecodedByHeader(stream) );
                    // The second message must contain "GetAPK". The name starts after 7
                    // characters, the marker plus one separator, and is compared with bare file
                    // names.
                    if(secondReply.Contains("GetAPK")){
                        string fileTosend = secondReply.Substring(7);
                        if(allfiles.Length > 0){

                            for(int i=0;i<allfiles.Length;i++){
                                string fname = Path.GetFileName(allfiles[i]);
                                if(fileTosend == fname){
                                    // Each match is logged to ServerLog.txt before its bytes go
                                    // out in one frame. A name with no match sends nothing.
                                    File.AppendAllText("ServerLog.txt", "SendAPK "+fileTosend+"\n");
                                    TheHandler.SendDataWithHeader(PRIDALINFile.ReadAllBytes(allfiles[i]), stream );
                                    
                                }
                            }
                            

                        }
                    }
                }


            }

            // wr is null in every branch but the upload, so this throws there and the empty catch
            // absorbs it.
            try{
				wr.Close();
                wr.Dispose();
            }catch{}

		}catch(Exception e){
            
			try{
                wr.Close();
                wr.Dispose();
            }catch{}
            
            // Error text and stack trace go to ServerError.txt. The client gets no error reply,
            // only the closed connection.
            PRIDALINFile.WriteAllText("ServerError.txt", e.Message + "\n" + e.StackTrace);
		}

        try{
            stream.Close();
            client.Close();
        }catch{}
	}

    /// <summary>
    /// Reads exactly 20 header bytes. "Size:000000000001234" splits on ':' into a length of 1234,
    /// and chunks are then read into a MemoryStream until exactly that many bytes arrive. Header
    /// text with no ':' is not a frame and is returned as the message itself. If that text names
    /// crossdomain.xml, an HTTP 200 response carrying the policy file is written first.
    /// </summary>
    public static byte[] GetDataDecodedByHeader( NetworkStream stream ){

        byte[] data = new byte[20];
        int len=0; 
        do{ 

            // Read may return fewer bytes than asked, hence the loop. A zero return means the peer
            // closed inside the header.
            int got = stream.Read( data, len, data.Length-len);
            if(got==0)
                throw new EndOfStreamException("Connection closed in the header");
            len += got;

        }while(len!=data.Length);

        string _data = Encoding.ASCII.GetString(data);

        if(_data.Split(':').Length==1){

            if(_data.Contains("crossdomain.xml")){
                string respo = "HTTP/1.1 200 OK\n";
                respo += "Content-Type: text/xml\n";
                string policy = PRIDALINFile.ReadAllText("crossdomain.xml");
                respo += "Content-Length: "+Encoding.ASCII.GetByteCount(policy)+"\n\n";
                respo += policy;
          
                stream.Write( Encoding.ASCII.GetBytes(respo), 0,  Encoding.ASCII.GetBytes(respo).Length );
            }

            return Encoding.ASCII.GetBytes(  _data.Split(':')[0] );
        }
        long size = long.Parse(_data.Split(':')[1]);
        long datareceived=0;

        MemoryStream memoryThing = new MemoryStream();
        do{

            byte[] datarec = new byte[65000];

            len = stream.Read( datarec, 0, datarec.Length);
            if(len==0 && datareceived!=size)
                throw new EndOfStreamException("Connection closed after "+datareceived+" of "+size+" bytes");
            
            if(len>0){
                memoryThing.Write( datarec, 0, len );
            }
            datareceived+=len;
            // Sleeps 10 ms per chunk, so a 650000-byte body read in full 65000-byte chunks spends
            // at least 100 ms sleeping.
            Thread.Sleep(10);
        }while(datareceived!=size);

        byte[] received = memoryThing.ToArray();

        memoryThing.Close();
        memoryThing.Dispose();
        

        GC.Collect();

        return received;
    }

    /// <summary>
    /// Same framing as GetDataDecodedByHeader, but unframed header text is returned without any
    /// crossdomain response.
    /// </summary>
    public static byte[] GetDataDecodedByHeaderWithExecption( NetworkStream stream ){

        byte[] data = new byte[20];
        int len=0; 
        do{ 

            int got = stream.Read( data, len, data.Length-len);
            if(got==0)
                throw new EndOfStreamException("Connection closed in the header");
            len += got;

        }while(len!=data.Length);

        string _data = Encoding.ASCII.GetString(data);

        if(_data.Split(':').Length==1){
            return Encoding.ASCII.GetBytes(  _data.Split(':')[0] );
        }
        long size = long.Parse(_data.Split(':')[1]);
        long datareceived=0;

        MemoryStream memoryThing = new MemoryStream();

        do{

            byte[] datarec = new byte[65000];

            len = stream.Read( datarec, 0, datarec.Length);
            if(len==0 && datareceived!=size)
                throw new EndOfStreamException("Connection closed after "+datareceived+" of "+size+" bytes");
            
            if(len>0){
                memoryThing.Write( datarec, 0, len );
            }
            datareceived+=len;
            Thread.Sleep(10);
        }while(datareceived!=size);

        byte[] received = memoryThing.ToArray();

        memoryThing.Close();
        memoryThing.Dispose();
        
        GC.Collect();

        return received;
    }

    /// <summary>
    /// Works like GetDataDecodedByHeader, crossdomain reply included, and also writes progress
    /// through the ref argument: 0 during the header, then received/size before each body read. For
    /// a 100000-byte body it reports 0, then 0.65, and returns without reporting 1.
    /// </summary>
    public static byte[] GetDataDecodedByHeaderProgress( NetworkStream stream , ref float progress){
        
        byte[] data = new byte[20];
        int len=0; 
        do{ 

            int got = stream.Read( data, len, data.Length-len);
            if(got==0)
                throw new EndOfStreamException("Connection closed in the header");
            len += got;
            progress = 0;

        }while(len!=data.Length);

        string _data = Encoding.ASCII.GetString(data);
        if(_data.Split(':').Length==1){
            if(_data.Contains("crossdomain.xml")){
                string respo = "HTTP/1.1 200 OK\n";
                respo += "Content-Type: text/xml\n";
                string policy = PRIDALINFile.ReadAllText("crossdomain.xml");
                respo += "Content-Length: "+Encoding.ASCII.GetByteCount(policy)+"\n\n";
                respo += policy;
          
                stream.Write( Encoding.ASCII.GetBytes(respo), 0,  Encoding.ASCII.GetBytes(respo).Length );
            }
            return Encoding.ASCII.GetBytes(  _data.Split(':')[0] );
        }
        long size = long.Parse(_data.Split(':')[1]);
        long datareceived=0;

        MemoryStream memoryThing = new MemoryStream();
        do{

            progress = (float)((double)datareceived/(double)size);

            byte[] datarec = new byte[65000];

            len = stream.Read( datarec, 0, datarec.Length);
            if(len==0 && datareceived!=size)
                throw new EndOfStreamException("Connection closed after "+datareceived+" of "+size+" bytes");
            
            if(len>0){
                memoryThing.Write( datarec, 0, len );
            }
            datareceived+=len;
            Thread.Sleep(10);
        }while(datareceived!=size);

        byte[] received = memoryThing.ToArray();

        memoryThing.Close();
        memoryThing.Dispose();
        
        GC.Collect();

        return received;
    }


    /// <summary>
    /// The header is "Size:" plus the length padded to 15 digits, so it is always 20 bytes: 1234
    /// bytes gives "Size:000000000001234". Header and body are merged and sent in a single Write.
    /// </summary>
    public static void SendDataWithHeader( byte[] data , NetworkStream stream ){

        string header = "Size:"+data.Length.ToString("D15");
        byte[] headertosend = Encoding.ASCII.GetBytes(header);
        byte[] datatosend = TheHandler.Merge(headertosend, data);


        stream.Write( datatosend , 0 , datatosend.Length );

        GC.Collect();
    }

    /// <summary>
    /// Resolves name against baseDir and throws UnauthorizedAccessException unless the result lies
    /// inside it. The added separator stops a sibling such as ExtraData/FilesX from passing the
    /// prefix test for ExtraData/Files. "../x.txt" resolves outside and throws, and the ordinal
    /// test is case-sensitive.
    /// </summary>
    private static string PathInside(string baseDir, string name)
    {
        string root = Path.GetFullPath(baseDir);
        if(!root.EndsWith(Path.DirectorySeparatorChar.ToString()))
            root += Path.DirectorySeparatorChar;
        string full = Path.GetFullPath(Path.Combine(root, name));
        if(!full.StartsWith(root, StringComparison.Ordinal))
            throw new UnauthorizedAccessException("Path outside of " + baseDir);
        return full;
    }

    /// <summary>
    /// Returns a new array holding array1 followed by array2, which lets a header and body go out
    /// in one Write.
    /// </summary>
    public static byte[] Merge(byte[] array1 ,byte[] array2)
    {
        byte[] ret = new byte[array1.Length + array2.Length];

        array1.CopyTo(ret, 0);
        array2.CopyTo(ret, array1.Length);

        GC.Collect();

        return ret;
    }
    
}
