/*
 * Downloads a URL's response body as text through one shared HttpClient, cancelling after a
 * timeout and throwing on non-success statuses.
 */
using System;
using System.Net.Http;
using System.Threading;
using System.Threading.Tasks;

namespace IceCreamCalculator
{
    public class HttpHelper
    {
        private static readonly HttpClient _httpClient = new HttpClient();

        public static async Task<string> GetStringAsync(string query, int timeoutMilliseconds = 10000)
        {
            // GetAsync buffers the whole body by default, so this timeout covers the download, not
            // just the headers.
            using var cancellationTokenSource = new CancellationTokenSource(timeoutMilliseconds);
            using var response = await _httpClient.GetAsync(query, cancellationTokenSource.Token);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadAsStringAsync();
        }
    }
}
