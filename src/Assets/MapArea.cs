/*
 * Builds scene objects from the map layers. On any frame where a layer's dirty flag is set, it
 * destroys everything it spawned and instantiates a prefab for each nonzero geometry, floor and
 * ceiling cell. Grid size comes from the geometry layer, and the other layers' data are indexed
 * within the same bounds, so they must be at least that large. Initialise re-reads the size after
 * the geometry layer changes it.
 */
using UnityEngine;

namespace EdiTools
{

    public class MapArea : MonoBehaviour
    {

        #region parent variables

        public int tilesAcrossMap;

        public MapHandler geometryMapHandler;
        public MapHandler floorMapHandler;
        public MapHandler ceilingMapHandler;
        public MapHandler textureMapHandler;

        /// <summary>
        /// Indexed directly by cell value. Value 0 is never spawned, so each array needs an entry
        /// for every nonzero value its layer can hold; geometry values up to 11 need 12 entries.
        /// </summary>
        public GameObject[] geometryPrefabs;
        public GameObject[] floorPrefabs;
        public GameObject[] ceilingPrefabs;

        #endregion
        #region instance variables

        int width;
        int height;
        /// <summary>
        /// Spawned objects per cell, kept so that ClearAll can destroy them before the next
        /// rebuild.
        /// </summary>
        GameObject[,] geometries;
        GameObject[,] floors;
        GameObject[,] ceilings;

        #endregion
        #region state changes

        void Start()
        {

            width = geometryMapHandler.width;
            height = geometryMapHandler.height;

            geometries = new GameObject[width, height];
            floors = new GameObject[width, height];
            ceilings = new GameObject[width, height];

        }

        public void Initialise()
        {

            width = geometryMapHandler.width;
            height = geometryMapHandler.height;

            geometries = new GameObject[width, height];
            floors = new GameObject[width, height];
            ceilings = new GameObject[width, height];

        }

        #endregion
        #region update

        void Update()
        {

            if (geometryMapHandler.dirty ||
                floorMapHandler.dirty ||
                ceilingMapHandler.dirty ||
                textureMapHandler.dirty) {

                GenerateGeometry();

            }
            
        }

        void ClearAll()
        {

            for (int x=0; x<width; x++) {

                for (int y=0; y<height; y++) {

                    if (geometries[x, y] != null) Destroy(geometries[x, y]);
                    if (floors[x, y] != null) Destroy(floors[x, y]);
                    if (ceilings[x, y] != null) Destroy(ceilings[x, y]);

                }

            }

        }

        /// <summary>
        /// Full rebuild: clears all previous objects, then places each prefab under this transform
        /// at its cell centre (x+0.5, 0, y+0.5), with map y becoming local z. Destroy removes the
        /// old objects at the end of the frame, so old and new objects exist together until then.
        /// </summary>
        void GenerateGeometry()
        {

            ClearAll();

            int[,] geometryMapData = geometryMapHandler.GetMapData();
            int[,] floorMapData = floorMapHandler.GetMapData();
            int[,] ceilingMapData = ceilingMapHandler.GetMapData();
            int[,] textureMapData = textureMapHandler.GetMapData();

            for (int x=0; x<width; x++) {

                for (int y=0; y<height; y++) {

                    if (geometryMapData[x, y] > 0) {

                        GameObject geometry = Instantiate(geometryPrefabs[geometryMapData[x, y]], transform);
                        geometry.transform.localPosition = new Vector3(x + 0.5f, 0, y + 0.5f);
                        geometries[x, y] = geometry;

                    }

                    if (floorMapData[x, y] > 0) {

                        GameObject floor = Instantiate(floorPrefabs[floorMapData[x, y]], transform);
                        floor.transform.localPosition = new Vector3(x + 0.5f, 0, y + 0.5f);
                        floors[x, y] = floor;

                    }

                    if (ceilingMapData[x, y] > 0) {

                        GameObject ceiling = Instantiate(ceilingPrefabs[ceilingMapData[x, y]], transform);
                        ceiling.transform.localPosition = new Vector3(x + 0.5f, 0, y + 0.5f);
                        ceilings[x, y] = ceiling;

                    }

                }
                
            }

        }

        #endregion

    }

}
