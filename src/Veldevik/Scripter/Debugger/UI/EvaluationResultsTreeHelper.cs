/*
 * Turns expression evaluation results into Windows Forms tree nodes and reads them back. A node's
 * Tag holds its EvaluationResult. Its text is "name = value" or "name: error", and its image key
 * follows the member's kind and visibility. A node with children starts with a single placeholder
 * child tagged by a private sentinel object, and callers test for that child on expansion to learn
 * that the children still have to be evaluated. Setting a value asks the user for an expression,
 * has the controller assign it and rewrites the node from the new result.
 */
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;
using Veldevik.Scripter.Debugger.ExpressionEvaluation;

namespace Veldevik.Scripter.Debugger.UI
{
    /// <summary>
    /// The images of evaluation result nodes, by <see cref="EvaluationResultsTreeImageNames"/> (blank placeholders).
    /// </summary>
    public class EvaluationResultsTreeImages
    {
        /// <summary>
        /// Registers a blank 16x16 bitmap under each image name, so the image keys set on nodes
        /// find an entry in the list.
        /// </summary>
        public EvaluationResultsTreeImages()
        {
            foreach (var name in new[]
            {
                EvaluationResultsTreeImageNames.Error, EvaluationResultsTreeImageNames.FieldPublic, EvaluationResultsTreeImageNames.FieldPrivate,
                EvaluationResultsTreeImageNames.FieldProtected, EvaluationResultsTreeImageNames.FieldInternal, EvaluationResultsTreeImageNames.PropertyPublic,
                EvaluationResultsTreeImageNames.PropertyPrivate, EvaluationResultsTreeImageNames.PropertyProtected, EvaluationResultsTreeImageNames.PropertyInternal,
                EvaluationResultsTreeImageNames.StaticMembers, EvaluationResultsTreeImageNames.Evaluating,
            })
                ImageList.Images.Add(name, new Bitmap(16, 16));
        }

        public ImageList ImageList { get; } = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
    }

    /// <summary>
    /// Builds and reads the tree nodes of evaluation results: a node shows "name = value" and holds its result;
    /// a node with children gets a placeholder child until it is expanded.
    /// </summary>
    public static class EvaluationResultsTreeHelper
    {
        /// <summary>
        /// Sentinel tag of placeholder children. It is compared by reference, so only placeholders
        /// made by MakeNodeToBeEvaluatedOnExpand match. The "Evaluating..." node of
        /// ClearAndAddEvaluationInProgressNode has no tag and does not match.
        /// </summary>
        private static readonly object ToBeEvaluated = new object();

        public static void ClearAndAddEvaluationInProgressNode(TreeNodeCollection nodes, EvaluationResultsTreeImages images)
        {
            nodes.Clear();
            nodes.Add(new TreeNode("Evaluating...") { ImageKey = EvaluationResultsTreeImageNames.Evaluating, SelectedImageKey = EvaluationResultsTreeImageNames.Evaluating });
        }

        public static TreeNode MakeResultNode(EvaluationResult result, EvaluationResultsTreeImages images, bool isRootNode)
        {
            // Root nodes show the whole expression, and child nodes show only their member name.
            string name = isRootNode ? result.Expression : result.Name;
            string image = EvaluationResultsTreeImageNames.Error;
            string text = name;
            switch (result)
            {
                case ValueEvaluationResult value:
                    text = name + " = " + value.ValueString;
                    // The image key is built as text. A private property gives "PropertyPrivate",
                    // and a value without metadata gives "FieldPublic". Results of other kinds
                    // keep the Error image unless they are groups.
                    image = (value.Metadata?.Kind == EvaluatedMemberKind.Property ? "Property" : "Field") + (value.Metadata?.Visibility ?? EvaluatedMemberVisibility.Public);
                    break;
                case ErrorEvaluationResult error:
                    text = name + ": " + error.ErrorMessage;
                    break;
                case GroupEvaluationResult group:
                    image = EvaluationResultsTreeImageNames.StaticMembers;
                    break;
            }

            var node = new TreeNode(text) { Tag = result, ImageKey = image, SelectedImageKey = image };
            // Groups always get a placeholder child, and values get one only when they report
            // children. Error results never get one.
            if (result is GroupEvaluationResult || (result as ValueEvaluationResult)?.HasChildren == true)
                MakeNodeToBeEvaluatedOnExpand(node);
            return node;
        }

        public static void MakeNodeToBeEvaluatedOnExpand(TreeNode node)
        {
            node.Nodes.Clear();
            node.Nodes.Add(new TreeNode("Evaluating...") { Tag = ToBeEvaluated });
        }

        /// <summary>
        /// This is true only while the sole child is the sentinel placeholder. Once real children
        /// replace it, expanding the node again does not start a new evaluation.
        /// </summary>
        public static bool IsNodeToBeEvaluatedOnExpand(TreeNode node) => node.Nodes.Count == 1 && node.Nodes[0].Tag == ToBeEvaluated;

        public static EvaluationResult GetResultFromNode(TreeNode node) => node?.Tag as EvaluationResult;

        /// <summary>The node's expression: it names the node across evaluations.</summary>
        public static string GetNodePath(TreeNode node) => GetResultFromNode(node)?.Expression ?? node.Text;
    }

    public static class SetValueHelper
    {
        /// <summary>Asks for a new value (an expression) of the node's expression and shows the result in the node.</summary>
        public static async Task ShowSetValueUIAsync(TreeNode node, Form owner, EvaluationResultsTreeController controller)
        {
            // Nodes without a result, such as placeholders, are ignored.
            var result = EvaluationResultsTreeHelper.GetResultFromNode(node);
            if (result == null)
                return;
            // InputBox returns an empty string when the user cancels, so a cancel and an empty
            // input both leave the value unchanged. The current value string is offered as the
            // default.
            string value = Microsoft.VisualBasic.Interaction.InputBox(result.Expression, "Set Value", (result as ValueEvaluationResult)?.ValueString ?? string.Empty);
            if (string.IsNullOrEmpty(value))
                return;
            var newResult = await controller.SetExpressionValueAsync(result.Expression, value);
            // The node is rebuilt with the same root rule that MakeResultNode uses. Only its text
            // and result are taken over, so it keeps its image and children.
            var newNode = EvaluationResultsTreeHelper.MakeResultNode(newResult, null, node.Parent == null);
            node.Text = newNode.Text;
            node.Tag = newNode.Tag;
        }
    }
}
