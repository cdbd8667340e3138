// TEMPORARY placeholder so the rest builds; replaced by the real classes (issue 9).
public class PlayerShooting7 : UnityEngine.MonoBehaviour { public static int ammo7; public static int clip; }
public class ObjectPool : UnityEngine.MonoBehaviour { public static ObjectPool GetPool(PooledObject p, int max){return null;} public PooledObject GetObject(){return null;} public void AddObject(PooledObject o){} }
public class MeshExploder { public class MeshExplosionPreparation { public UnityEngine.Mesh startMesh; public int totalFrontTriangles; public UnityEngine.Vector3[] triangleNormals; public UnityEngine.Vector3[] triangleCentroids; } }
