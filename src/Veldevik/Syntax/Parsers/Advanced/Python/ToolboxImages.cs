/*
 * Declares two parsers that differ from their bases only in which Python semantic model they
 * create; both carry the same toolbox bitmap, located through an empty helper class.
 */
using System.Drawing;
using System.ComponentModel;
using Veldevik.Syntax.Parsers.Advanced.Python;
namespace Veldevik.Syntax.Parsers.Advanced.Python
{
    /// <summary>
    /// Has no members; the attributes below pass its type to locate the embedded bitmap.
    /// </summary>
    internal class ToolboxImageHelper
    {

    }
}

namespace Veldevik.Syntax.Parsers.Python
{
    [ToolboxBitmapAttribute(typeof(ToolboxImageHelper), "Images.PythonNETParser.Icon.bmp")]
    public class IronPythonParser : PythonNETParser
    {
        public IronPythonParser()
            : base()
        {
        }

         /// <summary>
         /// Replaces the PythonNET model this class would otherwise inherit with the IronPython
         /// one.
         /// </summary>
         protected override SemanticModel.IPythonSemanticModel CreateSemanticModel()
        {
            return new SemanticModel.IronPythonSemanticModel();
        }

    }

        [ToolboxBitmap(typeof(ToolboxImageHelper), "Images.PythonNETParser.Icon.bmp")]
    [ToolboxItem(true)]
    public class PythonNETParser : PythonParser
    {
        public PythonNETParser()
            : base()
        {
        }

         /// <summary>
         /// Supplies the PythonNET model through the factory override on PythonParser.
         /// </summary>
         protected override SemanticModel.IPythonSemanticModel CreateSemanticModel()
        {
            return new SemanticModel.PythonNETSemanticModel();
        }
    }
}
