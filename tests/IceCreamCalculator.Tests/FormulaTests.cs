/*
 * Checks that ExpressionSolver applies multiplication and division before addition: 2 + 12 − 2 =
 * 12.
 */
using IceCreamCalculator;
using Xunit;

public class FormulaTests
{
    [Fact]
    public void ExpressionSolverKeepsOperatorPrecedence()
    {
        string expr = "2 + 3 * 4 - 10 / 5";
        Assert.Equal(12.0, ExpressionSolver.Solve(ref expr), 6);
    }
}
