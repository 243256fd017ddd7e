using System.Globalization;
using MoonSharp.Interpreter;

namespace IceCreamCalculator
{
  // Runs the data script (ICEAPI.LUADataScript(), Lua) over a recipe's figures: the table `data` holds each figure's
  // value by name (data["Total fat"]); a value the script changes or adds is shown, marked LUA.
  public class RunScripts
  {
    private readonly List<RecipeData> d;

    public RunScripts(List<RecipeData> d)
    {
      this.d = d;
    }

    /// <summary>
    /// Works on the list given to the constructor and returns that same list, changed in place.
    /// </summary>
    public List<RecipeData> EvalLUA(string script)
    {
      // A blank script returns the figures untouched, without creating an interpreter.
      if (string.IsNullOrWhiteSpace(script))
        return d;
      var lua = new Script(CoreModules.Preset_SoftSandbox);
      var data = new Table(lua);
      foreach (RecipeData r in d)
        data[r.Name] = r.V;
      lua.Globals["data"] = data;
      try
      {
        lua.DoString(script);
      }
      catch (InterpreterException e)
      {
        // On a script error the message is appended as an Error entry and the list is returned
        // unsorted. No value is read back.
        d.Add(new RecipeData(LTF.Error, e.DecoratedMessage ?? e.Message, 0) { LUA = true });
        return d;
      }
      foreach (TablePair p in data.Pairs)
      {
        // Only string keys with number values flow back; anything else the script puts in `data`
        // is ignored.
        if (p.Key.Type != DataType.String || p.Value.Type != DataType.Number)
          continue;
        RecipeData r = d.Find(x => x.Name == p.Key.String);
        // Values the script left equal are skipped, so they are not marked LUA.
        if (r != null && r.V == p.Value.Number)
          continue;
        if (r == null)
          d.Add(r = new RecipeData(p.Key.String, "", 0));
        // keep the unit that follows the number
        string unit = (r.Value1 ?? "").TrimStart('-', '.', '0', '1', '2', '3', '4', '5', '6', '7', '8', '9');
        r.V = p.Value.Number;
        r.Value1 = r.V.ToString("f2", CultureInfo.InvariantCulture) + unit;
        r.LUA = true;
      }
      // Sorted by name so that added entries don't stay at the end.
      d.Sort((a, b) => a.Name.CompareTo(b.Name));
      return d;
    }
  }
}
