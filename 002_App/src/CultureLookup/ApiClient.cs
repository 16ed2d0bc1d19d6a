/*
 * Thin synchronous JSON client over HttpClient. The constructor turns a host-and-path string plus
 * a port into a base address and a path prefix. The GET, POST, PUT and DELETE helpers block on
 * each request, build the route basePath + "api/" + controller + "/" + action, and deserialize the
 * reply into T. Transport and status failures never throw: each helper returns null and leaves a
 * description in LastError, which it resets at the start of every call. Dispose or the finalizer
 * disposes the HttpClient and nulls it.
 */
using System;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;

namespace CultureLookup
{
    internal sealed class ApiClient
    {
        /// <summary>
        /// The port is always written into the base address, even when it is the scheme's default.
        /// </summary>
        public ApiClient(bool https, string url, int port)
        {
            if (!url.Contains("/"))
            {
                this.baseAddress = (https ? "https" : "http") + "://" + url + ":" + port.ToString();
                this.basePath = "";
            }
            else
            {
                string[] segments = url.Split("/".ToCharArray());
                this.baseAddress = (https ? "https" : "http") + "://";
                this.basePath = "";
                bool isHost = true;
                int index = 0;
                while (index < segments.Length)
                {
                    string segment = segments[index];
                    if (segment.Trim().Length > 0)
                    {
                        if (isHost)
                        {
                            this.baseAddress = this.baseAddress + segment + ":" + port.ToString();
                            isHost = false;
                        }
                        else
                        {
                            if (this.basePath.Trim().Length > 0)
                            {
                                this.basePath += "/";
                            }
                            this.basePath += segment;
                        }
                    }
                    index++;
                }
                // The trailing '/' lets the prefix join straight onto "api/". It is added only
                // when a path exists, so a bare host gives routes starting with "api/".
                if (this.basePath.Trim().Length > 0)
                {
                    this.basePath += "/";
                }
            }

            // Each ApiClient owns its own HttpClient, released only through Dispose or the
            // finalizer.
            httpClient = new System.Net.Http.HttpClient();

            httpClient.BaseAddress = new Uri(baseAddress);
            httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));   //waits for JSON content from server

        }


        #region Dispose Methods

        ~ApiClient()
        {
            this.ReleaseResources(false);
        }

        public void Dispose()
        {
            this.ReleaseResources(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Can run more than once: the null check skips an already released client, and any
        /// exception from Dispose is swallowed. Once the client is null, later requests fail inside
        /// their try blocks and report through LastError instead of throwing.
        /// </summary>
        protected void ReleaseResources(bool disposing)
        {
            this.baseAddress = "";
            if (this.httpClient != null)
            {
                try
                {
                    this.httpClient.Dispose();
                }
                catch
                {
                }
            }
            this.httpClient = null;
        }
        #endregion

        /// <summary>
        /// An id of 0 means no id: ("items", "list") requests basePath + "api/items/list", while id
        /// 5 requests "api/items/list/5". An actual id of 0 therefore cannot be sent this way.
        /// </summary>
        public T GetResource<T>(string controller, string action, int id = 0) where T : class
        {
            this.lastError = "";
            HttpResponseMessage response = null;

            try
            {
                if (id == 0)
                {
                    // Result blocks the calling thread until the request completes. Failures then
                    // arrive wrapped in an outer exception, so the catch also reports up to two
                    // levels of inner exception messages.
                    response = httpClient.GetAsync(basePath + "api/" + controller + "/" + action).Result;
                }
                else
                {
                    response = httpClient.GetAsync(basePath + "api/" + controller + "/" + action + "/" + id.ToString()).Result;
                }
            }
            catch (Exception exception)
            {
                // Every helper uses this message layout, for example "Invoke Http Get Failed:
                // outer [inner] [innermost]", with each bracket present only when that inner
                // exception exists.
                this.lastError = "Invoke Http Get Failed: " + exception.Message;
                if (exception.InnerException != null)
                {
                    this.lastError += " [" + exception.InnerException.Message + "]";
                    if (exception.InnerException.InnerException != null)
                    {
                        this.lastError += " [" + exception.InnerException.InnerException.Message + "]";
                    }
                }
                return default(T);
            }
            try
            {
                // Turns any non-2xx status into an exception so it is reported through the same
                // LastError path.
                response.EnsureSuccessStatusCode();
            }
            catch (Exception exception)
            {
                this.lastError = "Http Response Status Code Returned Not Successful: " + exception.Message;
                if (exception.InnerException != null)
                {
                    this.lastError += " [" + exception.InnerException.Message + "]";
                    if (exception.InnerException.InnerException != null)
                    {
                        this.lastError += " [" + exception.InnerException.InnerException.Message + "]";
                    }
                }
                return default(T);
            }
            // Deserialization sits outside the try blocks, so an exception from it reaches the
            // caller. A body that reads as null is reported as a failed cast.
            T content = response.Content.ReadAsAsync<T>().Result;

            if (content == null)
            {
                this.lastError = "Http Response Content Failed To Cast Target Object Type";
                return default(T);
            }
            return content;
        }

        /// <summary>
        /// Serializes body as JSON and posts it to the action route, which takes no id.
        /// </summary>
        public T PostResource<T, U>(string controller, string action, U body) where T : class where U : class
        {
            this.lastError = "";
            HttpResponseMessage response = null;

            try
            {
                // Buffered, so that the body goes with a Content-Length: Mono's HttpListener can
                // stall reading a chunked request body.
                ObjectContent<U> json = new ObjectContent<U>(body, new JsonMediaTypeFormatter());
                json.LoadIntoBufferAsync().Wait();
                response = httpClient.PostAsync(basePath + "api/" + controller + "/" + action, json).Result;
            }
            catch (Exception exception)
            {
                this.lastError = "Invoke Http Post Failed: " + exception.Message;
                if (exception.InnerException != null)
                {
                    this.lastError += " [" + exception.InnerException.Message + "]";
                    if (exception.InnerException.InnerException != null)
                    {
                        this.lastError += " [" + exception.InnerException.InnerException.Message + "]";
                    }
                }
                return default(T);
            }
            try
            {
                response.EnsureSuccessStatusCode();
            }
            catch (Exception exception)
            {
                this.lastError = "Http Response Status Code Returned Not Successful: " + exception.Message;
                if (exception.InnerException != null)
                {
                    this.lastError += " [" + exception.InnerException.Message + "]";
                    if (exception.InnerException.InnerException != null)
                    {
                        this.lastError += " [" + exception.InnerException.InnerException.Message + "]";
                    }
                }
                return default(T);
            }
            T content = response.Content.ReadAsAsync<T>().Result;

            if (content == null)
            {
                this.lastError = "Http Response Content Failed To Cast Target Object Type";
                return default(T);
            }
            return content;
        }

        /// <summary>
        /// Sends body as JSON through PutAsJsonAsync, without the buffering step that PostResource
        /// uses before sending.
        /// </summary>
        public T PutResource<T, U>(string controller, string action, U body) where T : class where U : class
        {
            this.lastError = "";
            HttpResponseMessage response = null;
            try
            {
                response = httpClient.PutAsJsonAsync<U>(basePath + "api/" + controller + "/" + action, body).Result;
            }
            catch (Exception exception)
            {
                this.lastError = "Invoke Http Put Failed: " + exception.Message;
                if (exception.InnerException != null)
                {
                    this.lastError += " [" + exception.InnerException.Message + "]";
                    if (exception.InnerException.InnerException != null)
                    {
                        this.lastError += " [" + exception.InnerException.InnerException.Message + "]";
                    }
                }
                return default(T);
            }
            try
            {
                response.EnsureSuccessStatusCode();
            }
            catch (Exception exception)
            {
                this.lastError = "Http Response Status Code Returned Not Successful: " + exception.Message;
                if (exception.InnerException != null)
                {
                    this.lastError += " [" + exception.InnerException.Message + "]";
                    if (exception.InnerException.InnerException != null)
                    {
                        this.lastError += " [" + exception.InnerException.InnerException.Message + "]";
                    }
                }
                return default(T);
            }
            T content = response.Content.ReadAsAsync<T>().Result;
            if (content == null)
            {
                this.lastError = "Http Response Content Failed To Cast Target Object Type";
                return default(T);
            }
            return content;
        }

        /// <summary>
        /// Unlike GetResource, the id is always appended, so an id of 0 gives a route ending in
        /// "/0".
        /// </summary>
        public T DeleteResource<T>(string controller, string action, int id) where T : class
        {
            this.lastError = "";
            HttpResponseMessage response = null;
            try
            {
                response = httpClient.DeleteAsync(basePath + "api/" + controller + "/" + action + "/" + id.ToString()).Result;
            }
            catch (Exception exception)
            {
                this.lastError = "Invoke Http Delete Failed: " + exception.Message;
                if (exception.InnerException != null)
                {
                    this.lastError += " [" + exception.InnerException.Message + "]";
                    if (exception.InnerException.InnerException != null)
                    {
                        this.lastError += " [" + exception.InnerException.InnerException.Message + "]";
                    }
                }
                return default(T);
            }
            try
            {
                response.EnsureSuccessStatusCode();
            }
            catch (Exception exception)
            {
                this.lastError = "Http Response Status Code Returned Not Successful: " + exception.Message;
                if (exception.InnerException != null)
                {
                    this.lastError += " [" + exception.InnerException.Message + "]";
                    if (exception.InnerException.InnerException != null)
                    {
                        this.lastError += " [" + exception.InnerException.InnerException.Message + "]";
                    }
                }
                return default(T);
            }
            T content = response.Content.ReadAsAsync<T>().Result;
            if (content == null)
            {
                this.lastError = "Http Response Content Failed To Cast Target Object Type";
                return default(T);
            }
            return content;
        }

        /// <summary>
        /// Empty after a successful call; otherwise it holds the last failure's message, since
        /// every helper clears it on entry.
        /// </summary>
        public string LastError
        {
            get
            {
                return this.lastError;
            }
        }

        private HttpClient httpClient = null;
        private string baseAddress = "";
        /// <summary>
        /// Either empty or ending in '/', as built by the constructor.
        /// </summary>
        private string basePath = "";
        private string lastError = "";
    }
}
