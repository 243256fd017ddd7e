// Stand-in for the OpenAI chat completions API (POST https://api.openai.com/v1/chat/completions) that
// IceCreamCalculatorOpenAI calls (address from the settings, GPT.OpenAIApiChatURL). An HttpListener on 127.0.0.1:
// a request without the key (Authorization: Bearer <key>) gets 401; a function call (functions/function_call) is
// answered with arguments for every property of the function's schema, the ingredient's composition in g per 100 g
// estimated from its name and taken from the request's nutrition_label where that gives a value; other requests get
// the last user message back. For tries and tests only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

namespace OpenAIServer
{
  public sealed class OpenAIStandIn : IDisposable
  {
    private readonly HttpListener listener = new HttpListener();
    private readonly string key;
    public readonly int Port;

    public OpenAIStandIn(string key)
    {
      this.key = key;
      var probe = new TcpListener(IPAddress.Loopback, 0);
      probe.Start();
      Port = ((IPEndPoint)probe.LocalEndpoint).Port;
      probe.Stop();
      listener.Prefixes.Add("http://127.0.0.1:" + Port + "/");
      listener.Start();
      new Thread(Serve) { IsBackground = true }.Start();
    }

    public string ChatURL => "http://127.0.0.1:" + Port + "/v1/chat/completions";

    public void Dispose() => listener.Close();

    private void Serve()
    {
      try
      {
        while (true)
        {
          HttpListenerContext c = listener.GetContext();
          ThreadPool.QueueUserWorkItem(_ => Answer(c));
        }
      }
      catch (Exception) { }
    }

    private void Answer(HttpListenerContext c)
    {
      int status = 200;
      string body;
      try
      {
        string auth = c.Request.Headers["Authorization"] ?? "";
        if (!auth.StartsWith("Bearer ") || auth.Substring(7).Trim() == "")
          (status, body) = (401, Error("You didn't provide an API key.", "missing_api_key"));
        else if (auth.Substring(7) != key)
          (status, body) = (401, Error("Incorrect API key provided.", "invalid_api_key"));
        else if (c.Request.HttpMethod != "POST" || c.Request.Url.AbsolutePath != "/v1/chat/completions")
          (status, body) = (404, Error("Unknown request.", "unknown_url"));
        else
          using (var r = new StreamReader(c.Request.InputStream, Encoding.UTF8))
          using (JsonDocument req = JsonDocument.Parse(r.ReadToEnd()))
            body = Completion(req.RootElement);
      }
      catch (Exception ex)
      {
        (status, body) = (400, Error(ex.Message, "invalid_request"));
      }
      byte[] b = Encoding.UTF8.GetBytes(body);
      c.Response.StatusCode = status;
      c.Response.ContentType = "application/json";
      c.Response.ContentLength64 = b.Length;
      c.Response.OutputStream.Write(b, 0, b.Length);
      c.Response.Close();
    }

    private static string Error(string message, string code) =>
      JsonSerializer.Serialize(new { error = new { message, type = "invalid_request_error", code } });

    private static string Completion(JsonElement req)
    {
      // Only the last user message counts, and its content must be a plain string. An array of
      // content parts, which OpenAI accepts, throws here, and Answer turns that into a 400.
      string user = req.GetProperty("messages").EnumerateArray().Last(m => m.GetProperty("role").GetString() == "user").GetProperty("content").GetString();
      object message;
      string finish = "function_call";
      // A function_call of "auto" is not an object, so it gets the echo with finish_reason "stop".
      // OpenAI instead lets the model choose whether to call a function.
      if (req.TryGetProperty("function_call", out JsonElement fc) && fc.ValueKind == JsonValueKind.Object)
      {
        string name = fc.GetProperty("name").GetString();
        JsonElement fn = req.GetProperty("functions").EnumerateArray().First(f => f.GetProperty("name").GetString() == name);
        message = new { role = "assistant", content = (string)null, function_call = new { name, arguments = Arguments(fn.GetProperty("parameters"), user) } };
      }
      else
        (message, finish) = (new { role = "assistant", content = user }, "stop");
      // Unlike OpenAI's replies, the reply has a fixed id and no created time or usage counts, and
      // the model name is echoed back without any check that it exists.
      return JsonSerializer.Serialize(new
      {
        id = "chatcmpl-standin", @object = "chat.completion", model = req.GetProperty("model").GetString(),
        choices = new[] { new { index = 0, message, finish_reason = finish } }
      });
    }

    // the schema's properties: numbers from Estimate, strings for confidence and rationale
    private static string Arguments(JsonElement parameters, string user)
    {
      Dictionary<string, double> v;
      string ingredient;
      bool given;
      // The user message must be a JSON object with an ingredient string; otherwise parsing throws
      // and the caller gets a 400, whereas OpenAI takes any text.
      using (JsonDocument d = JsonDocument.Parse(user))
      {
        ingredient = d.RootElement.GetProperty("ingredient").GetString() ?? "";
        var label = new Dictionary<string, double>();
        if (d.RootElement.TryGetProperty("nutrition_label", out JsonElement l) && l.ValueKind == JsonValueKind.Object)
          foreach (JsonProperty p in l.EnumerateObject())
            if (p.Value.ValueKind == JsonValueKind.Number && p.Value.GetDouble() > 0) label[p.Name] = p.Value.GetDouble();
        v = Estimate(ingredient, label);
        given = label.Count > 0;
      }
      var args = new Dictionary<string, object>();
      foreach (JsonProperty p in parameters.GetProperty("properties").EnumerateObject())
      {
        string type = p.Value.GetProperty("type").GetString();
        if (type == "number" || type == "integer")
          args[p.Name] = Math.Round(v.TryGetValue(p.Name, out double x) ? x : 0, 4);
        else if (p.Name == "Confidence")
          args[p.Name] = given ? "high" : "moderate";
        else
          args[p.Name] = "Estimated from the name \"" + ingredient + "\" and the label values given.";
      }
      return JsonSerializer.Serialize(args);
    }

    // a plausible composition (g per 100 g) that depends only on the name; label values (g per 100 g) replace the estimate
    private static Dictionary<string, double> Estimate(string name, Dictionary<string, double> label)
    {
      double H(string part)
      {
        uint h = 2166136261;
        foreach (char ch in name.Trim().ToLowerInvariant() + "/" + part) h = (h ^ ch) * 16777619;
        return (h % 10000) / 10000.0;
      }
      double Get(string k, double est) => label.TryGetValue(k, out double x) ? x : est;
      var v = new Dictionary<string, double>();
      double protein = v["Protein"] = Get("Protein", 1 + 9 * H("protein"));
      double fat = v["TotalFat"] = Get("TotalFat", 1 + 29 * H("fat"));
      double carbs = v["Carbohydrates"] = Get("Carbohydrates", Math.Max(0, Math.Min(2 + 48 * H("carbs"), 95 - protein - fat)));
      v["Ash"] = Get("Ash", 0.2 + 1.3 * H("ash"));
      v["Alcohol"] = Get("Alcohol", 0);
      double sugars = v["TotalSugars"] = Get("TotalSugars", carbs * (0.3 + 0.6 * H("sugars")));
      string[] kinds = { "Sucrose", "Lactose", "Glucose", "Fructose" };
      double[] w = kinds.Select(k => H(k)).ToArray();
      for (int k = 0; k < kinds.Length; k++) v[kinds[k]] = Get(kinds[k], sugars * w[k] / w.Sum());
      v["AddedSugars"] = Get("AddedSugars", v["Sucrose"]);
      v["Fiber"] = Get("Fiber", Math.Max(0, carbs - sugars) * 0.3 * H("fiber"));
      v["Starch"] = Get("Starch", Math.Max(0, carbs - sugars - v["Fiber"]));
      v["SaturatedFat"] = Get("SaturatedFat", fat * (0.3 + 0.4 * H("saturated")));
      v["TransFat"] = Get("TransFat", fat * 0.02 * H("trans"));
      v["ButterFat"] = v["Lactose"] > 0 ? fat * H("butterfat") : 0;
      v["MSNF"] = Math.Min(v["Lactose"] / 0.54, protein + v["Lactose"] + v["Ash"]);
      v["Cholesterol"] = Get("Cholesterol", v["ButterFat"] * 0.003);
      v["Sodium"] = Get("Sodium", 0.01 + 0.19 * H("sodium"));
      v["Salt"] = Get("Salt", v["Sodium"] * 2.5);
      v["Calcium"] = Get("Calcium", 0.01 + 0.14 * H("calcium"));
      v["Iron"] = Get("Iron", 0.0001 + 0.003 * H("iron"));
      v["Potassium"] = Get("Potassium", 0.05 + 0.35 * H("potassium"));
      v["VitaminD"] = Get("VitaminD", 0.000002 * H("vitamind"));
      return v;
    }
  }
}
