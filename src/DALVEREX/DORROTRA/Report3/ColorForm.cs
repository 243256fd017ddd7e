/*
 * Shows a full colour dialog that starts at the given colour. On OK it stores the choice through
 * ref and returns true; otherwise the colour is kept and false is returned.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DALVEREX.DORROTRA.Report3
{
    public static class ColorForm
    {
        public static bool SelectColor(ref Color color)
        {
            using (var d = new ColorDialog { Color = color, FullOpen = true })
            {
                if (d.ShowDialog() != DialogResult.OK)
                    return false;
                color = d.Color;
                return true;
            }
        }
    }
}
