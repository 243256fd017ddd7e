/*
 * Holds a named formula with its display decimals, suffix and note. Eval puts the variables'
 * values into its text, solves it with ExpressionSolver and keeps the result in val, which
 * ToString formats.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace IceCreamCalculator
{
  // a user formula over recipe data names, e.g. "TotalFat / Protein"; evaluated by ExpressionSolver
  public class Formula
  {
    public string name = "";
    public string f = "";
    public int decimals = 2;
    public string suffix = "";
    public string info = "";
    public double val;

    public Formula(string name, string f, int decimals, string suffix, string info)
    {
      this.name = name;
      this.f = f;
      this.decimals = decimals;
      this.suffix = suffix;
      this.info = info;
    }
    public Formula(Formula x) : this(x.name, x.f, x.decimals, x.suffix, x.info)
    {
      val = x.val;
    }
    public override string ToString()
    {
      return val.ToString("F" + decimals, CultureInfo.InvariantCulture) + suffix;
    }
    // replaces the data names (longest first) by their values and solves; expr = the expression solved
    public bool Eval(Dictionary<string, double> vars, out string expr, out string err)
    {
      err = "";
      expr = f;
      // TotalFat is replaced whole before Fat could split it. Each value goes in brackets with up
      // to 15 decimals, so b = -2 turns a-b into a-(-2).
      foreach (var k in vars.Keys.Where(k => k != "").OrderByDescending(k => k.Length))
      {
        if (expr.Contains(k)) expr = expr.Replace(k, "(" + vars[k].ToString("0.###############", CultureInfo.InvariantCulture) + ")");
      }
      try
      {
        string s = expr;
        val = ExpressionSolver.Solve(ref s);
        // Solve leaves what it didn't read in s; any leftover is a syntax error.
        if (s.Trim() != "") throw new Exception(LTF.SyntaxError + " " + s);
        return true;
      }
      catch (Exception e)
      {
        val = 0;
        err = e.Message;
        return false;
      }
    }
  }
}
