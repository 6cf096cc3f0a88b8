/*
 * Builds a form-encoded POST from alternating key and value arguments, sends it from inside the
 * constructor and reads the JSON answer into T before the constructor returns. Any exception on
 * the way, such as a timeout, a status that is not a success or a body that is not valid JSON, is
 * logged and given to onFailure, and then onSuccess is skipped. Otherwise onSuccess gets the
 * parsed answer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.Http;
using System.Text.Json;
using UnityEngine;

namespace JALNEDOR.Json {
    /// <summary>
    /// Posts the key/value pairs as a form to the url and reads the answer into T. The answer goes
    /// to onSuccess and a failure to onFailure; either may be null.
    /// </summary>
    public class JsonController<T> where T : JsonBase {

        /// <summary>
        /// A static field of a generic class is separate for each T, so each answer type gets its
        /// own client, with a 10-second timeout.
        /// </summary>
        static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

        public JsonController(string url, Action<T> onSuccess, Action<string> onFailure, params object[] pairs) {
            var form = new List<KeyValuePair<string, string>>();
            // Items are read in key and value pairs, and a trailing odd item is ignored: five
            // items make two fields. Values use the invariant culture, so 1.5 is sent as "1.5".
            for (int i = 0; i + 1 < pairs.Length; i += 2) {
                form.Add(new KeyValuePair<string, string>(pairs[i].ToString(), Convert.ToString(pairs[i + 1], CultureInfo.InvariantCulture)));
            }
            T answer;
            try {
                var request = new HttpRequestMessage(HttpMethod.Post, url) { Content = new FormUrlEncodedContent(form) };
                // Send is synchronous and blocks the caller until the answer arrives or the
                // timeout hits.
                using (HttpResponseMessage response = client.Send(request)) {
                    response.EnsureSuccessStatusCode();
                    string body = new StreamReader(response.Content.ReadAsStream()).ReadToEnd();
                    // IncludeFields lets public fields of T be filled, not only properties; a body
                    // of "null" gives a null answer.
                    answer = JsonSerializer.Deserialize<T>(body, new JsonSerializerOptions { IncludeFields = true });
                }
            } catch (Exception e) {
                Debug.Log("post to " + url + " failed: " + e.Message);
                if (onFailure != null) {
                    onFailure(e.Message);
                }
                return;
            }
            if (onSuccess != null) {
                // The success callback runs outside the try, so an exception it throws reaches the
                // caller instead of onFailure.
                onSuccess(answer);
            }
        }
    }
}
