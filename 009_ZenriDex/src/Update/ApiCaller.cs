using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace ZenriDex.Update
{
    /// <summary>
    /// Provides a simple way of making GET requests over the web.
    /// </summary>
    internal class ApiCaller
    {
        /// <summary>
        /// Makes a GET request.
        /// </summary>
        /// <typeparam name="TResult">The type of object to deserialize to.</typeparam>
        /// <param name="url">The URI to make a GET request from.</param>
        /// <param name="parameters">The query string parameters of the request.</param>
        /// <returns>The deserialized instance from the response.</returns>
        public TResult Get<TResult>(Uri url, IEnumerable<KeyValuePair<string, string>> parameters)
        {
            // Query replaces any query string already on url, so parameters must carry every query
            // value the request needs.
            var uriBuilder = new UriBuilder(url)
            {
                Query = ListToQuery(parameters).ToString()
            };

            var webRequest = (HttpWebRequest)WebRequest.Create(uriBuilder.Uri);
            webRequest.Accept = "application/json";
            webRequest.Method = "GET";

            using (var responseStream = webRequest.GetResponse().GetResponseStream())
            using (var streamReader = new System.IO.StreamReader(responseStream))
                return JsonConvert.DeserializeObject<TResult>(streamReader.ReadToEnd());
        }

        private StringBuilder ListToQuery(IEnumerable<KeyValuePair<string, string>> list)
        {
            StringBuilder query = new StringBuilder();

            // Pairs with a null or whitespace value are dropped along with their key, so an empty
            // serial sends no serialCode at all. Only values are escaped; keys are appended as
            // given.
            foreach (var kvp in list.Where(kvp => !string.IsNullOrWhiteSpace(kvp.Value)))
                query.AppendFormat("{0}={1}&", kvp.Key, Uri.EscapeDataString(kvp.Value));

            // Drops the trailing '&'. For example, a="x y" and b="" give "a=x%20y".
            if (query.Length > 0)
                query.Remove(query.Length - 1, 1);

            return query;
        }
    }
}
