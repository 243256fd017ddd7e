/*
 * Checks the Python parser's syntax tree, errors and code completion against small scripts held in
 * string literals, plus the outline and class/method combos built from the tree. Load splits a
 * script into lines and hands them to an IronPythonParser without parsing. Parse then calls
 * ReparseText so SyntaxTree is filled. Complete instead leaves reparsing to the completion request
 * through NeedReparse. Names and Errors flatten results for the asserts: member names out of an
 * IListMembers, and the errors of a node and all its descendants.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Veldevik.Editor.Common;
using Veldevik.Editor.IronPython;
using Veldevik.Syntax;
using Veldevik.Syntax.CodeCompletion;
using Veldevik.Syntax.Parsers.Python;
using Xunit;

// The Python parser (Veldevik.Syntax.Parsers.Python) with its semantic model and completion, and the outline of Veldevik.Editor.IronPython.
public class PythonParserTests
{
    private const string Script =
        "class Foo(object):\n" +
        "    def __init__(self, x):\n" +
        "        self.x = x\n" +
        "    def bar(self, y=1):\n" +
        "        return y\n" +
        "    @staticmethod\n" +
        "    def make():\n" +
        "        return Foo(0)\n" +
        "def helper(a):\n" +
        "    return a\n" +
        "f = Foo(1)\n";

    /// <summary>
    /// Only fills Strings and does not parse. Splitting on '\n' leaves an empty last element when
    /// the text ends with a newline.
    /// </summary>
    private static PythonParser Load(string text)
    {
        var lines = new StringList();
        lines.AddRange(text.Split('\n'));
        return new IronPythonParser { Strings = lines };
    }

    private static PythonParser Parse(string text)
    {
        var parser = Load(text);
        parser.ReparseText();
        return parser;
    }

    // Completion at the end of the script's last line, as the editor asks for it (the parser reparses first).
    private static IListMembers Complete(string text, CodeCompletionType type)
    {
        var parser = Load(text);
        // The caret goes at the end of the last line. For Script + "f." that line is "f." at index
        // 11, giving Point(2, 11).
        int line = parser.Strings.Count - 1;
        var e = new CodeCompletionArgs { CompletionType = type, NeedReparse = true };
        // The result comes back through e.Provider rather than a return value. The `as` cast
        // yields null when the provider is not an IListMembers.
        parser.CodeCompletion(parser.Strings[line], null, new Point(parser.Strings[line].Length, line), e);
        return e.Provider as IListMembers;
    }

    /// <summary>
    /// A null provider gives an empty list, because Count then falls back to 0.
    /// </summary>
    private static List<string> Names(IListMembers members) =>
        Enumerable.Range(0, members?.Count ?? 0).Select(i => members[i].Name).ToList();

    /// <summary>
    /// Depth-first: a node's own errors come first, then those of each child in order, recursively.
    /// </summary>
    private static IEnumerable<ISyntaxError> Errors(ISyntaxNode node) =>
        node.Errors.Concat(node.HasChildren ? node.ChildList.SelectMany(Errors) : Enumerable.Empty<ISyntaxError>());

    [Fact]
    public void OutlineShowsClassesWithTheirMethodsAndTopLevelFunctions()
    {
        var tree = new TreeView();
        new CodeExplorer { ExplorerTree = tree }.UpdateExplorer(Parse(Script).SyntaxTree);

        // The filled tree is expected to have one root node whose children are the top-level
        // items. Each node's Tag holds the ISyntaxNode it shows.
        var root = tree.Nodes.Cast<TreeNode>().Single();
        var top = root.Nodes.Cast<TreeNode>().ToDictionary(n => ((ISyntaxNode)n.Tag).Name);
        // The module-level assignment f is listed beside the class and the function, in script
        // order.
        Assert.Equal(new[] { "Foo", "helper", "f" }, top.Keys);
        Assert.Equal(CodeUtils.ClassImage + CodeUtils.ImageDelta, top["Foo"].ImageIndex);
        Assert.Equal(CodeUtils.MethodImage + CodeUtils.ImageDelta, top["helper"].ImageIndex);
        Assert.Equal(new[] { "__init__", "bar", "make" }, top["Foo"].Nodes.Cast<TreeNode>().Select(n => ((ISyntaxNode)n.Tag).Name));
    }

    // An edit that changes the selected outline item (renamed, or a syntax error above it) rebuilds the outline
    // without it; the selected item stays selected while it exists
    [Fact]
    public void OutlineFollowsEditsOfItsSelectedItem()
    {
        var tree = new TreeView();
        using (var form = new Form { Controls = { tree } })
        {
            form.Show();
            var outline = new CodeExplorer { ExplorerTree = tree };
            // Yields each node before its descendants, so every node in the tree is searched.
            IEnumerable<TreeNode> All(TreeNodeCollection nodes) => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(All(n.Nodes)));
            string Selected() => ((ISyntaxNode)tree.SelectedNode?.Tag)?.Name;
            outline.UpdateExplorer(Parse(Script).SyntaxTree);
            tree.SelectedNode = All(tree.Nodes).First(n => ((ISyntaxNode)n.Tag).Name == "bar");

            // Renaming helper leaves bar as it was, so the selection must survive the rebuild.
            outline.UpdateExplorer(Parse(Script.Replace("helper", "help")).SyntaxTree);
            Assert.Equal("bar", Selected());
            // Renaming bar removes the selected item. Prefixing an unclosed "x = (" then puts a
            // syntax error above everything. Reparsing the clean text must bring bars back into
            // the outline.
            outline.UpdateExplorer(Parse(Script.Replace("bar", "bars")).SyntaxTree);
            outline.UpdateExplorer(Parse("x = (\n" + Script.Replace("bar", "bars")).SyntaxTree);
            outline.UpdateExplorer(Parse(Script.Replace("bar", "bars")).SyntaxTree);
            Assert.Contains(All(tree.Nodes), n => ((ISyntaxNode)n.Tag).Name == "bars");
        }
    }

    [Fact]
    public void MethodComboListsTheMethodsOfTheClassAtTheCaret()
    {
        var parser = Parse(Script);
        var classes = new ComboBox();
        var methods = new ComboBox();
        // Point(8, 2) is column 8 of `self.x = x`, inside Foo.__init__. FillMethods takes the
        // chosen class from the classes combo, so FillClasses has to run first.
        CodeUtils.FillClasses(classes, parser, new Point(8, 2));
        CodeUtils.FillMethods(methods, parser, new Point(8, 2), classes);

        Assert.Equal("Foo", CodeUtils.FormatText(classes.SelectedItem));
        // Entries list parameter names without defaults: bar's `y=1` is shown as `y`.
        Assert.Equal(new[] { "__init__(self, x)", "bar(self, y)", "make()" }, methods.Items.Cast<object>().Select(CodeUtils.FormatText));
        Assert.Equal(0, methods.SelectedIndex);
    }

    [Fact]
    public void SyntaxErrorsAreReportedAtTheirLines()
    {
        Assert.Empty(Errors(Parse(Script).SyntaxTree.Root));
        // valid Python that the parser once refused
        Assert.Empty(Errors(Parse(
            "class Meta(type):\n    pass\n" +
            "class Cone(object, metaclass=Meta):\n" +
            "    @property\n    def size(self):\n        return 1\n" +
            "    @size.setter\n    def size(self, v):\n        pass\n" +
            "d = {'a': 1, 'b': 2,}\ns = {1, 2,}\n" +
            "t = \"\"\"say \"\"hi\"\" now\"\"\"\n" +
            "try:\n    pass\nexcept (ValueError, KeyError):\n    pass\n").SyntaxTree.Root));

        var errors = Errors(Parse("x = 1\ndef broken(:\n    pass\ny = (1, 2\n").SyntaxTree.Root).ToList();
        Assert.Equal(new[] { 1, 3 }, errors.Select(e => e.Position.Y).Distinct().OrderBy(y => y));
    }

    [Fact]
    public void CompletionListsTheMembersOfAScriptClassInstance()
    {
        // f is bound to Foo(1), so its members come from the class plus the field set through
        // self. The dunder __init__ and the module function helper are excluded.
        var names = Names(Complete(Script + "f.", CodeCompletionType.ListMembers));

        Assert.Contains("bar", names);
        Assert.Contains("x", names);          // field assigned in __init__
        Assert.DoesNotContain("__init__", names);
        Assert.DoesNotContain("helper", names);
    }

    [Fact]
    public void ClassNameOffersOnlyItsStaticMembers()
    {
        // Through the class name only the @staticmethod make is offered; the instance method bar
        // is not.
        var names = Names(Complete(Script + "Foo.", CodeCompletionType.ListMembers));

        Assert.Contains("make", names);
        Assert.DoesNotContain("bar", names);
    }

    [Fact]
    public void CompletionListsTheMembersOfABuiltinType()
    {
        // The type of s is taken from the string literal assigned to it.
        var names = Names(Complete("s = 'abc'\ns.", CodeCompletionType.ListMembers));

        Assert.Contains("upper", names);
        Assert.Contains("split", names);
    }

    [Fact]
    public void CompletionListsTheMembersOfADotNetType()
    {
        // A .NET type imported with `from ... import` is resolved, and the instance it creates is
        // offered its members.
        var names = Names(Complete("from System.Text import StringBuilder\nsb = StringBuilder()\nsb.", CodeCompletionType.ListMembers));

        Assert.Contains("Append", names);
        Assert.Contains("Length", names);
    }

    [Fact]
    public void CompletionListsTheFunctionsOfAnIronPythonModule()
    {
        Assert.Contains("sqrt", Names(Complete("import math\nmath.", CodeCompletionType.ListMembers)));
    }

    [Fact]
    public void ParameterInfoShowsTheCalledMethodAndTheArgumentReached()
    {
        // The caret follows "f.bar(1,", so a call is open and one argument has already been
        // passed.
        var info = Complete(Script + "f.bar(1,", CodeCompletionType.ParameterInfo);

        var member = Assert.Single(Enumerable.Range(0, info.Count).Select(i => info[i]));
        Assert.Equal("bar", member.Name);
        // The listed parameters include self.
        Assert.Equal(new[] { "self", "y" }, member.Parameters.Select(p => p.Name));
        Assert.Equal(1, member.CurrentParamIndex);
    }

    [Fact]
    public void EditorCreatesTheIronPythonParserForPyFiles()
    {
        // CreateParserFunc reads this static environment, so it is set before the parser is
        // created. The parser must hold that very instance.
        CodeEditExtensions.CodeEnvironment = new Veldevik.Common.Python.CodeEnvironment(null, null);

        // Parsers is keyed by file extension.
        var parser = ScriptCodeEdit.CreateParserFunc(ScriptCodeEdit.Parsers[".py"]);

        var python = Assert.IsType<IronPythonParser>(parser);
        Assert.Same(CodeEditExtensions.CodeEnvironment, python.CodeEnvironment);
    }
}
