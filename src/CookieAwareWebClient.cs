/*
 * A WebClient that gives one shared CookieContainer to each HTTP request it creates, so cookies
 * set by one response go out again on later requests from the same client.
 */
using System;
using System.Net;

namespace Lantedex.Utils
{
    public class CookieAwareWebClient : WebClient
    {
        private CookieContainer _container;
        public CookieAwareWebClient()
            : this(new CookieContainer())
        { }

        public CookieAwareWebClient(CookieContainer container)
        {
            CookieContainer = container;
        }
        public CookieContainer CookieContainer
        {
            get { return _container; }
            set { _container = value; }
        }
        protected override WebRequest GetWebRequest(Uri address)
        {
            var req = base.GetWebRequest(address);
            // Requests that are not HTTP, such as file or FTP ones, get no container.
            if (req is HttpWebRequest)
                (req as HttpWebRequest).CookieContainer = CookieContainer;
            return req;
        }
    }
}
