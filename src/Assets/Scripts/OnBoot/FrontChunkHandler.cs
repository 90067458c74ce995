/*
 * Draws one rectangular chunk of the terminal's characters as a quad mesh. Each quad's glyph comes
 * from the character's code page 437 byte, and its texture row comes from FrontColour. The flow
 * mirrors BackChunkHandler: Initialise fixes the cell range, and Update regenerates only when
 * dirtyFrontChunks marks this chunk. The first pass builds geometry through AddTile, later passes
 * refresh UVs through UpdateTile, and CompileMesh uploads the result and clears the flag.
 * GetAsciiValue is public and static, and depends on the encoding that the static constructor sets
 * up once.
 */
using System.Collections.Generic;
using System.Text;
using Game;
using UnityEngine;

public class FrontChunkHandler : MonoBehaviour
{
    public int tilesAcrossTexture;
    /// <summary>
    /// Each palette uses two rows, one for codes up to 127 and one for codes above. Rows reach
    /// palette * 2 + 1, so this value has to exceed that for every palette in use.
    /// </summary>
    public int tilesUpTexture; // Tiles up texture full space
    [HideInInspector] public TerminalHandler terminalHandler;
    private readonly List<Vector3> newVertices = new List<Vector3>();
    private readonly List<int> newTriangles = new List<int>();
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
    private float textureUnitY;
    private Vector2[] newUvs;

    private Mesh mesh;
    private static Encoding asciiEncoding;
    /// <summary>
    /// Static, so all instances share it; it is fetched once by whichever instance regenerates
    /// first and is separate from BackChunkHandler's copy.
    /// </summary>
    private static ColouredChar[,] screen;

    /// <summary>
    /// Runs once, before the class is first used. The provider must be registered before
    /// GetEncoding for code page 437 to resolve.
    /// </summary>
    static FrontChunkHandler()
    {
        Encoding.RegisterProvider(CodePagesEncodingProvider.Instance); // code page 437 is not built into .NET
        asciiEncoding = Encoding.GetEncoding(437);
    }

    private void Start()
    {
        textureUnitX = 1f / tilesAcrossTexture;
        textureUnitY = 1f / tilesUpTexture;
        mesh = GetComponent<MeshFilter>().mesh;
    }

    /// <summary>
    /// Uses the same range arithmetic as BackChunkHandler: with a size of 10 by 5, chunk (2, 1)
    /// covers x 20..29 and y 5..9.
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
        if (terminalHandler.dirtyFrontChunks[fromX, fromY])
            GenerateGeometry();
    }

    /// <summary>
    /// Maps a character to its glyph index. Two characters get fixed indices, 168 and 255. Any
    /// other character is encoded with code page 437, which uses one byte per character, so the
    /// first byte is the index.
    /// </summary>
    public static int GetAsciiValue(char character)
    {
        if (character == '\u03C9') return 168;
        if (character == '©') return 255;
        return asciiEncoding.GetBytes(character.ToString())[0];
    }

    private void GenerateGeometry()
    {
        if (screen == null)
            screen = terminalHandler.GetScreen();

        System.Array.Clear(newUvs, 0, arraySize);

        uvCount = 0;
        // Both passes visit cells in the same x-outer, y-inner order, so UV entry k always belongs
        // to vertex k of the first build.
        for (int i = scanFromX; i < scanToX; i++)
        for (int j = scanFromY; j < scanToY; j++)
            if (hasCreatedGeometry)
                UpdateTile(GetAsciiValue(screen[i, j].Character), screen[i, j].FrontColour);
            else 
                AddTile(i, j, GetAsciiValue(screen[i, j].Character), screen[i, j].FrontColour);
        
        CompileMesh();
    }

    /// <summary>
    /// Builds one cell from textureId, the glyph byte, and palette, the FrontColour. With 128 tiles
    /// across, 'A' (65) lands in column 65 of row palette * 2, while byte 200 lands in column 72 of
    /// row palette * 2 + 1.
    /// </summary>
    private void AddTile(int i, int j, int textureId, short palette)
    {
        // Interpret a two-directional array index into one-directional index
        Vector2 oneDimensionIndex;
        
        // Interprets tall characters, so twice the height
        if (textureId > 127)
            oneDimensionIndex = new Vector2(textureId % tilesAcrossTexture, palette * 2 + 1);
        else
            oneDimensionIndex = new Vector2(textureId % tilesAcrossTexture, palette * 2);
        
        // Add quad have bottom left face at specified i and j
        // I recommend drawing this out to see where it's going
        // You'll see as i and j increase, the quads being drawn shift to the right
        newVertices.Add(new Vector3(i * 0.5f, j + 1, 0));
        newVertices.Add(new Vector3(i * 0.5f + 0.5f, j + 1, 0));
        newVertices.Add(new Vector3(i * 0.5f + 0.5f, j, 0));
        newVertices.Add(new Vector3(i * 0.5f, j, 0));

        // Each earlier face used four vertices, so this quad starts at index faceCount * 4. Its
        // two triangles split it along the top-left to bottom-right diagonal.
        int start = faceCount * 4;
        newTriangles.Add(start);
        newTriangles.Add(start + 1);
        newTriangles.Add(start + 2);
        newTriangles.Add(start);
        newTriangles.Add(start + 2);
        newTriangles.Add(start + 3);

        // Top vertices take the top edge of the tile row and bottom vertices its bottom edge, each
        // inset by TEXTURE_BLEED. With 4 rows up, row 2 spans v 0.5001 to 0.7499.
        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + Constant.TEXTURE_BLEED,
            textureUnitY * oneDimensionIndex.y + textureUnitY - Constant.TEXTURE_BLEED);
        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + textureUnitX - Constant.TEXTURE_BLEED,
            textureUnitY * oneDimensionIndex.y + textureUnitY - Constant.TEXTURE_BLEED);
        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + textureUnitX - Constant.TEXTURE_BLEED,
            textureUnitY * oneDimensionIndex.y + Constant.TEXTURE_BLEED);
        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + Constant.TEXTURE_BLEED, 
            textureUnitY * oneDimensionIndex.y + Constant.TEXTURE_BLEED);

        faceCount++;
    }

    /// <summary>
    /// Makes the same tile choice as AddTile but writes only the next four UVs, so vertex positions
    /// from the first build stay untouched.
    /// </summary>
    private void UpdateTile(int textureId, short palette)
    {
        // Interpret a two-directional array index into one-directional index
        Vector2 oneDimensionIndex;
        
        // Interprets tall characters, so twice the height
        if (textureId > 127)
            oneDimensionIndex = new Vector2(textureId % tilesAcrossTexture, palette * 2 + 1);
        else
            oneDimensionIndex = new Vector2(textureId % tilesAcrossTexture, palette * 2);
        
        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + Constant.TEXTURE_BLEED,
            textureUnitY * oneDimensionIndex.y + textureUnitY - Constant.TEXTURE_BLEED);
        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + textureUnitX - Constant.TEXTURE_BLEED,
            textureUnitY * oneDimensionIndex.y + textureUnitY - Constant.TEXTURE_BLEED);
        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + textureUnitX - Constant.TEXTURE_BLEED,
            textureUnitY * oneDimensionIndex.y + Constant.TEXTURE_BLEED);
        newUvs[uvCount++] = new Vector2(textureUnitX * oneDimensionIndex.x + Constant.TEXTURE_BLEED, 
            textureUnitY * oneDimensionIndex.y + Constant.TEXTURE_BLEED);

        faceCount++;
    }

    private void CompileMesh()
    {
        if (!hasCreatedGeometry)
        {
            // Geometry is uploaded only on the first pass, and the lists are emptied afterwards
            // because UpdateTile never reads them.
            mesh.Clear();

            mesh.vertices = newVertices.ToArray();
            mesh.triangles = newTriangles.ToArray();
            mesh.RecalculateNormals();
            
            newVertices.Clear();
            newTriangles.Clear();
            faceCount = 0;
            hasCreatedGeometry = true;
        }
        
        // Reassigned on every pass so new glyphs show. Its length matches the vertex count because
        // arraySize allows four entries per cell.
        mesh.uv = newUvs;

        // Clearing the flag stops Update from regenerating until the terminal marks this chunk
        // dirty again.
        terminalHandler.dirtyFrontChunks[fromX, fromY] = false;
    }
}
