/*
 * String keys for images in the evaluation results tree: error, fields and properties by access
 * level, static members, and a result still being evaluated. Each value equals its constant's
 * name.
 */
namespace Veldevik.Scripter.Debugger.UI
{
    public static class EvaluationResultsTreeImageNames
    {
        public const string Error = "Error";
        public const string FieldPublic = "FieldPublic";
        public const string FieldPrivate = "FieldPrivate";
        public const string FieldProtected = "FieldProtected";
        public const string FieldInternal = "FieldInternal";
        public const string PropertyPublic = "PropertyPublic";
        public const string PropertyPrivate = "PropertyPrivate";
        public const string PropertyProtected = "PropertyProtected";
        public const string PropertyInternal = "PropertyInternal";
        public const string StaticMembers = "StaticMembers";
        public const string Evaluating = "Evaluating";
    }
}
