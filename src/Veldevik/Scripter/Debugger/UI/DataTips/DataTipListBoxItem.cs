/*
 * Holds one list row for the data tip: the evaluation result it came from, its name and value
 * text, an image index and whether it can expand; ToString returns the name, which the base list's
 * plain drawing uses.
 */
using EvaluationResult = Veldevik.Scripter.Debugger.ExpressionEvaluation.EvaluationResult;

namespace Veldevik.Scripter.Debugger.UI.DataTips;

class DataTipListBoxItem
{
    public DataTipListBoxItem(EvaluationResult data, string name, string value, int imageIndex, bool hasChildren)
    {
        Data = data;
        Name = name;
        Value = value;
        ImageIndex = imageIndex;
        HasChildren = hasChildren;
    } /* DataTipListBoxItem */

    public EvaluationResult Data { get; private set; }
    public string Name { get; private set; }
    public string Value { get; private set; }
    public int ImageIndex { get; private set; }
    public bool HasChildren { get; private set; }

    /* Methods */

    public override string ToString()
    {
        return Name;
    }
} /* DataTipListBoxItem */
