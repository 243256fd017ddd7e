using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using IceCreamCalculator;
using Xunit;
using static Dialogs;

// The main window starts on a new data folder with the standard recipe in its grid; a weight typed into the grid recomputes the total and the data panels.
// The recipe tabs' menu, Compare, Compare data, Balance and the data panels' area, on two open recipes.
public class MainWindowTests
{
    /// <summary>
    /// Parameter types are taken from the arguments. A null argument counts as EventArgs, which can
    /// still bind to a handler's object sender.
    /// </summary>
    static object Call(object o, string name, params object[] a) =>
        o.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic, null, a.Select(x => x?.GetType() ?? typeof(EventArgs)).ToArray(), null).Invoke(o, a);

    // the shown main window with two recipes open: the standard one and "Rich", the same with twice the cream (the current one)
    static void WithWindow(Action<ICCForm> test) => Window((form, recipe, grid) =>
    {
        var rich = new Recipe(recipe) { Name = "Rich" };
        // Ingredient 1 is the cream: 200 g becomes 400 g, which makes Rich 1200 g.
        rich.Ingredients[1].Weight *= 2;
        form.OpenRecipe(rich);
        Pump();
        test(form);
        Check();
    });

    static TabControl Tabs(ICCForm f) => F<TabControl>(f, "recipeTabs");
    static Recipe[] Open(ICCForm f) => Tabs(f).TabPages.Cast<TabPage>().Select(p => p.Tag as Recipe).Where(r => r != null).ToArray();
    // a click of the mouse on tab i of the tab strip
    static MouseEventArgs On(ICCForm f, int i, MouseButtons b, int clicks = 1)
    {
        Rectangle r = Tabs(f).GetTabRect(i);
        // The centre of tab i's rectangle, in tab control coordinates.
        return new MouseEventArgs(b, clicks, r.X + r.Width / 2, r.Y + r.Height / 2, 0);
    }
    static Dictionary<string, double> Figures(Recipe r) => r.GetDataDict(false).ToDictionary(d => d.Key, d => d.Value.V);

    // the event `on` (OnMouseDown, OnDoubleClick...) raised on c, as the user's mouse does
    static void Raise(Control c, string on, EventArgs e) =>
        typeof(Control).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null).Invoke(c, new object[] { e });

    // the last shown right-click menu that holds the item (Mono's private list of tool strips)
    static ContextMenuStrip ShownMenu(string item) =>
        ((List<WeakReference>)typeof(ToolStripManager).GetField("toolstrips", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null))
        .Select(w => w.Target).OfType<ContextMenuStrip>().LastOrDefault(c => c.Visible && c.Items.Cast<ToolStripItem>().Any(i => i.Text == item));

    static void Pump()
    {
        // Several rounds, since handlers run by one round can post further messages.
        for (int i = 0; i < 10; i++) Application.DoEvents();
    }

    // the main window started and shown on a new data folder (the first start imports the starter ingredients and opens
    // the standard recipe: 600 g milk, 200 g cream, 40 g milk powder, 140 g sucrose, 15 g dextrose, 3 g and 2 g of stabilizers)
    static void Window(Action<ICCForm, Recipe, DataGridView> job)
    {
        // Kept so the finally block can restore it. Pointing it at the new folder gives the window
        // a new user's settings.
        string config = Environment.GetEnvironmentVariable("XDG_CONFIG_HOME");
        string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", dir); // a new user's settings
        // Without this file the first start has no starter ingredients to import.
        File.Copy(Path.Combine(Path.GetDirectoryName(typeof(ICCForm).Assembly.Location), "StandardIngredients.ice"), Path.Combine(dir, "StandardIngredients.ice"));
        try
        {
            using (var form = new ICCForm())
            {
                // Set before Show, so the window starts on the new folder.
                ICCForm.DataSameAsExe = false;
                ICEAPI.DataFolder = dir;
                ICCForm.DatabaseFile = Path.Combine(dir, "IceCreamCalculator.db"); // none yet: the first start imports the starter ingredients
                form.Show();
                Pump();
                job(form, form.CurrentRecipe, F<DataGridView>(form, "ingredientGrid"));
            }
        }
        finally
        {
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            // Reset so that later code does not keep using this test's folder.
            ICEAPI.DataFolder = null;
        }
    }

    // a value typed into a grid cell and the cell left, as the user does
    static void Type(DataGridView grid, int row, int col, string text)
    {
        grid.Focus();
        grid.CurrentCell = grid.Rows[row].Cells[col];
        grid.BeginEdit(true);
        grid.EditingControl.Text = text;
        // Moving the current cell to another row ends the edit the way leaving the cell does. Row
        // 0 moves to row 1 and any other row moves to row 0.
        grid.CurrentCell = grid.Rows[row == 0 ? 1 : 0].Cells[1];
        Pump();
    }

    /// <summary>
    /// The last row is the rescale row, so the total row is the one above it. It is parsed with the
    /// invariant culture because the grid text uses a dot.
    /// </summary>
    static double Total(DataGridView grid, string column) => double.Parse((string)grid.Rows[grid.Rows.Count - 2].Cells[column].Value, System.Globalization.CultureInfo.InvariantCulture);

    [Fact]
    public void FirstStartShowsTheStandardRecipe_AWeightTypedIntoTheGridRecomputesTheTotalAndPanels()
    {
        Window((form, recipe, grid) =>
        {
            Assert.Equal(LTF.Standard, recipe.Name);
            Assert.Equal(new[] { "Whole milk 3.5%", "Cream 35%", "Skim milk powder", "Sucrose", "Dextrose monohydrate", "Stabilizer (locust bean gum and guar)", "Emulsifier (mono- and diglycerides)" },
                recipe.Ingredients.Select(i => i.NameUntranslated));
            Assert.Equal(recipe.Ingredients.Count + 2, grid.Rows.Count); // the ingredients, the total row and the rescale row
            Assert.Equal("1000.00", F<TextBox>(form, "totalWeightBox").Text);
            DataPanel makes = F<Panel>(form, "panelsArea").Controls.OfType<DataPanel>().Single(p => p.Caption == LTF.Makes);
            string before = makes.DataValue;

            // Cream goes from 200 g to 300 g, so the total becomes 1000 + 100 = 1100.
            Type(grid, 1, 1, "300");

            Assert.Same(recipe, form.CurrentRecipe);
            Assert.Equal(300, recipe.Ingredients[1].Weight, 3);
            Assert.Equal("1100.00", F<TextBox>(form, "totalWeightBox").Text);
            Assert.Equal("1100.00", grid.Rows[grid.Rows.Count - 2].Cells[1].Value);
            Assert.NotEqual(before, makes.DataValue);
        });
    }

    // add-ins shown in the grid: each keeps its own row below the ingredients when the recipe's weight is rescaled
    [Fact]
    public void AddInsShownInTheGridKeepARowEachWhenTheWeightIsRescaled()
    {
        bool shown = ICCForm.ShowAddins;
        Window((form, recipe, grid) =>
        {
            try
            {
                ICCForm.ShowAddins = true;
                // Copies of the database ingredients at 50 g each; the database entries themselves
                // keep their own weights.
                var addIns = new[] { "Sucrose", "Dextrose monohydrate" }.Select(n => new Ingredient(global::A.DataStore.IngredientsById.Values.First(i => i.Name == n)) { Weight = 50 }).ToList();
                recipe.AddIns.AddRange(addIns);
                Call(form, "ForceCalc");
                var weight = F<TextBox>(form, "totalWeightBox");
                weight.Text = "2000";
                // Called directly, as leaving the box after typing does.
                Call(form, "TotalWeightBox_Validated", weight, EventArgs.Empty);
                // The add-ins take the rows right after the ingredients, at Count and Count + 1,
                // in the order they were added.
                Assert.Equal(addIns.Select(i => i.NameMilkFat), new[] { 0, 1 }.Select(j => (string)grid.Rows[recipe.Ingredients.Count + j].Cells[0].Value));
            }
            finally
            {
                ICCForm.ShowAddins = shown;
            }
        });
    }

    // The toolbar's Lock, Sort, Active, Add and POD/PAC buttons, the grid's percentage columns, Ctrl+Z
    [Fact]
    public void Lock_TheLockedWeightStaysWhenAnotherIngredientsPercentageIsTyped()
    {
        Window((form, recipe, grid) =>
        {
            grid.CurrentCell = grid.Rows[1].Cells[0];
            Click(form, "lockButton");
            Assert.True(recipe.Ingredients[1].Locked);
            // With the cream locked at 200 g, typing 50 % for milk gives 500 g of the unchanged
            // 1000 g total.
            Type(grid, 0, 2, "50");
            Assert.Equal(new[] { 500.0, 200.0 }, recipe.Ingredients.Take(2).Select(i => Math.Round(i.Weight, 2)));
            Assert.Equal("1000.00", F<TextBox>(form, "totalWeightBox").Text);
        });
    }

    [Fact]
    public void Sort_OrdersTheRowsByTheIngredientsSortOrder()
    {
        Window((form, recipe, grid) =>
        {
            // Sucrose goes first and cream second; the assertion expects milk and milk powder
            // next, in their old order.
            recipe.Ingredients[3].SortOrder = 1;
            recipe.Ingredients[1].SortOrder = 2;
            Click(form, "sortButton");
            Assert.Equal(new[] { "Sucrose", "Cream 35%", "Whole milk 3.5%", "Skim milk powder" }, recipe.Ingredients.Take(4).Select(i => i.NameUntranslated));
            Assert.Equal("Sucrose", ((Ingredient)grid.Rows[0].Tag).NameUntranslated);
        });
    }

    [Fact]
    public void Active_MarksTheRecipeInactiveInTheDatabaseAndOnTheButton()
    {
        Window((form, recipe, grid) =>
        {
            // The recipe is stored first so the Active button has a database row to change; Load
            // then reads that row back.
            recipe.InsertSQL(false);
            Click(form, "activeButton");
            Assert.Equal(Color.Red, F<Button>(form, "activeButton").ForeColor);
            A.DataStore.Load();
            Assert.False(ICCForm.Recipes[recipe.ID].Active);
        });
    }

    [Fact]
    public void Add_TakesAnIngredientFromTheDatabase()
    {
        Window((form, recipe, grid) =>
        {
            WhenShown<IngredientDatabaseForm>(f => { F<TextBox>(f, "filter").Text = "Water"; f.AcceptButton.PerformClick(); });
            Click(form, "addIngredientButton");
            // The standard recipe's 7 ingredients plus Water.
            Assert.Equal(8, recipe.Ingredients.Count);
            Assert.Contains("Water", recipe.Ingredients.Select(i => i.NameUntranslated));
        });
    }

    [Fact]
    public void PodPlusRaisesPod_PacMinusLowersPac_TheTotalWeightStays()
    {
        Window((form, recipe, grid) =>
        {
            double pod = Total(grid, "PODLink");
            Click(form, "podUpButton");
            // A margin of 1 keeps rounding in the total row from passing as a change.
            Assert.True(Total(grid, "PODLink") > pod + 1);
            double pac = Total(grid, "PACLink");
            Click(form, "pacDownButton");
            Assert.True(Total(grid, "PACLink") < pac - 1);
            Assert.Equal(1000, recipe.Weight(), 6);
        });
    }

    [Fact]
    public void PercentageColumns_WeightOfTheMixAndOfTheFirstIngredient()
    {
        Window((form, recipe, grid) =>
        {
            Assert.Equal("20.000", grid.Rows[1].Cells["WeightP"].Value);
            Assert.Equal("Baker's %", grid.Columns[3].HeaderText);
            // 200 / 600 × 100 = 33.33.
            Assert.Equal("33.33", grid.Rows[1].Cells[3].Value); // 200 g cream of 600 g milk
        });
    }

    // The recipe a tab starts with is the first undo step
    [Fact]
    public void CtrlZAndCtrlYWithNothingToUndoOrRedoDoNothing_CtrlZUndoesTheFirstEdit()
    {
        Window((form, recipe, grid) =>
        {
            var m = typeof(ICCForm).GetMethod("ProcessCmdKey", BindingFlags.Instance | BindingFlags.NonPublic);
            foreach (Keys k in new[] { Keys.Control | Keys.Z, Keys.Control | Keys.Y })
                m.Invoke(form, new object[] { new Message(), k });
            Assert.Same(recipe, form.CurrentRecipe);
            Assert.Equal(1000, recipe.Weight(), 6);

            Type(grid, 0, 1, "700");
            m.Invoke(form, new object[] { new Message(), Keys.Control | Keys.Z });
            // The undo step brings milk back from 700 g to 600 g.
            Assert.Equal(600, form.CurrentRecipe.Ingredients[0].Weight, 6);
        });
    }

    // A right click on a column header opens the grid's menu and keeps the order (Mono sorts on a header's
    // click by any button); a left click sorts the recipe's ingredients
    [Fact]
    public void RightClickOnAHeaderOpensTheMenuWithoutSorting_LeftClickSorts()
    {
        Window((form, recipe, grid) =>
        {
            // This local Press hides the class's Press for the rest of the test.
            ContextMenuStrip Menu() => ShownMenu(LTF.VisibleColumns);
            string[] names = recipe.Ingredients.Select(i => i.Name).ToArray();
            Rectangle header = grid.GetCellDisplayRectangle(grid.Columns["Category"].Index, -1, false);
            void Press(MouseButtons b)
            {
                var e = new MouseEventArgs(b, 1, header.X + header.Width / 2, header.Y + header.Height / 2, 0);
                // Down, click and up, in the order a real click raises them.
                foreach (string on in new[] { "OnMouseDown", "OnMouseClick", "OnMouseUp" })
                    Raise(grid, on, e);
                Pump();
            }

            Press(MouseButtons.Right);
            Assert.NotNull(Menu());
            // Closed so that it does not stay open behind the left click that follows.
            Menu().Close();
            Assert.Equal(names, form.CurrentRecipe.Ingredients.Select(i => i.Name));

            Press(MouseButtons.Left);
            Assert.NotEqual(names, form.CurrentRecipe.Ingredients.Select(i => i.Name));
        });
    }


    // The tab menu: a double click renames the tab, the right-clicked tab's New revision saves its copy as revision 2 of
    // it, and Close all but this closes the others, asking first to save the one that changed (answered No).
    [Fact]
    public void TabMenuRenamesMakesANewRevisionAndClosesTheOtherTabs()
    {
        WithWindow(form =>
        {
            When<InputStringForm>(d => { d.Controls.OfType<TextBox>().First().Text = "Plain"; d.AcceptButton.PerformClick(); });
            Call(form, "RecipeTabs_MouseDoubleClick", Tabs(form), On(form, 0, MouseButtons.Left, 2));
            Assert.Equal(new[] { "Plain", "Rich" }, Open(form).Select(r => r.Name));
            Assert.StartsWith("Plain", Tabs(form).TabPages[0].Text);

            Recipe rich = Open(form)[1];
            // Saved first so the revision has a stored recipe to point back to.
            rich.Save();
            // The right click chooses the tab that the menu's commands act on.
            Call(form, "RecipeTabs_MouseClick", Tabs(form), On(form, 1, MouseButtons.Right));
            Call(form, "NewRevision_Click", null, EventArgs.Empty);
            Recipe revision = Open(form)[2];
            // The revision is numbered 2, and the original recipe's RevisionID points to the
            // revision.
            Assert.Equal(("Rich", 2, revision.ID), (revision.Name, ICCForm.Recipes[revision.ID].Revision, ICCForm.Recipes[rich.ID].RevisionID));
            Assert.NotEqual(rich.ID, revision.ID);

            string asked = null;
            // No closes the changed tab without saving it.
            When<Form>(msg => { asked = F<string>(msg, "msgbox_text"); msg.DialogResult = DialogResult.No; });
            Call(form, "RecipeTabs_MouseClick", Tabs(form), On(form, 2, MouseButtons.Right));
            Call(form, "CloseOtherTabs_Click", null, EventArgs.Empty);
            Assert.Equal(LTF.SaveChangesQ, asked);
            Assert.Equal(new[] { revision }, Open(form));
        });
    }

    // Compare: the recipe picked (here the other tab's) shows its values under the current ones in the data panels and
    // as a second bar beside each of the chart's; unchecked, they are gone.
    [Fact]
    public void CompareShowsTheOtherRecipeBesideTheCurrentOne()
    {
        WithWindow(form =>
        {
            Recipe plain = Open(form)[0];
            var compare = F<CheckBox>(form, "compareCheckBox");
            compare.Checked = true; // the menu of the recipes to compare with opens
            // Called directly in place of picking from the menu the check box opened.
            Call(form, "CompareTo", plain);
            DataPanel pod = F<Panel>(form, "panelsArea").Controls.OfType<DataPanel>().Single(p => p.Caption == LTF.POD);
            Assert.Equal(plain.GetDataDict(false)["POD"].Value1, pod.CompareValue);
            Assert.NotEqual(pod.DataValue, pod.CompareValue);
            var bars = F<List<WindowsFormsApp7.ChartControlItem>>(F<WindowsFormsApp7.ChartControl>(form, "barChart"), "items");
            // Half of the bars belong to the current recipe and the other half to the compared
            // one.
            Assert.Equal(bars.Count / 2, bars.Count(b => b.column == LTF.CurrentRecipe));

            compare.Checked = false;
            Assert.Equal("-", pod.CompareValue);
            Assert.All(bars, b => Assert.Equal(LTF.CurrentRecipe, b.column));
        });
    }

    // Compare data: the radar chart shows the figures of the open recipes, the current one first.
    [Fact]
    public void CompareDataShowsTheOpenRecipesFigures()
    {
        WithWindow(form =>
        {
            string[] shown = null;
            When<RadarChartForm>(d => { shown = F<List<RadarItem>>(F<RadarChart>(d, "radarChart"), "FItems").Select(i => i.Name).ToArray(); d.Close(); });
            Call(form, "CompareData_Click", null, EventArgs.Empty);
            Check();
            Assert.Equal(new[] { "Rich", LTF.Standard }, shown);
        });
    }

    // Balance: a recipe outside the chart's limits comes inside them with its total weight kept; a second press changes
    // nothing more.
    [Fact]
    public void BalanceBringsTheRecipeInsideTheChartAndASecondPressChangesNothing()
    {
        WithWindow(form =>
        {
            Recipe rich = form.CurrentRecipe;
            var chart = (ICCChart)F<ComboBox>(form, "chartComboBox").SelectedItem;
            // A figure counts as inside when CheckRange gives 0 or more.
            bool Inside() => chart.Data.All(d => d.CheckRange(Figures(rich)[d.DataName], 1) >= 0);
            double total = rich.Weight();
            // Twice the cream puts Rich outside the chart's limits at the start.
            Assert.False(Inside());

            Click(form, "balanceButton");
            Assert.True(Inside());
            Assert.Equal(total, rich.Weight(), 6);
            // Rounded weights could differ slightly between presses, so exact equality shows that
            // the second press changed nothing.
            double[] weights = rich.Ingredients.Select(i => i.Weight).ToArray();
            Click(form, "balanceButton");
            Assert.Equal(weights, rich.Ingredients.Select(i => i.Weight));
        });
    }

    // A chart panel added through its editor shows the current tab's figure and follows the tab
    [Fact]
    public void ChartPanelShowsTheCurrentTabsFigures()
    {
        WithWindow(form =>
        {
            Recipe[] open = Open(form);
            ChartPanelData bar = AddChart(form).data.Single();
            // The panel starts on the current tab, Rich.
            Assert.Equal(Figures(open[1])["Butter fat"], bar.Val, 6);

            Tabs(form).SelectedIndex = 0;
            Pump();
            Assert.Equal(Figures(open[0])["Butter fat"], bar.Val, 6);
            Assert.NotEqual(Figures(open[1])["Butter fat"], bar.Val, 6);
        });
    }

    // the figure named picked in the data picker
    static void Pick(SelectDataForm2 d, string name)
    {
        var grid = d.Controls.OfType<DataGridView>().Single();
        grid.ClearSelection();
        grid.Rows.Cast<DataGridViewRow>().First(r => (string)r.Tag == name).Selected = true;
        d.AcceptButton.PerformClick();
    }

    // a chart panel of the butter fat, added from the panels' menu
    static ChartPanel AddChart(ICCForm form)
    {
        When<SelectDataForm2>(d => { Pick(d, "Butter fat"); WhenShown<ChartPanelEditForm>(p => Click(p, "okButton")); });
        Call(form, "AddChart_Click", null, EventArgs.Empty);
        Check();
        return F<Panel>(form, "panelsArea").Controls.OfType<ChartPanel>().Single();
    }

    // After two tab switches a click on a chart panel's chart keeps the program running, and a double click
    // opens the panel's editor on the current tab's figures
    [Fact]
    public void ChartPanelClickedAfterTabSwitchesOpensItsEditor()
    {
        WithWindow(form =>
        {
            Recipe[] open = Open(form);
            Control chart = AddChart(form).Controls[0];
            Tabs(form).SelectedIndex = 0;
            Pump();
            Tabs(form).SelectedIndex = 1;
            Pump();
            // Must not throw after the two switches.
            Raise(chart, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            double shown = 0;
            When<ChartPanelEditForm>(p => { shown = F<ChartPanel>(p, "previewPanel").data.Single().Val; Click(p, "cancelButton"); });
            Raise(chart, "OnDoubleClick", EventArgs.Empty);
            Check();
            Assert.Equal(Figures(open[1])["Butter fat"], shown, 6);
        });
    }

    // Right click on a chart panel > Edit chart opens its editor; a figure added there shows in the panel
    [Fact]
    public void ChartPanelsEditChartAddsAFigureToThePanel()
    {
        WithWindow(form =>
        {
            ChartPanel panel = AddChart(form);
            Raise(panel.Controls[0], "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0));
            Pump();
            ContextMenuStrip menu = ShownMenu(LTF.EditChart);
            When<ChartPanelEditForm>(p => { When<SelectDataForm2>(d => Pick(d, "Sugar")); Click(p, "addButton"); Click(p, "okButton"); });
            menu.Items.Cast<ToolStripItem>().Single(i => i.Text == LTF.EditChart).PerformClick();
            menu.Close();
            Check();
            Assert.Equal(Figures(form.CurrentRecipe)["Sugar"], panel.data[1].Val, 6);
        });
    }

    // The data panels' area: a double click adds the panel of the figure picked; a chart panel dropped at its top left
    // comes first in the arranged panels.
    [Fact]
    public void PanelsAreaAddsAPanelOnADoubleClickAndTakesADroppedChartPanel()
    {
        WithWindow(form =>
        {
            Panel area = F<Panel>(form, "panelsArea");
            When<SelectDataForm2>(d =>
            {
                When<DataPanelEditForm>(p => p.AcceptButton.PerformClick());
                Pick(d, "Sugar");
            });
            Call(form, "PanelsArea_DoubleClick", area, EventArgs.Empty);
            Check();
            Assert.Contains(area.Controls.OfType<DataPanel>(), p => p.DataName == "Sugar");

            var chart = new ChartPanel { Left = -1 };
            Call(form, "AddPanelControl", chart);
            // Before the drop, AddPanelControl has placed the panel somewhere other than the
            // corner.
            Assert.NotEqual(new Point(10, 10), chart.Location);
            Point corner = area.PointToScreen(new Point(1, 1));
            // DragEventArgs takes screen coordinates, hence PointToScreen.
            Call(form, "PanelsArea_DragDrop", area, new DragEventArgs(new DataObject(chart.Name), 0, corner.X, corner.Y, DragDropEffects.Move, DragDropEffects.Move));
            Assert.Equal(new Point(10, 10), chart.Location);
        });
    }
}
