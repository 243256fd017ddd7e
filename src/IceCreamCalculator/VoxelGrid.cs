/*
 * Builds and addresses a regular 3D voxel grid stored in one flat array, shaped either as a box or
 * as the square block around an upright cylinder. Both shape constructors fill the array in Index
 * order. Each voxel gets a bounding box centred on the z axis with z starting at zero, a starting
 * temperature of -26 and full-size face areas. Index, GetXYZ and GetNeighborIndex convert between
 * flat indices and coordinates. Neighbour directions 0 to 5 follow the same x-, x+, y-, y+, z-, z+
 * order as each voxel's FaceAreas.
 */
using System;

namespace IceCreamCalculator
{
    public class VoxelGrid
    {
        public Voxel[] Voxels;
        public int xCnt, yCnt, zCnt;
        public double VoxelSizeX, VoxelSizeY, VoxelSizeZ;
        public double timeStamp;
        /// <summary>
        /// Only the cylinder constructor sets this false; the copy constructor carries the source's
        /// value over.
        /// </summary>
        public bool IsBox = true;

        /// <summary>
        /// Deep copy: each voxel is rebuilt through Voxel's copy constructor, which also copies
        /// FaceAreas element by element, so changing the copy's voxels leaves vg's untouched.
        /// </summary>
        public VoxelGrid(VoxelGrid vg)
        {
            this.timeStamp = vg.timeStamp;
            this.IsBox = vg.IsBox;
            this.xCnt = vg.xCnt;
            this.yCnt = vg.yCnt;
            this.zCnt = vg.zCnt;
            this.VoxelSizeX = vg.VoxelSizeX;
            this.VoxelSizeY = vg.VoxelSizeY;
            this.VoxelSizeZ = vg.VoxelSizeZ;
            this.Voxels = new Voxel[vg.Voxels.Length];
            for (int i = 0; i < Voxels.Length; i++)
            {
                Voxels[i] = new Voxel(vg.Voxels[i]);
            }
        }

        public VoxelGrid(int xCount, int yCount, int zCount, double worldSizeX, double worldSizeY, double worldSizeZ)
        {
            xCnt = xCount;
            yCnt = yCount;
            zCnt = zCount;
            // Each voxel edge is the world size divided by the count, for example 2.0 over 4 gives
            // 0.5.
            VoxelSizeX = worldSizeX / xCount;
            VoxelSizeY = worldSizeY / yCount;
            VoxelSizeZ = worldSizeZ / zCount;
            Voxels = new Voxel[xCount * yCount * zCount];

            for (int z = 0; z < zCnt; z++)
            {
                for (int y = 0; y < yCnt; y++)
                {
                    for (int x = 0; x < xCnt; x++)
                    {
                        var index = Index(x, y, z);

                        // Define the bounding box for this voxel
                        var boundingBox = GetVoxelBoundingBox(x, y, z);

                        Voxels[index] = new Voxel(index, -26, boundingBox)
                        {
                            VolumeFraction = 1.0, // Fully inside unless otherwise determined
                            FaceAreas = GetVoxelFaceAreas() // Areas for X, Y, Z faces
                        };
                    }
                }
            }
        }

        public VoxelGrid(int xCount, int yCount, int zCount, double cylinderRadius, double cylinderHeight)
        {
            IsBox = false;
            xCnt = xCount;
            yCnt = yCount;
            zCnt = zCount;
            // The x and y extent is the cylinder's diameter, so the grid is the square box around
            // it. Corner voxels whose centre lies beyond the radius get VolumeFraction 0.
            VoxelSizeX = 2 * cylinderRadius / xCount;
            VoxelSizeY = 2 * cylinderRadius / yCount;
            VoxelSizeZ = cylinderHeight / zCount;
            Voxels = new Voxel[xCount * yCount * zCount];

            for (int z = 0; z < zCnt; z++)
            {
                for (int y = 0; y < yCnt; y++)
                {
                    for (int x = 0; x < xCnt; x++)
                    {
                        var index = Index(x, y, z);

                        // Define the bounding box for this voxel
                        var boundingBox = GetVoxelBoundingBox(x, y, z);

                        Voxels[index] = new Voxel(index, -26, boundingBox);
                        Voxels[index].CalculateVolumeAndFaceAreas(cylinderRadius, VoxelSizeZ);
                        // Every voxel gets full rectangular face areas, whatever VolumeFraction
                        // came out of the call above.
                        Voxels[index].FaceAreas = GetVoxelFaceAreas(); // Areas for X, Y, Z faces

                    }
                }
            }

        }

        public int Index(int x, int y, int z)
        {
            // x varies fastest, then y, then z. With xCnt 4 and yCnt 3, (1,2,1) gives 1 + 4*(2 +
            // 3*1) = 21. There is no range check, so callers must keep each coordinate below its
            // count.
            return x + xCnt * (y + yCnt * z);
        }

        public int GetNeighborIndex(int x, int y, int z, int direction)
        {
            // Returns -1 for a neighbour beyond the grid edge or for an unknown direction, so
            // callers must test for it before indexing Voxels.
            switch (direction)
            {
                case 0: return x > 0 ? Index(x - 1, y, z) : -1; // X-
                case 1: return x < xCnt - 1 ? Index(x + 1, y, z) : -1; // X+
                case 2: return y > 0 ? Index(x, y - 1, z) : -1; // Y-
                case 3: return y < yCnt - 1 ? Index(x, y + 1, z) : -1; // Y+
                case 4: return z > 0 ? Index(x, y, z - 1) : -1; // Z-
                case 5: return z < zCnt - 1 ? Index(x, y, z + 1) : -1; // Z+
                default:     return -1;
            }
        }
        public int GetNeighborIndex(int idx, int direction)
        {
            (int x, int y, int z) = GetXYZ(idx);
            return GetNeighborIndex(x, y, z, direction);
        }

        internal Voxel GetVoxel(int x, int y, int z)
        {
            return Voxels[Index(x, y, z)];
        }

        public (int x, int y, int z) GetXYZ(int index)
        {
            // This inverts Index. For 21 with xCnt 4 and yCnt 3, z is 21/12 = 1, the remainder is
            // 9, y is 9/4 = 2 and x is 9%4 = 1.
            int z = index / (xCnt * yCnt);  
            int remaining = index % (xCnt * yCnt);
            int y = remaining / xCnt;   

            return (remaining % xCnt, y, z);
        }


        private (double minX, double minY, double minZ, double maxX, double maxY, double maxZ) GetVoxelBoundingBox(int x, int y, int z)
        {
            // x and y are shifted by half the grid width so the grid is centred on the origin.
            // With xCnt 4 and size 0.5, x = 0 spans -1 to -0.5. The product is already a double
            // before the /2, so odd counts halve exactly. z is not shifted and starts at 0.
            return (x * VoxelSizeX - VoxelSizeX * xCnt/2,  // Min X
                    y * VoxelSizeY - VoxelSizeY * yCnt/2,  // Min Y
                    z * VoxelSizeZ,                // Min Z
                    (x + 1) * VoxelSizeX - VoxelSizeX * xCnt / 2, // Max X
                    (y + 1) * VoxelSizeY - VoxelSizeY * yCnt / 2, // Max Y
                    (z + 1) * VoxelSizeZ);         // Max Z
        }

        private double[] GetVoxelFaceAreas()
        {
            return new double[]
            {
                VoxelSizeY * VoxelSizeZ, // X- face area
                VoxelSizeY * VoxelSizeZ, // X+ face area
                VoxelSizeX * VoxelSizeZ, // Y- face area
                VoxelSizeX * VoxelSizeZ, // Y+ face area
                VoxelSizeX * VoxelSizeY, // Z- face area
                VoxelSizeX * VoxelSizeY  // Z+ face area
            };
        }
    }
}
