/*
 * Turns a parsed Python syntax tree into navigation UI. CodeExplorer rebuilds a WinForms TreeView
 * from the tree, keeps only node types that CodeUtils.IsValidNode accepts, stores each ISyntaxNode
 * in its tree node's Tag, and raises NavigateToNodeRequested with that Tag on a left double-click.
 * Around each rebuild it saves the expanded, selected and top node paths and restores them by
 * matching FullPath. CodeUtils fills and reselects a class combo and a method combo from a parser
 * and a caret position, and owner-draws their items with icons. The method combo is scoped by the
 * class combo's items, so FillClasses has to run for the current tree before FillMethods or
 * NavigateMethods.
 */
using System.Drawing;
using Veldevik.Syntax;
using Veldevik.Syntax.Parsers.Python;

namespace Veldevik.Editor.IronPython
{
    /// <summary>
    /// CodeExplorer coordinates with CodeUtils to mange the Tree View of a module.
    /// </summary>
    public class CodeExplorer
    {
        /// <summary>
        /// selectedNode and topNode hold FullPath strings that BeforeRefresh saves and AfterRefresh
        /// matches. Siblings with the same text share a FullPath, so the first one met wins.
        /// </summary>
        private string selectedNode = string.Empty;
        private string topNode = string.Empty;
        private System.Windows.Forms.TreeView? explorerTreeView;

        /// <summary>
        /// A NameSpace
        /// </summary>
        internal const int NameSpaceImage = 2;

        /// <summary>
        /// Image delta index
        /// </summary>
        private const int ImageDelta = 30;

        /// <summary>
        /// Occurs when navigation to a node is requested.
        /// </summary>
        public event EventHandler<NavigateToNodeRequestedEventArgs>? NavigateToNodeRequested;

        /// <summary>
        /// Gets/sets a <see cref="System.Windows.Forms.TreeView"/> control.
        /// </summary>
        public System.Windows.Forms.TreeView? ExplorerTree
        {
            get
            {
                return explorerTreeView;
            }

            set
            {
                // The handler is moved from the old control to the new one, so a replaced tree no
                // longer raises navigation through this explorer. Assigning the same control twice
                // still leaves exactly one subscription.
                if (explorerTreeView != null)
                {
                    explorerTreeView.NodeMouseDoubleClick -= ExplorerTreeView_NodeMouseDoubleClick;
                }

                explorerTreeView = value;

                if (explorerTreeView != null)
                {
                    explorerTreeView.NodeMouseDoubleClick += ExplorerTreeView_NodeMouseDoubleClick;
                }
            }
        }

        /// <summary>
        /// Returns a None, Public or Protrected glyph.
        /// </summary>
        public static int ScopeImageIndex(bool isScopedImage) => isScopedImage ? ImageDelta : 0;

        /// <summary>
        /// Updates the explorer treeview up
        /// </summary>
        public void UpdateExplorer(ISyntaxTree tree)
        {
            // Without an attached TreeView the call does nothing, and the tree is not kept. A
            // TreeView assigned later stays empty until UpdateExplorer is called again.
            if (explorerTreeView == null)
            {
                return;
            }

            BuildSyntaxTree(tree, explorerTreeView);
        }

        private void ExplorerTreeView_NodeMouseDoubleClick(object? sender, System.Windows.Forms.TreeNodeMouseClickEventArgs e)
        {
            // Only select tree view nodes with the left mouse button.
            if (e.Button != System.Windows.Forms.MouseButtons.Left)
            {
                return;
            }

            System.Windows.Forms.TreeNode? node = e.Node;

            // BuildNode sets every node it creates to carry its ISyntaxNode as the Tag, so only
            // nodes without a Tag raise nothing.
            if (node != null && node.Tag != null)
            {
                NavigateToNodeRequested?.Invoke(
                    this,
                    new NavigateToNodeRequestedEventArgs(node.Tag));
            }
        }

        /// <summary>
        /// Records the FullPath of each expanded node, depth first. The children of a collapsed
        /// node are not visited, so an expanded node under a collapsed parent is not recorded and
        /// comes back collapsed.
        /// </summary>
        private void BeforeRefresh(IList<string> list, System.Windows.Forms.TreeNodeCollection nodes)
        {
            foreach (System.Windows.Forms.TreeNode node in nodes)
            {
                if (node.IsExpanded)
                {
                    list.Add(node.FullPath);
                    BeforeRefresh(list, node.Nodes);
                }
            }
        }

        private void BeforeRefresh(IList<string> list)
        {
            // explorerTreeView is not null here because this is reached only through
            // UpdateExplorer's null check. TopNode is the first visible node, and it is saved so
            // the scroll position can be restored.
            topNode = explorerTreeView!.TopNode != null ? explorerTreeView.TopNode.FullPath : string.Empty;
            selectedNode = explorerTreeView.SelectedNode != null ? explorerTreeView.SelectedNode.FullPath : string.Empty;
            list.Clear();
            BeforeRefresh(list, explorerTreeView.Nodes);
        }

        private void AfterRefresh(
            IList<string> list,
            System.Windows.Forms.TreeNodeCollection nodes,
            ref System.Windows.Forms.TreeNode? selNode,
            ref System.Windows.Forms.TreeNode? treeNode)
        {
            // Visits every node depth first. It keeps the first node whose path equals the saved
            // selection or top path, and it expands nodes whose path was saved. Each parent is
            // expanded before its children are visited.
            foreach (System.Windows.Forms.TreeNode node in nodes)
            {
                string title = node.FullPath;

                if (selNode == null && title == selectedNode)
                {
                    selNode = node;
                }

                if (treeNode == null && title == topNode)
                {
                    treeNode = node;
                }

                // Only nodes that now have children are expanded. A saved path that now belongs to
                // a leaf is ignored.
                if (node.Nodes.Count > 0)
                {
                    if (list.IndexOf(title) >= 0)
                    {
                        node.Expand();
                    }
                }

                // The walk also enters collapsed branches, so the saved selection or top node can
                // be found even if it no longer lies inside an expanded branch.
                AfterRefresh(list, node.Nodes, ref selNode, ref treeNode);
            }
        }

        private void AfterRefresh(IList<string> list)
        {
            System.Windows.Forms.TreeNode? top = null;
            System.Windows.Forms.TreeNode? selNode = null;
            AfterRefresh(list, explorerTreeView!.Nodes, ref selNode, ref top);

            // If no node matches the saved selection, SelectedNode stays null, as it was set
            // during the rebuild.
            if (selNode != null)
            {
                explorerTreeView.SelectedNode = selNode;
            }

            if (top != null)
            {
                top.EnsureVisible();
            }
        }

        /// <summary>
        /// A node whose type IsValidNode rejects gets no tree node, but its children are still
        /// visited and added to the current collection. This flattens skipped levels. For example,
        /// a Method under an unlisted node type inside a Class appears directly under the Class.
        /// </summary>
        private void BuildNode(System.Windows.Forms.TreeNodeCollection nodes, ISyntaxNode snode)
        {
            System.Windows.Forms.TreeNode? node = null;

            int imageIndex = -1;
            if (CodeUtils.IsValidNode(snode.NodeType, out imageIndex))
            {
                string name = snode.Name;

                // The enum name comes first in the text. For example, a Method named "run" shows
                // "Method : run". If a value is not a defined PythonNodeType member, the enum
                // formatting shows the number instead.
                string tagname = $"{(PythonNodeType)snode.NodeType}" + " : " + name;

                node = nodes.Add(name);
                node.Text = tagname;
                node.ImageIndex = imageIndex;
                node.SelectedImageIndex = imageIndex;
                node.Tag = snode;
            }

            if (snode.HasChildren)
            {
                foreach (ISyntaxNode n in snode.ChildList)
                {
                    BuildNode(node != null ? node.Nodes : nodes, n);
                }
            }
        }

        private void BuildSyntaxTree(
            ISyntaxTree tree,
            System.Windows.Forms.TreeView treeView)
        {
            // The order matters. State is captured before the nodes are cleared, and it is
            // restored in the finally block, so expansion and selection come back even if building
            // throws. BeginUpdate and EndUpdate stop repainting during the rebuild.
            IList<string> expanded = new List<string>();

            treeView.BeginUpdate();
            BeforeRefresh(expanded);

            try
            {
                treeView.SelectedNode = null; // Mono keeps a cleared node selected
                treeView.Nodes.Clear();

                // A null tree leaves the view empty, and AfterRefresh then matches nothing.
                if (tree != null)
                {
                    BuildNode(treeView.Nodes, tree.Root);
                }
            }
            finally
            {
                AfterRefresh(expanded);
                treeView.EndUpdate();
            }
        }
    }

    /// <summary>
    /// CodeUtils
    ///
    /// class with static utility methods to support
    /// Class and Method navigation.
    /// </summary>
    public class CodeUtils
    {
        /// <summary>
        /// This is the name of the synthetic module-level entry at index 0 of the class combo.
        /// GetNodeByPosition skips any entry with this name.
        /// </summary>
        private static readonly string GlobalScope = "global";

        /// <summary>
        /// Fill class combo box.
        /// </summary>
        public static void FillClasses(
            System.Windows.Forms.ComboBox comboBox,
            ISyntaxParser parser,
            Point position)
        {
            // Clears the combo, adds the "global" entry, then adds the root's direct Class,
            // StructBody and Method children; nested classes are not listed. It then selects the
            // entry enclosing position. If the parser, tree or root is null, the combo stays
            // empty.
            comboBox.BeginUpdate();
            try
            {
                comboBox.Items.Clear();

                if (parser != null)
                {
                    ISyntaxTree? tree = parser.SyntaxTree;

                    if (tree != null && tree.Root != null)
                    {
                        IList<ISyntaxNode> list = new List<ISyntaxNode>();

                        GetClassList(list, tree.Root);

                        // Because it sits at index 0, this entry is the one UpdateClasses falls
                        // back to when no listed node encloses the position.
                        comboBox.Items.Add(new SyntaxNode(
                            Point.Empty,
                            GlobalScope,
                            (int)PythonNodeType.Namespace));

                        // The loop casts each item to SyntaxNode, so an item of any other
                        // ISyntaxNode type would throw InvalidCastException.
                        foreach (SyntaxNode node in list)
                        {
                            comboBox.Items.Add(node);
                        }

                        UpdateClasses(comboBox, parser, position);
                    }
                }
            }
            finally
            {
                comboBox.EndUpdate();
            }
        }

        /// <summary>
        /// Fill code method combo box.
        /// </summary>
        public static void FillMethods(
            System.Windows.Forms.ComboBox comboBox,
            ISyntaxParser parser,
            Point position,
            System.Windows.Forms.ComboBox classCombo)
        {
            comboBox.BeginUpdate();

            try
            {
                comboBox.Items.Clear();

                if (parser != null)
                {
                    IList<ISyntaxNode> items = new List<ISyntaxNode>();
                    ISyntaxTree? tree = parser.SyntaxTree;

                    if (tree != null && tree.Root != null)
                    {
                        // The scope is the class-combo entry whose line range contains position,
                        // or the whole root if there is none. The list holds only the scope's
                        // direct children, so the class combo must already hold the current tree's
                        // nodes.
                        ISyntaxNode? root = GetNodeByPosition(classCombo, position);

                        if (root != null)
                        {
                            GetNodeList(items, root);
                        }
                        else
                        {
                            GetNodeList(items, parser.SyntaxTree!.Root);
                        }

                        foreach (SyntaxNode node in items)
                        {
                            comboBox.Items.Add(node);
                        }
                    }

                    // UpdateMethods runs even when the tree is missing, which leaves an empty
                    // combo with gray text.
                    UpdateMethods(comboBox, parser, position);
                }
            }
            finally
            {
                comboBox.EndUpdate();
            }
        }

        // Allow hide glyphs for class access specifier
        public static bool UseAccessModifierImages = true;

        // documents
        public static int DotImage = 0;

        // classes
        public static int ClassImage = 3;

        // const
        public static int ConstImage = 4;

        // fields
        public static int FieldImage = 8;

        // interface
        public static int InterfaceImage = 9;

        // functions
        public static int MethodImage = 10;

        // struct
        public static int StructImage = 12;

        /// <summary>
        /// Gets the size of the image in pixels.
        /// </summary>
        public static int ImageSize = Veldevik.Common.DisplayScaling.AutoScale(16);

        /// <summary>
        /// Gets the index of the name space image in the image list.
        /// </summary>
        public static int NameSpaceImage = 2;

        /// <summary>
        /// Gets the index of the image delta in the image list.
        /// </summary>
        public static int ImageDelta = 30;

        /// <summary>
        /// Navigate class comboBox
        /// </summary>
        public static void NavigateClasses(
            System.Windows.Forms.ComboBox comboBox,
            ISyntaxParser parser,
            Point position)
        {
            // Only the selection changes here; the items are not rebuilt, so FillClasses must
            // already have run for the current tree. A null parser returns before BeginUpdate is
            // called.
            if (parser == null)
            {
                return;
            }

            comboBox.BeginUpdate();

            try
            {
                UpdateClasses(comboBox, parser, position);
            }
            finally
            {
                comboBox.EndUpdate();
            }
        }

        /// <summary>
        /// Navigate method comboBox
        /// </summary>
        public static void NavigateMethods(
            System.Windows.Forms.ComboBox comboBox,
            ISyntaxParser parser,
            Point position,
            System.Windows.Forms.ComboBox classComboBox)
        {
            if (parser == null)
            {
                return;
            }

            comboBox.BeginUpdate();

            try
            {
                // Unlike NavigateClasses, this refills the list, because which items it holds
                // depends on the class entry that encloses position.
                FillMethods(comboBox, parser, position, classComboBox);
            }
            finally
            {
                comboBox.EndUpdate();
            }
        }

        /// <summary>
        /// Custom class for drawing item
        /// </summary>
        public static void DrawItem(
            System.Windows.Forms.ComboBox comboBox,
            System.Windows.Forms.DrawItemEventArgs e,
            System.Windows.Forms.ImageList images)
        {
            // e.Index is -1 when there is no item to draw. Such calls, and calls with indexes out
            // of range, draw nothing, not even the background.
            int index = e.Index;
            if (index < 0 || index >= comboBox.Items.Count)
            {
                return;
            }

            e.DrawBackground();

            // focus comes from the Disabled flag and picks gray text below. itemHasFocusRectangle
            // comes from Selected and picks HighlightText. Any other item is drawn in the combo's
            // ForeColor, which UpdateMethods may set to gray.
            bool focus = e.State.HasFlag(System.Windows.Forms.DrawItemState.Disabled);
            bool itemDrawFocusRectangle = e.State.HasFlag(System.Windows.Forms.DrawItemState.Focus) &&
            !e.State.HasFlag(System.Windows.Forms.DrawItemState.NoFocusRect);
            bool itemHasFocusRectangle = (e.State & System.Windows.Forms.DrawItemState.Selected) != 0;

            if (itemDrawFocusRectangle)
            {
                e.DrawFocusRectangle();
            }

            object item = comboBox.Items[index];
            string? itemText = string.Empty;

            if (item is ISyntaxNode node)
            {
                itemText = GetFormattedText(node);

                // The icon cell starts at the left edge and is ImageSize wide, but never wider
                // than the item, and the text starts one pixel to its right. For example, with
                // Left 0, Width 200 and ImageSize 16, the icon covers 0 to 16 and the text starts
                // at x 17 with width 183.
                Rectangle imageBounds =
                    new(
                        e.Bounds.Left,
                        e.Bounds.Top,
                        Math.Min(e.Bounds.Width, ImageSize),
                        e.Bounds.Height);

                Rectangle itemBounds =
                    new(
                        imageBounds.Right + 1,
                        e.Bounds.Top,
                        e.Bounds.Width - imageBounds.Right - 1,
                        e.Bounds.Height);

                // This is an exact comparison, so it applies only when HotLight is the sole flag
                // set.
                if (e.State == System.Windows.Forms.DrawItemState.HotLight)
                {
                    e.Graphics.FillRectangle(System.Drawing.SystemBrushes.Highlight, e.Bounds);
                }

                int imageIndex = 0;
                // The return value is ignored. An unlisted type leaves imageIndex at -1, so no
                // icon is drawn. The range check also skips shifted indexes beyond the list: with
                // the shift on, ClassImage 3 becomes 33 and needs at least 34 images.
                _ = IsValidNode(node.NodeType, out imageIndex);
                if (imageIndex >= 0 && imageIndex < images.Images.Count)
                {
                    e.Graphics.DrawImage(images.Images[imageIndex], imageBounds);
                }

                using System.Drawing.SolidBrush foreBrush =
                    new System.Drawing.SolidBrush(comboBox.ForeColor);
                // Only foreBrush is disposed, by the using declaration at the end of the block.
                // The shared system brushes are just referenced.
                System.Drawing.Brush brush = foreBrush;

                if (focus)
                {
                    brush = System.Drawing.Brushes.Gray;
                }
                else if (itemHasFocusRectangle)
                {
                    brush = System.Drawing.SystemBrushes.HighlightText;
                }

                e.Graphics.DrawString(itemText, comboBox.Font!, brush, itemBounds);
            }
        }

        /// <summary>
        /// Get method and class node from position
        /// </summary>
        public static ISyntaxNode? GetNodeByPosition(System.Windows.Forms.ComboBox classComboBox, Point position)
        {
            // Compares only Y coordinates: an entry matches when its start Y is at most position.Y
            // and position.Y is at most its range end Y. Later matches overwrite earlier ones, so
            // with nested or overlapping ranges the last match in item order wins. For example, a
            // class spanning 10 to 40 matches Y 25 but not Y 5. Every item is cast to ISyntaxNode.
            ISyntaxNode? node = null;

            foreach (ISyntaxNode n in classComboBox.Items)
            {
                if (n.Name != GlobalScope && position.Y >= n.Position.Y)
                {
                    if (position.Y <= n.Range.EndPoint.Y)
                    {
                        node = n;
                    }
                }
            }

            return node;
        }

        public static Point GetSelectedPosition(System.Windows.Forms.ComboBox comboBox)
        {
            // Point.Empty is returned both when nothing is selected and when the item is not a
            // SyntaxNode, and it cannot be told apart from a node at (0,0).
            if (comboBox.SelectedItem is SyntaxNode node)
            {
                return node.Position;
            }

            return Point.Empty;
        }

        public static bool GetPosition(object node, out Point point)
        {
            point = Point.Empty;

            // This accepts any ISyntaxNode, whereas GetSelectedPosition and FormatText need a
            // SyntaxNode.
            if (node is ISyntaxNode n)
            {
                point = n.Position;
                return true;
            }

            return false;
        }

        public static string? FormatText(object item)
        {
            if (item is SyntaxNode node)
            {
                return GetFormattedText(node);
            }

            return null;
        }

        public static string GetFormattedText(ISyntaxNode? node)
        {
            string result = string.Empty;

            if (node != null)
            {
                // A class is qualified with the non-empty names of all its ancestors, outermost
                // first. For example, "Inner" inside "Outer" under an unnamed root gives
                // "Outer.Inner".
                if (node.NodeType == (int)PythonNodeType.Class || node.NodeType == (int)PythonNodeType.Class)
                {
                    result = node.Name;

                    for (ISyntaxNode? parent = node.Parent; parent != null; parent = parent.Parent)
                    {
                        string name = parent.Name;
                        result = name != string.Empty ? string.Format("{0}.{1}", name, result) : result;
                    }
                }
                else
                {
                    string name = node.Name;
                    // For methods, GetParamText always returns at least "()", so a method "run"
                    // with parameters self and x gives "run(self, x)". Other types give the bare
                    // name, and a null node gives an empty string.
                    result = IsParamNode(node.NodeType) ? GetParamText(node) : string.Empty;
                    result = result != string.Empty ? string.Format("{0}{1}", name, result) : name;
                }
            }

            return result;
        }

        public static bool SelectItem(System.Windows.Forms.ComboBox comboBox, out Point position)
        
        {
            // Works like GetSelectedPosition, but the return value tells whether a SyntaxNode was
            // selected.
            position = Point.Empty;
            object? selectedItem = comboBox.SelectedItem;

            if (selectedItem != null && selectedItem is SyntaxNode)
            
            {
                ISyntaxNode node = (ISyntaxNode)selectedItem;
                position = node.Position;
                return true;
            }

            return false;
        }

        private static string GetParamText(ISyntaxNode node)
        {
            // Uses only the first MemberNameList child and joins its MemberName children with ",
            // ". The result is always wrapped in parentheses, so a method without a list gives
            // "()".
            string text = string.Empty;
            ISyntaxNode? plist = null;

            if (node.HasChildren)
            {
                foreach (ISyntaxNode n in node.ChildList!)
                {
                    if (n.NodeType == (int)PythonNodeType.MemberNameList)
                    {
                        plist = n;
                        break;
                    }
                }
            }

            if (plist != null && plist.HasChildren)
            {
                foreach (ISyntaxNode n in plist.ChildList!)
                {
                    if (n.NodeType == (int)PythonNodeType.MemberName)
                    {
                        string nodeName = n.Name;
                        text = text != string.Empty ? text + ", " + nodeName : nodeName;
                    }
                }
            }

            return "(" + text + ")";
        }

        public static bool IsValidNode(int nodeType, out int index)
        {
            bool result = false;
            index = -1;
            // Nine node types are accepted. Block shares the namespace image, and every other type
            // yields false with index -1.
            switch ((PythonNodeType)nodeType)
            {
                case PythonNodeType.Class:
                    result = true;
                    index = ClassImage;
                    break;

                case PythonNodeType.Const:
                case PythonNodeType.VariableName:
                    result = true;
                    index = FieldImage;
                    break;

                case PythonNodeType.InterfaceBody:
                    result = true;
                    index = InterfaceImage;
                    break;

                case PythonNodeType.Method:
                    result = true;
                    index = MethodImage;
                    break;

                case PythonNodeType.Namespace:
                    result = true;
                    index = NameSpaceImage;
                    break;

                case PythonNodeType.StructBody:
                    result = true;
                    index = StructImage;
                    break;

                case PythonNodeType.Root:
                    result = true;
                    index = DotImage;
                    break;

                case PythonNodeType.Block:
                    result = true;
                    index = NameSpaceImage;
                    break;

                default:
                    result = false;
                    index = -1;
                    break;
            }

            // Only indexes above NameSpaceImage (2) are shifted. So Root (0), Namespace and Block
            // (2), and -1 never change, while Class 3 becomes 33 and Method 10 becomes 40.
            if (UseAccessModifierImages && index > NameSpaceImage)
            {
                index += ImageDelta;
            }

            return result;
        }

        private static bool IsParamNode(int nodeType)
        {
            return nodeType == (int)PythonNodeType.Method;
        }

        /// <summary>
        /// Update class comboBox
        /// </summary>
        private static void UpdateClasses(
            System.Windows.Forms.ComboBox comboBox,
            ISyntaxParser parser,
            Point position)
        {
            int index = -1;

            // Walks from the innermost node at position outward through Parent until IndexOf,
            // which uses Equals, finds it in the items. For a caret in a method inside a class,
            // the method is not listed, so the class is selected.
            for (ISyntaxNode? node = GetNode(parser, position); node != null; node = node.Parent)
            {
                index = comboBox.Items.IndexOf(node);

                if (index >= 0)
                {
                    break;
                }
            }

            if (index >= 0)
            {
                comboBox.SelectedIndex = index;
                comboBox.ForeColor = System.Drawing.SystemColors.WindowText;
            }
            else if (comboBox.Items.Count > 0)
            {
                comboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Update method combo box.
        /// </summary>
        private static void UpdateMethods(
            System.Windows.Forms.ComboBox control,
            ISyntaxParser parser,
            Point position)
        {
            // Matches the method combo's own items by line range. With no match, the first item is
            // selected and ForeColor is set to gray, which DrawItem uses for normal items.
            ISyntaxNode? node = GetNodeByPosition(control, position);
            int index = node != null ? control.Items.IndexOf(node) : -1;

            if (index >= 0)
            {
                control.SelectedIndex = index;
                control.ForeColor = System.Drawing.SystemColors.WindowText;
            }
            else
            {
                if (control.Items.Count > 0)
                {
                    control.SelectedIndex = 0;
                }

                control.ForeColor = Color.Gray;
            }
        }

        /// <summary>
        /// Get <see cref="Veldevik.Syntax.ISyntaxNode"/> based on position
        /// </summary>
        private static Veldevik.Syntax.ISyntaxNode? GetNode(
            ISyntaxParser parser,
            Point position)
        {
            return parser.GetNodeAt(position);
        }

        /// <summary>
        /// Gets local variables
        /// </summary>
        private static void GetLocalVars(
            IList<Veldevik.Syntax.ISyntaxNode> list,
            Veldevik.Syntax.ISyntaxNode? node)
        {
            // Adds the direct VariableName children of the declarator list that FindNode returns.
            // If no list is found, nothing is added.
            Veldevik.Syntax.ISyntaxNode? childNode = node.FindNode((int)Veldevik.Syntax.Parsers.Python.PythonNodeType.VariableDeclaratorList);

            if (childNode != null)
            {
                if (childNode.HasChildren)
                {
                    foreach (Veldevik.Syntax.ISyntaxNode child in childNode.ChildList!)
                    {
                        if (child.NodeType == (int)Veldevik.Syntax.Parsers.Python.PythonNodeType.VariableName)
                        {
                            list.Add(child);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Get node list
        /// </summary>
        private static void GetNodeList(
            IList<Veldevik.Syntax.ISyntaxNode> list,
            Veldevik.Syntax.ISyntaxNode root)
        {
            // For a Method scope the listing comes from its MethodBody. If no MethodBody is found,
            // root becomes null and the list stays empty.
            if (root.NodeType == (int)Veldevik.Syntax.Parsers.Python.PythonNodeType.Method)
            {
                root = root.FindNode((int)Veldevik.Syntax.Parsers.Python.PythonNodeType.MethodBody);
            }

            if (root != null)
            {
                if (root.HasChildren)
                {
                    // Looks one level deep only. Class, StructBody, Method and VariableName
                    // children are added, declarator statements are expanded to their variable
                    // names, and InterfaceBody, Const and other types are skipped.
                    foreach (Veldevik.Syntax.ISyntaxNode child in root.ChildList!)
                    {
                        switch ((PythonNodeType)child.NodeType)
                        {
                            case PythonNodeType.Class:
                            case PythonNodeType.StructBody:
                            case PythonNodeType.Method:
                                list.Add(child);
                                break;

                            case PythonNodeType.VariableName:
                                list.Add(child);
                                break;

                            case PythonNodeType.VariableDeclaratorStatement:
                                GetLocalVars(list, child);
                                break;

                            case PythonNodeType.InterfaceBody:
                            case PythonNodeType.Const:
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets class list
        /// </summary>
        private static void GetClassList(
            IList<Veldevik.Syntax.ISyntaxNode> list,
            Veldevik.Syntax.ISyntaxNode root)
        {
            // Only the root's direct children are added, so nested classes and methods never reach
            // the class combo.
            if (root.HasChildren == true)
            {
                foreach (Veldevik.Syntax.ISyntaxNode child in root.ChildList!)
                {
                    switch ((PythonNodeType)child.NodeType)
                    {
                        case PythonNodeType.Class:
                        case PythonNodeType.StructBody:
                        case PythonNodeType.Method:
                            list.Add(child);
                            break;
                    }
                }
            }
        }
    }
}
