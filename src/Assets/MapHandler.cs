/*
 * Holds one integer grid for a map layer and sets the dirty flag on every write, which MapArea
 * watches to rebuild. Reads and writes outside width by height are ignored, with reads returning
 * 0, and GetMapData returns the live array rather than a copy.
 */
using UnityEngine;

namespace EdiTools
{

    public class MapHandler : MonoBehaviour
    {

        #region parent variables
        
        public bool dirty;
        public int width;
        public int height;

        #endregion
        #region instance variables

        int[,] mapData;

        #endregion
        #region state changes

        void Start()
        {

            mapData = new int[width, height];
            dirty = true;

        }

        /// <summary>
        /// Reallocates at the current width and height, zeroing every cell, so the size fields must
        /// be set first.
        /// </summary>
        public void Initialise()
        {

            mapData = new int[width, height];
            dirty = true;

        }

        #endregion
        #region functions

        public void ClearMap(int clearType)
        {

            mapData = new int[width, height];
            dirty = true;
            Debug.Log(name + " cleared");

        }

        public int[,] GetMapData()
        {

            return mapData;

        }

        public int GetTile(int x, int y)
        {

            if ( x >=0 && x < width && y >=0 && y < height) {

                return mapData[x, y];

            } else {

                return 0;

            }

        }

        public void UpdateTile(int x, int y, int tile)
        {

            if ( x >= 0 && x < width && y >= 0 && y < height) {

                mapData[x, y] = tile;
                dirty = true;

            }

        }

        #endregion

    }

}
