// Stand-in for the MeshExploder asset (an asset-store mesh explosion effect): only its explosion
// preparation type, with the fields the game's MeshSimplifier reads and writes.
public class MeshExploder
{
	public class MeshExplosionPreparation
	{
		public UnityEngine.Mesh startMesh;
		public int totalFrontTriangles;
		public UnityEngine.Vector3[] triangleNormals;
		public UnityEngine.Vector3[] triangleCentroids;
	}
}
