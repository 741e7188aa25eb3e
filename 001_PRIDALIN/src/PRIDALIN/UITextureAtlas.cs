/*
 * On Start, merges the main textures of the listed mesh filters into one atlas and gives them one
 * shared material. Distinct textures are copied into readable form, packed, and each mesh's UVs
 * are remapped into its packed rectangle. Each object's local scale is baked into its mesh
 * vertices and the scale is reset to one. The temporary copies are then destroyed and the filter
 * list is dropped, so the work runs only once.
 */
using UnityEngine;

namespace PRIDALIN
{
public class UITextureAtlas : MonoBehaviour
{
  public MeshFilter[] ListOfMeshFiltersToUnite;
  public string Name = "AnotherUITextureAtlas";
  [Range(256, 1024)]
  public int MaxTextureSize = 1024;
  /// <summary>
  /// Divides by a reference of one on each axis, so the result equals the transform's localScale.
  /// </summary>
  Vector3 FindScaleFactor(Transform t)
  {
    Vector3 initialScaleReference = Vector3.one;
    Vector3 presentScale = t.localScale;
    return new Vector3(presentScale.x / initialScaleReference.x, presentScale.y / initialScaleReference.y, presentScale.z / initialScaleReference.z);
  }
  Vector3 Vector3Multiply(Vector3 v1, Vector3 v2)
  {
    return new Vector3(v1.x * v2.x, v1.y * v2.y, v1.z * v2.z);
  }
  Vector3 Vector3Divide(Vector3 v1, Vector3 v2)
  {
    return new Vector3(v1.x / v2.x, v1.y / v2.y, v1.z / v2.z);
  }
  void Start()
  {
    // Maps each mesh filter to the index of its texture; filters that share a texture share an
    // index. A filter listed twice makes Dictionary.Add throw.
    System.Collections.Generic.Dictionary<MeshFilter, int> meshURectDict = new System.Collections.Generic.Dictionary<MeshFilter, int>();
    System.Collections.Generic.List<Texture2D> textures = new System.Collections.Generic.List<Texture2D>();
    for (int i = 0; i < ListOfMeshFiltersToUnite.Length; i++)
    {
      Texture2D t = ((Texture2D)ListOfMeshFiltersToUnite[i].renderer.sharedMaterial.mainTexture);
      if (!textures.Contains(t))
      {
        textures.Add(t);
      }
      meshURectDict.Add(ListOfMeshFiltersToUnite[i], textures.IndexOf(t));
    }
    for (int i = 0; i < textures.Count; i++)
    {
      // Packing needs pixels it can read, so each source is replaced by a readable copy.
      textures[i] = DuplicateToReadable(textures[i]);
    }
    Texture2D unitedUVTexture = new Texture2D(MaxTextureSize, MaxTextureSize, TextureFormat.ARGB32, false);
    // Padding is 0, and rects[i] is the normalized UV rectangle of textures[i] in the atlas.
    Rect[] rects = unitedUVTexture.PackTextures(textures.ToArray(), 0, MaxTextureSize);
    // The second argument discards the CPU copy of the atlas, so it can no longer be read back.
    unitedUVTexture.Apply(false, true);
    Material mat = new Material(Shader.Find("Unlit/Transparent"));
    mat.name = Name;
    mat.mainTexture = unitedUVTexture;
    foreach (System.Collections.Generic.KeyValuePair<MeshFilter, int> item in meshURectDict)
    {
      MeshFilter mf = item.Key;
      Rect r = rects[item.Value];
      // Reading mf.mesh gives this filter its own mesh instance, so the UV and vertex edits do not
      // reach other users of the source mesh.
      Mesh _mesh = mf.mesh;
      Vector2[] newUVs = _mesh.uv;
      for (int i = 0; i < newUVs.Length; i++)
      {
        Vector2 theUV = newUVs[i];
        // Example: packed rect (0.5, 0, 0.25, 0.5) maps UV (1, 1) to (0.75, 0.5).
        theUV.x = theUV.x * r.width + r.x;
        theUV.y = theUV.y * r.height + r.y;
        newUVs[i] = theUV;
      }
      _mesh.uv = newUVs;
      mf.sharedMesh = _mesh;
      mf.renderer.material.mainTexture = null;
      mf.renderer.sharedMaterial = null;
      mf.renderer.sharedMaterial = mat;
      Transform parent = mf.transform.parent;
      // Detached, localScale equals the object's world scale, which is then baked into the
      // vertices.
      mf.transform.parent = null;
      Vector3 scaleFactor = FindScaleFactor(mf.transform);
      Vector3[] vertices = _mesh.vertices;
      for (int i = 0; i < vertices.Length; i++)
      {
        vertices[i] = Vector3Multiply(vertices[i], scaleFactor);
      }
      _mesh.vertices = vertices;
      mf.transform.localScale = Vector3.one;
      // Reattaching through the parent property keeps the world transform, so the world scale is
      // one and the old scale lives in the vertices.
      mf.transform.parent = parent;
    }
    // Only the readable copies are destroyed; the atlas still holds their pixels.
    for (int i = 0; i < textures.Count; i++)
    {
      GameObject.Destroy(textures[i]);
    }
    meshURectDict.Clear();
    textures.Clear();
    ListOfMeshFiltersToUnite = null;
    Resources.UnloadUnusedAssets();
    System.GC.Collect();
  }
  /// <summary>
  /// Blits the texture to a temporary render texture and reads it back into a new readable ARGB32
  /// texture, so this works even if the source is not readable.
  /// </summary>
  Texture2D DuplicateToReadable(Texture2D tex)
  {
    RenderTexture tmp = new RenderTexture(tex.width, tex.height, 24, RenderTextureFormat.ARGB32);
    Graphics.Blit(tex, tmp);
    RenderTexture.active = tmp;
    Texture2D theTexture = new Texture2D(tex.width, tex.height, TextureFormat.ARGB32, false);
    theTexture.ReadPixels(new Rect(0, 0, tex.width, tex.height), 0, 0);
    theTexture.Apply();
    GameObject.Destroy(tmp);
    RenderTexture.active = null;
    return theTexture;
  }
}
}
