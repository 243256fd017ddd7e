/*
 * Paints two temperature cuts of a VoxelGrid side by side, scaled to fit the panel, coloring each
 * filled voxel by its temperature.
 */
namespace IceCreamCalculator
{
    public static class VoxelRenderer
    {
        // the temperatures of a voxel grid: a cut across at half height (left) and a cut upright through the middle (right)
        public class VoxelPanel : Panel
        {
            public int xSteps, ySteps, zSteps;
            public float worldX, worldY, worldZ;
            public VoxelGrid Grid;
            public TemperatureColorGradient TempColor = new TemperatureColorGradient();

            protected override void OnPaint(PaintEventArgs e)
            {
                base.OnPaint(e);
                if (Grid == null || worldX <= 0)
                    return;
                // One scale fits both cuts: 30 px of margins and gap across, 20 px down; e.g.
                // Width 230, worldX 1, Height 120 and a larger of worldY and worldZ of 1 give
                // min(100, 100) = 100 px per world unit.
                float s = Math.Min((Width - 30) / (2 * worldX), (Height - 20) / Math.Max(worldY, worldZ));
                DrawCut(e.Graphics, 10, 10, s, true);
                DrawCut(e.Graphics, 20 + worldX * s, 10, s, false);
            }

            void DrawCut(Graphics g, float left, float top, float scale, bool across)
            {
                int rows = across ? Grid.yCnt : Grid.zCnt;
                float w = worldX / Grid.xCnt * scale, h = (across ? worldY / Grid.yCnt : worldZ / Grid.zCnt) * scale;
                for (int x = 0; x < Grid.xCnt; x++)
                    for (int r = 0; r < rows; r++)
                    {
                        // The upright cut reads z from the top row down, so z = zCnt-1 is drawn at
                        // the top.
                        Voxel v = across ? Grid.GetVoxel(x, r, Grid.zCnt / 2) : Grid.GetVoxel(x, Grid.yCnt / 2, rows - 1 - r);
                        if (v.VolumeFraction <= 0)
                            continue;
                        // Cells are filled one pixel wider and taller than their spacing, so
                        // neighbouring cells overlap.
                        using (var b = new SolidBrush(TempColor.GetColorForTemperature(v.Temperature)))
                            g.FillRectangle(b, left + x * w, top + r * h, w + 1, h + 1);
                    }
            }
        }
    }
}
