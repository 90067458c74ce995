/*
 * Draws one rectangular chunk of the terminal's background colours as a quad mesh, and rebuilds it
 * only when the terminal marks this chunk dirty. Initialise fixes which cells the chunk covers,
 * and each Update checks the chunk's flag in dirtyBackChunks. GenerateGeometry walks the cells:
 * the first pass builds vertices, triangles and UVs through AddTile, and later passes only refresh
 * UVs through UpdateTile. CompileMesh then uploads the result and clears the flag. Initialise and
 * terminalHandler must be set before the first Update.
 */
using System.Collections.Generic;
using Game;
using UnityEngine;

public class BackChunkHandler : MonoBehaviour
{
    /// <summary>
    /// Number of colour tiles in one row of the texture. Colour ids wrap modulo this, so with 16
    /// tiles a BackColour of 18 samples column 2.
    /// </summary>
    public int tilesAcrossTexture;
    [HideInInspector] public TerminalHandler terminalHandler;
    private readonly List<Vector3> newVertices = new List<Vector3>();
    private readonly List<int> newTriangles = new List<int>();
    /// <summary>
    /// False until the first CompileMesh. After that the vertex and triangle layout stays fixed and
    /// only UVs are rewritten.
    /// </summary>
    private bool hasCreatedGeometry = false;
    private int faceCount;
    private int uvCount;
    private int arraySize;

    private int fromX;
    private int fromY;
    private int scanFromX;
    private int scanFromY;
    private int scanToX;
    private int scanToY;

    private float textureUnitX;
    private Vector2[] newUvs;

    private Mesh mesh;
    /// <summary>
    /// Static, so every instance shares the one reference fetched by whichever instance regenerates
    /// first.
    /// </summary>
    private static ColouredChar[,] screen;

    private void Start()
    {
        textureUnitX = 1f / tilesAcrossTexture;
        mesh = GetComponent<MeshFilter>().mesh;
    }

    /// <summary>
    /// Derives the cell range from chunk indices: with a size of 10 by 5, chunk (2, 1) covers x
    /// 20..29 and y 5..9. Four UVs are allocated per cell, matching the four vertices AddTile
    /// makes.
    /// </summary>
    public void Initialise(int horizontalSize, int verticalSize, int fromX, int fromY)
    {
        arraySize = horizontalSize * verticalSize * 4;
        this.fromX = fromX;
        this.fromY = fromY;
        scanFromX = fromX * horizontalSize;
        scanFromY = fromY * verticalSize;
        scanToX = scanFromX + horizontalSize;
        scanToY = scanFromY + verticalSize;
        newUvs = new Vector2[arraySize];
    }

    private void Update()
    {
        if (terminalHandler.dirtyBackChunks[fromX, fromY])
            GenerateGeometry();
    }
    
    private void GenerateGeometry()
    {
        if (screen == null)
            screen = terminalHandler.GetScreen();

        System.Array.Clear(newUvs, 0, arraySize);

        uvCount = 0;
        // Both passes visit cells in the same x-outer, y-inner order, so UV entry k always lines
        // up with vertex k of the first build.
        for (int i = scanFromX; i < scanToX; i++)
        for (int j = scanFromY; j < scanToY; j++)
            if (hasCreatedGeometry)
                UpdateTile(screen[i, j].BackColour);
            else 
                AddTile(i, j, screen[i, j].BackColour);
        
        CompileMesh();
    }

    private void AddTile(int i, int j, int textureId)
    {
        Vector2 oneDimensionIndex = new Vector2(textureId % tilesAcrossTexture, 0);

        // Positions are absolute cell coordinates, half a unit wide and one tall. They are ordered
        // top-left, top-right, bottom-right, bottom-left, and the two triangles split the quad
        // along its top-left to bottom-right diagonal.
        newVertices.Add(new Vector3(i * 0.5f, j + 1, 0));
        newVertices.Add(new Vector3(i * 0.5f + 0.5f, j + 1, 0));
        newVertices.Add(new Vector3(i * 0.5f + 0.5f, j, 0));
        newVertices.Add(new Vector3(i * 0.5f, j, 0));

        int start = faceCount * 4;
        newTriangles.Add(start);
        newTriangles.Add(start + 1);
        newTriangles.Add(start + 2);
        newTriangles.Add(start);
        newTriangles.Add(start + 2);
        newTriangles.Add(start + 3);

        // Each colour samples its tile's full height, with u inset by TEXTURE_BLEED. With 16 tiles
        // across, colour 3 spans u 0.1876 to 0.2499.
        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + Constant.TEXTURE_BLEED,
            0.9999f);
        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + textureUnitX - Constant.TEXTURE_BLEED,
            0.9999f);
        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + textureUnitX - Constant.TEXTURE_BLEED,
            0.0001f);
        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + Constant.TEXTURE_BLEED, 
            0.0001f);

        faceCount++;
    }

    /// <summary>
    /// Writes only the next cell's four UVs, in the same corner order as AddTile, so the existing
    /// vertices keep their positions.
    /// </summary>
    private void UpdateTile(int textureId)
    {
        Vector2 oneDimensionIndex = new Vector2(textureId % tilesAcrossTexture, 0);

        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + Constant.TEXTURE_BLEED,
            0.9999f);
        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + textureUnitX - Constant.TEXTURE_BLEED,
            0.9999f);
        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + textureUnitX - Constant.TEXTURE_BLEED,
            0.0001f);
        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + Constant.TEXTURE_BLEED, 
            0.0001f);

        faceCount++;
    }

    private void CompileMesh()
    {
        if (!hasCreatedGeometry)
        {
            // Vertices and triangles are uploaded this one time, and the lists are emptied because
            // later passes never read them.
            mesh.Clear();

            mesh.vertices = newVertices.ToArray();
            mesh.triangles = newTriangles.ToArray();
            mesh.RecalculateNormals();
            
            newVertices.Clear();
            newTriangles.Clear();
            faceCount = 0;
            hasCreatedGeometry = true;
        }
        
        // Assigned on every pass. Its length equals the vertex count because arraySize allows four
        // entries per cell.
        mesh.uv = newUvs;

        // Clearing the flag stops Update from rebuilding until the terminal marks this chunk dirty
        // again.
        terminalHandler.dirtyBackChunks[fromX, fromY] = false;
    }
}
