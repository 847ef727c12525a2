/*
 * Runs a small HTTP server on the given address and port that streams files from the app's Caches
 * directory. Start creates the listener on a background task and arms an asynchronous accept. Each
 * accept callback re-arms the next accept before serving its own request, so requests keep being
 * taken until Stop closes and clears the shared static listener. A request names its file in the
 * query string; the name is resolved inside the Caches directory, and the file is copied to the
 * response in 1024-byte chunks.
 */
using System;
using System.Net;
using System.Text;
using System.Web;
using System.IO;
using System.Threading.Tasks;
using System.Collections.Specialized;
using Foundation;
using Shared;

namespace com.renveto.on
{
    public class Server
    {
        /// <summary>
        /// Read when Start builds the URL prefix, so a change only affects the next listener
        /// created.
        /// </summary>
        public static int Port=22222;

        private static HttpListener listener;

        internal static void Start(IPAddress ipAddress) {
            Task.Run(() => {
                try
                {
                    // A second Start while a listener exists does nothing, even for a different
                    // address.
                    if (listener == null)
                    {
                        listener = new HttpListener();
                        listener.AuthenticationSchemes = AuthenticationSchemes.Anonymous;
                        string url = string.Format("http://{0}:{1}/",
                            ipAddress.ToString(), Port);
                        listener.Prefixes.Add(url);
                        listener.Start();
                        beginGetContext(listener);
                        RENVETOUtils.WriteLine("音乐服务启动成功!");
                    }
                }
                catch (Exception ex)
                {
                    // A listener that failed to start is dropped, so a later Start tries again.
                    listener?.Close();
                    listener = null;
                    RENVETOUtils.WriteLine("音乐服务启动失败!" + ex.Message);
                }
            });
        }

        internal static void Stop() {

            if (listener != null)
            {
                try
                {
                    listener.Close();
                }
                catch
                {
                    
                }
            }
            listener = null;
            RENVETOUtils.WriteLine("音乐服务停止!");
        }

        static string getTempPath() {
            var paths = NSSearchPath.GetDirectories(NSSearchPathDirectory.CachesDirectory, NSSearchPathDomain.User, true);

            // With no Caches directory this returns an empty string, and resolveCachedFile then
            // resolves names against the root directory.
            if (paths == null || paths.Length == 0)
                return "";
            return paths[0];
        }

        static string resolveCachedFile(string name)
        {
            string basePath = Path.GetFullPath(getTempPath() + "/");
            if (!basePath.EndsWith(Path.DirectorySeparatorChar.ToString(), StringComparison.Ordinal))
                basePath += Path.DirectorySeparatorChar;
            string fullPath = Path.GetFullPath(getTempPath() + "/" + name);
            // Names that resolve outside the Caches directory, such as ../a, give null. The
            // separator appended above stops a sibling such as Caches2 from passing the prefix
            // test.
            if (!fullPath.StartsWith(basePath, StringComparison.Ordinal))
                return null;
            return fullPath;
        }

        static void beginGetContext(HttpListener listener)
        {
            try
            {
                if (listener == null || !listener.IsListening) return;
                listener.BeginGetContext(getContextCallBack, null);
            }
            catch
            {
                // If arming the accept throws, this retries after a short sleep, recursing until
                // it succeeds or the listener stops listening.
                System.Threading.Thread.Sleep(1);
                beginGetContext(listener);
            }
        }

        static void getContextCallBack(IAsyncResult ar)
        {
            // Re-armed first so the next request can be accepted while this one is served. It uses
            // the static listener, so after Stop clears it the chain ends, and EndGetContext
            // throws into the catch.
            beginGetContext(listener);
            HttpListenerContext httpListenerContext;
            try
            {
                httpListenerContext = listener.EndGetContext(ar);
                serveFile(httpListenerContext);
            }
            catch
            {
                return;
            }

        }
        static void serveFile(HttpListenerContext httpListenerContext)
        {
            HttpListenerResponse httpListenerResponse = null;
            try
            {
                httpListenerResponse = httpListenerContext.Response;
                httpListenerResponse.StatusCode = (int)HttpStatusCode.OK;
                httpListenerResponse.ContentEncoding = Encoding.UTF8;
                string rawUrl = httpListenerContext.Request.RawUrl;
                string filename = Path.GetFileName(rawUrl);
                // For a URL such as /?song.mp3, the last segment is ?song.mp3, which parses to the
                // single value song.mp3. The first value is used whatever its key, and a slash
                // inside the query cuts off everything before it.
                NameValueCollection queryStrings = HttpUtility.ParseQueryString(filename);
                if (queryStrings.Count > 0)
                {
                    string filePath = resolveCachedFile(queryStrings[0]);
                    // A missing file still gets status 200 with an empty body.
                    if (filePath != null && File.Exists(filePath))
                    {
                        using (FileStream fsSource = new FileStream(filePath, FileMode.Open, FileAccess.Read))
                        {
                            // Read the source file into a byte array.
                            while (fsSource.CanRead)
                            {
                                byte[] bytes = new byte[1024];
                                int numBytesRead = fsSource.Read(bytes, 0, bytes.Length);
                                if (numBytesRead <= 0) break;
                                httpListenerResponse.OutputStream.Write(bytes, 0, numBytesRead);
                            }
                        }
                    }
                }
                httpListenerResponse.OutputStream.Flush();
            }
            catch
            {
                return;
            }
            finally
            {
                // Each close is attempted separately, so one failure does not skip the others.
                try
                {
                    httpListenerContext.Request.InputStream.Close() ;
                }
                catch
                {
                }
                if (httpListenerResponse != null)
                {
                    try
                    {
                        httpListenerResponse.OutputStream.Close();
                    }
                    catch
                    {
                    }
                    try
                    {
                        httpListenerResponse.Close();
                    }
                    catch
                    {
                    }
                }

            }
        }
    }
}
