using System.Reflection;
using System.Threading;
using IceCreamCalculator;
using OpenAIServer;
using Xunit;
using static Dialogs;

// The AI jobs through the program's forms, against the OpenAI stand-in (stubs/OpenAIServer) that the
// settings' [OpenAI] ChatURL points at: an ingredient named in the AI form filled into the ingredient editor and saved;
// the nutrition label's AI button; a recipe JSON from the clipboard opened in the main window; a prompt kept in the
// store; the form's own message when no key is set. Dialogs are answered as a user would (Answer).
public class AiTests : IDisposable
{
  readonly OpenAIStandIn server = new OpenAIStandIn("test-key");
  readonly string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");

  // a fresh data folder and database, and a Settings.ini of the test's own with the stand-in's address and key
  public AiTests()
  {
    // A new folder per test keeps database, settings and data files apart between tests and runs.
    string dir = Path.Combine(Path.GetTempPath(), "icc-ai-" + Guid.NewGuid().ToString("N"));
    Directory.CreateDirectory(dir);
    Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir);
    ICEAPI.DataFolder = dir;
    ICCForm.DatabaseFile = Path.Combine(dir, "test.db");
    // The schema is created first so that Load reads an empty database rather than failing on a
    // missing one.
    A.DataStore.CreateSchema(ICCForm.DatabaseFile);
    A.DataStore.Load();
    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DataCalculatorInstruction.txt"), Path.Combine(dir, "DataCalculatorInstruction.txt"));
    SetKey("test-key");
  }

  public void Dispose()
  {
    // The constructor points XDG_CONFIG_HOME at the test folder, so the value read at construction
    // is put back here.
    Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
    server.Dispose();
  }

  void SetKey(string key)
  {
    using (var ini = new IniFile(ICEAPI.SettingsFileName()))
    {
      ini.Write("OpenAI", "ChatURL", server.ChatURL);
      ini.Write("OpenAI", "Key", key);
    }
  }


  // awaits in the forms continue on the thread of the form (Mono's own context posts to the process's first UI thread)
  class Here : SynchronizationContext
  {
    readonly Control c = new Control();
    /// <summary>
    /// Creating the handle here ties BeginInvoke to the thread that builds this context.
    /// </summary>
    public Here() => c.CreateControl();
    public override void Post(SendOrPostCallback d, object state) => c.BeginInvoke(d, state);
  }

  // a on a thread of its own with that context
  static void OnUI(Action a)
  {
    Exception ex = null;
    var t = new Thread(() =>
    {
      // With AutoInstall off, the first control made on this thread does not replace Here with the
      // WinForms context. It is turned back on afterwards.
      WindowsFormsSynchronizationContext.AutoInstall = false;
      SynchronizationContext.SetSynchronizationContext(new Here());
      try { a(); } catch (Exception e) { ex = e; }
      WindowsFormsSynchronizationContext.AutoInstall = true;
    });
    t.SetApartmentState(ApartmentState.STA);
    t.IsBackground = true; // a dialog left unanswered fails the test, not the run
    t.Start();
    // A false Join after 60 s fails the test. An exception from the thread is thrown again on the
    // test thread so xunit reports it.
    Assert.True(t.Join(60000));
    if (ex != null) throw ex;
  }

  // while dialogs run: each form shown since is handed once to act
  static System.Windows.Forms.Timer Answer(Action<Form> act)
  {
    // Forms already open are marked as done, and done.Add is false for a form seen before, so each
    // new form goes to act once.
    var done = new HashSet<Form>(Application.OpenForms.Cast<Form>());
    var t = new System.Windows.Forms.Timer { Interval = 100 };
    t.Tick += (s, e) =>
    {
      // ToList copies the forms first, because act can open or close forms while OpenForms is
      // being walked. BeginInvoke lets the tick return before act runs on the form's own thread.
      foreach (Form f in Application.OpenForms.Cast<Form>().Where(f => f.Visible && done.Add(f)).ToList())
        f.BeginInvoke(new Action(() => act(f)));
    };
    t.Start();
    return t;
  }

  [Fact]
  public void AnIngredientNamedInTheAIFormIsFilledIntoTheEditorAndSaved()
  {
    bool saved = false;
    OnUI(() =>
    {
      // Disposing the timer at the end of the using stops answering once Apply returns.
      using (Answer(f =>
      {
        if (f is EditIngredientForm) Click(f, "aiButton");
        else if (f is IngredientFormNameAIForm) { F<TextBox>(f, "textBoxName").Text = "Pistachio paste"; f.AcceptButton.PerformClick(); }
        else if (f is InputTextForm) { f.DialogResult = DialogResult.OK; Click(Application.OpenForms.OfType<EditIngredientForm>().First(), "okButton"); }
      }))
        saved = EditIngredientForm.Apply(new Ingredient());
    });

    // Reloading checks what reached the database, not what is held in memory.
    A.DataStore.Load();
    Ingredient i = A.DataStore.IngredientsById.Values.Single(x => x.Name == "Pistachio paste");
    Assert.True(saved);
    Assert.True(i.Protein.Val > 0 && i.TotalFat.Val > 0 && i.TotalSugars.Val > 0 && i.PAC.Val > 0);
    // Total solids plus water should add up to 1 to three decimals.
    Assert.Equal(1, i.TotalSolids.Val + i.Water.Val, 3);
    Assert.StartsWith("AI confidence: ", i.Info);
  }

  [Fact]
  public void TheNutritionLabelsAIButtonFillsTheValuesOfAnExistingIngredient()
  {
    var powder = new Ingredient { Name = "Skim milk powder" };
    powder.Protein.Val = 0.35; powder.TotalSugars.Val = 0.52; powder.TotalFat.Val = 0.01;
    Ingredient got = null;
    bool fromAI = false;
    OnUI(() =>
    {
      using (Answer(f =>
      {
        if (f is NutrientForm) Click(f, "aiButton");
        else if (f is IngredientFormNameAIForm) f.AcceptButton.PerformClick();
      }))
        got = NutrientForm.Apply(powder, out fromAI);
    });

    Assert.True(fromAI);
    Assert.Equal(0.35, got.Protein.Val, 6); // the label's values are kept
    Assert.Equal(0.52, got.TotalSugars.Val, 6);
    Assert.True(got.Water.Val > 0 && got.PAC.Val > 0 && got.Lactose.Val > 0);
  }

  [Fact]
  public void ARecipeJsonOnTheClipboardBecomesARecipeInTheMainWindow()
  {
    foreach (string n in new[] { "Whole milk", "Cream 35%", "Sucrose" })
      new Ingredient { Name = n, NameUntranslated = n }.Save();
    ICCForm main = null;
    OnUI(() =>
    {
      main = new ICCForm();
      ICCForm.MainForm = main;
      main.CreateControl();
      // InitRecipeTable is private. It is called directly because the form is never shown.
      main.GetType().GetMethod("InitRecipeTable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
      Clipboard.SetText("{\"Name\": \"Fior di latte\", \"BatchSizeGrams\": 1000, \"Ingredients\": [{\"Name\": \"Whole milk\", \"AmountGrams\": 650}, " +
        "{\"Name\": \"cream 35%\", \"AmountGrams\": 180}, {\"Name\": \"Sucrose\", \"AmountGrams\": 170}], \"Inclusions\": [], \"Instructions\": \"Churn.\"}");
      using (Answer(f =>
      {
        if (f is GPTOnlineRecipe g)
        {
          g.PollingClipboard = true; // as after "Open ChatGPT"; then the user comes back to the window
          typeof(Form).GetMethod("OnActivated", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(g, new object[] { EventArgs.Empty });
        }
        else f.DialogResult = DialogResult.Yes; // "Use this recipe?"
      }))
        if (GPTOnlineRecipe.Apply() is Recipe r) main.OpenRecipe(r); // as the Tools menu does
    });

    Assert.Equal("Fior di latte", main.CurrentRecipe.Name);
    Assert.Equal(new[] { "Whole milk", "Cream 35%", "Sucrose" }, main.CurrentRecipe.Ingredients.Select(i => i.Name));
    // The JSON names "cream 35%", yet "Cream 35%" is expected, so matching ignores case. The
    // weights 650 + 180 + 170 add up to the batch size of 1000.
    Assert.Equal(new[] { 650.0, 180, 170 }, main.CurrentRecipe.Ingredients.Select(i => i.Weight));
  }

  [Fact]
  public void APromptAddedInTheFormIsKeptAfterTheStoreIsReloaded()
  {
    OnUI(() =>
    {
      using (Answer(f =>
      {
        if (f is ManageGPTPromptsForm) { Click(f, "LAdd"); Click(f, "bOK"); }
        else if (f is InputStringForm) { f.Controls.OfType<TextBox>().First().Text = "Make it vegan"; f.AcceptButton.PerformClick(); }
      }))
        ManageGPTPromptsForm.Apply();
    });

    A.DataStore.Load();
    Assert.Equal(new[] { "Make it vegan" }, A.DataStore.GptPrompts);
  }

  [Fact]
  public void WithNoKeySetTheAIFormShowsItsMessage()
  {
    SetKey("");
    string caption = null;
    Ingredient got = new Ingredient();
    OnUI(() =>
    {
      Form ai = null;
      using (Answer(f =>
      {
        if (f is IngredientFormNameAIForm) (ai = f).AcceptButton.PerformClick();
        else { caption = f.Text; f.DialogResult = DialogResult.OK; ai.DialogResult = DialogResult.Cancel; }
      }))
        got = IngredientFormNameAIForm.Apply("Pistachio paste");
    });

    Assert.Null(got);
    Assert.Equal(Translator.AIServiceError, caption);
  }
}
