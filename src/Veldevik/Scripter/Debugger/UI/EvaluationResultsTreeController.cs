using System;
using System.Collections.Generic;
using System.Threading;
using Veldevik.Common;
using Veldevik.Scripter.Debugger.ExpressionEvaluation;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Veldevik.Scripter.Debugger.UI
{
    /// <summary>
    /// Represents a controller which is responsible for displaying results of evaluation of expressions
    /// in a <see cref="TreeView" />. <br/>
    /// See also: <see cref="IExpressionEvaluator" />.
    /// </summary>
public class EvaluationResultsTreeController : IDisposable
{
    public EvaluationResultsTreeController(
        IExpressionEvaluator evaluator,
        TreeView treeView,
        Action onStateChanged)
    {
        this.evaluator = evaluator;
        this.treeView = treeView;
        this.onStateChanged = onStateChanged;

        // These subscriptions are removed in Dispose.
        treeView.BeforeExpand += TreeView_BeforeExpand;
        treeView.AfterExpand += TreeView_AfterExpand;
        treeView.AfterCollapse += TreeView_AfterCollapse;

        InitializeImages(treeView);
    }

    /// <summary>
    /// Indicates the evaluation state: in progress or not.
    /// </summary>
    public bool IsEvaluationInProgress
    {
        get { return this.evaluationInProgress; }
    }

    /// <summary>
    /// Indicates whether the user has requested cancellation of evaluation.
    /// </summary>
    public bool IsCancellationRequested
    {
        get { return this.cancellationTokenSource != null && this.cancellationTokenSource.IsCancellationRequested; }
    }

    /// <summary>
    /// Returns <see cref="EvaluationResult"/> associated with the given <paramref name="node"/>.
    /// Allows to extract the expression associated with the tree node.
    /// </summary>
    /// <param name="node">
    /// The tree node for which to return the <see cref="EvaluationResult"/>.
    /// </param>
    /// <returns>
    /// A value of the <see cref="EvaluationResult"/> type.
    /// </returns>
        public EvaluationResult GetResultFromNode(TreeNode node)
        {
            return EvaluationResultsTreeHelper.GetResultFromNode(node);
        }

    /// <summary>
    /// Sets the value for the expression referred by <paramref name="leftSideExpression"/> to
    /// the result of evaluation of the expression referred by <paramref name="rightSideExpression"/>.
    /// </summary>
    /// <param name="leftSideExpression">
    /// Left-side expression which refers to expression, value whose should be changed.
    /// </param>
    /// <param name="rightSideExpression">
    /// Right-side expression which result of evaluation should be assigned to
    /// the left-side expression.
    /// </param>
    /// <returns>
    /// <see cref="EvaluationResult"/> which represents the value for the expression
    /// referred by <paramref name="leftSideExpression"/> after the assignment.
    /// </returns>
        public async Task<EvaluationResult> SetExpressionValueAsync(
            string leftSideExpression, string rightSideExpression)
        {
            return await this.evaluator.SetExpressionValueAsync(leftSideExpression, rightSideExpression);
        }

    /// <summary>
    /// Starts evaluating of the specified expressions. Before starting, clears tree view
    /// from previous results. If some expression is currently evaluated, cancels its evaluation.
    /// </summary>
    /// <param name="rootExpressions">
    /// Expressions to evaluate.
    /// </param>
    /// <param name="options">
    /// The options for evaluation and update of the tree.
    /// </param>
        public async Task EvaluateExpressionsAsync(
            IEnumerable<string> rootExpressions, EvaluationResultsTreeControllerOptions options)
        {
            try
            {
                // Flags test, so other option bits may be combined with this one.
                bool preserveExpandedNodes =
                    (options & EvaluationResultsTreeControllerOptions.PreserveExpandedNodes) != 0;

                // Clear before any pending cancellation is awaited, so old results disappear at
                // once.
                EvaluationResultsTreeHelper.ClearAndAddEvaluationInProgressNode(this.treeView.Nodes, this.images);

                await PerformEvaluationTransaction(
                    () =>
                        EvaluateRecursivelyAsync(
                            async () =>
                            {
                                var results = new List<EvaluationResult>();

                                foreach (var rootExpression in rootExpressions)
                                {
                                    // Stop requesting further roots once no evaluation is marked
                                    // in progress; the results collected so far are still shown.
                                    if (!this.evaluationInProgress)
                                        break;

                                    results.Add(
                                        await this.evaluator.EvaluateExpressionAsync(
                                            rootExpression, this.cancellationTokenSource.Token));
                                }

                                return results;
                            },
                            this.treeView.Nodes,
                            preserveExpandedNodes ? this.expandedNodePaths : new HashSet<string>(),
                            isRootNode: true));
            }
            catch (OperationCanceledException)
            {
                // Drop the in-progress placeholder rather than leaving it in the tree after a
                // cancelled evaluation.
                this.treeView.Nodes.Clear();
            }
        }

    /// <summary>
    /// Cancels evaluation of the currently being evaluated expressions. If such evaluation
    /// is not in progress, does nothing.
    /// </summary>
        public async Task CancelEvaluationAsync()
        {
            if (!IsEvaluationInProgress)
            {
                return;
            }

            this.cancellationTokenSource.Cancel();
            // Notify once so the UI can show that cancellation was requested, and again below when
            // the evaluation has stopped.
            this.onStateChanged();

            // Poll until the cancelled transaction's finally block clears the flag, checking every
            // 10 ms.
            while (IsEvaluationInProgress)
            {
                await Task.Delay(10);
            }

            this.onStateChanged();
        }

        private void InitializeImages(TreeView treeView)
        {
            this.images = new EvaluationResultsTreeImages();
            treeView.ImageList = this.images.ImageList;
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.treeView != null)
                {
                    treeView.BeforeExpand -= this.TreeView_BeforeExpand;
                    treeView.AfterExpand -= this.TreeView_AfterExpand;
                    treeView.AfterCollapse -= this.TreeView_AfterCollapse;
                    // Cleared so that a second Dispose call skips unsubscribing.
                    this.treeView = null;
                }
            }
        }

        private IEnumerable<string> GetExpandedNodePaths()
        {
            var list = new List<string>();
            GetExpandedNodePathsRecursive(this.treeView.Nodes, list);
            return list;
        }

        private void GetExpandedNodePathsRecursive(TreeNodeCollection nodes, List<string> result)
        {
            foreach (TreeNode node in nodes)
            {
                // Children of a collapsed node are not visited, so their expanded state is not
                // recorded.
                if (node.IsExpanded)
                {
                    result.Add(EvaluationResultsTreeHelper.GetNodePath(node));
                    GetExpandedNodePathsRecursive(node.Nodes, result);
                }
            }
        }

        private void UpdateExpandedNodePaths()
        {
            this.expandedNodePaths = new HashSet<string>(GetExpandedNodePaths());
        }

        private async void TreeView_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            var node = e.Node;

            if (!EvaluationResultsTreeHelper.IsNodeToBeEvaluatedOnExpand(node))
            {
                return;
            }

            try
            {
                await PerformEvaluationTransaction(
                    () =>
                        EvaluateRecursivelyAsync(
                            () => this.evaluator.EvaluateChildrenAsync(
                                EvaluationResultsTreeHelper.GetResultFromNode(node).Expression,
                                this.cancellationTokenSource.Token),
                            node.Nodes,
                            expandedNodePaths: new HashSet<string>(),
                            isRootNode: false));

                // The handler returns to the tree view at its first await, so the expansion is
                // applied again once the children are in place.
                node.Expand();

            }
            catch (OperationCanceledException)
            {
                // Mark the node again so the next expand retries the evaluation instead of showing
                // a partial or empty child list.
                EvaluationResultsTreeHelper.MakeNodeToBeEvaluatedOnExpand(node);
            }
        }

        private void TreeView_AfterCollapse(object sender, TreeViewEventArgs e)
        {
            // Rebuilt after every expand or collapse, including the Expand calls made while
            // restoring nodes.
            UpdateExpandedNodePaths();
        }

        private void TreeView_AfterExpand(object sender, TreeViewEventArgs e)
        {
            UpdateExpandedNodePaths();
        }

        private async Task EvaluateRecursivelyAsync(
            Func<Task<IEnumerable<EvaluationResult>>> getResults,
            TreeNodeCollection resultNodes,
            HashSet<string> expandedNodePaths,
            bool isRootNode)
        {
            EvaluationResultsTreeHelper.ClearAndAddEvaluationInProgressNode(resultNodes, this.images);

            var results = await getResults();

            // Removes the in-progress placeholder added above before the real result nodes are
            // added.
            resultNodes.Clear();
            var nodesToBeExpanded = new List<TreeNode>();

            foreach (var result in results)
            {
                var node = EvaluationResultsTreeHelper.MakeResultNode(result, this.images, isRootNode);
                resultNodes.Add(node);

                string nodePath = EvaluationResultsTreeHelper.GetNodePath(node);

                if (expandedNodePaths.Contains(nodePath))
                {
                    nodesToBeExpanded.Add(node);
                    // Each path is used at most once, so if two results give the same path only
                    // the first node is expanded.
                    expandedNodePaths.Remove(nodePath);
                }
            }

            // Children are evaluated only after all siblings are added. Each one is awaited in
            // turn, so deeper levels are restored depth first.
            foreach (var childNode in nodesToBeExpanded)
            {
                await EvaluateRecursivelyAsync(
                    () => this.evaluator.EvaluateChildrenAsync(
                        EvaluationResultsTreeHelper.GetResultFromNode(childNode).Expression,
                        this.cancellationTokenSource.Token),
                    childNode.Nodes,
                    expandedNodePaths,
                    isRootNode: false);

                childNode.Expand();
            }
        }

        private async Task PerformEvaluationTransaction(Func<Task> action)
        {
            if (this.evaluationInProgress)
            {
                await CancelEvaluationAsync();
            }

            // After cancellation, IsEvaluationInProgress can become false because of changing
            // the flag in finally block in this method.
            // Or IsEvaluationInProgress can be true because a new evaluation was started while
            // awaiting cancellation. In either case we continue, converging to a single "in progress"
            // state because due to various awaits we can not be sure that only one "transaction"
            // is being performed at the same time.

            this.evaluationInProgress = true;
            // Each transaction gets its own source, so a cancel affects only the evaluation that
            // is running now.
            this.cancellationTokenSource = new CancellationTokenSource();
            this.onStateChanged();

            try
            {
                await action();
            }
            finally
            {
                // Runs on success, cancellation and failure alike, which the polling in
                // CancelEvaluationAsync depends on.
                this.evaluationInProgress = false;
                Utilities.Dispose(ref cancellationTokenSource);

                this.onStateChanged();
            }
        }

        private readonly Action onStateChanged;

        private IExpressionEvaluator evaluator;
        private TreeView treeView;
        /// <summary>
        /// Volatile because it is read repeatedly in the polling loop and inside the evaluation
        /// lambda while other code changes it.
        /// </summary>
        private volatile bool evaluationInProgress;
        private CancellationTokenSource cancellationTokenSource;
        private EvaluationResultsTreeImages images;
        private HashSet<string> expandedNodePaths = new HashSet<string>();
    }
}
