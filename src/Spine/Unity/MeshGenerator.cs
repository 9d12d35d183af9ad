/*
 * Buffers handed to a mesh generator callback, with a vertex count and the generator itself.
 */
namespace Spine.Unity
{
	using UnityEngine;

	public delegate void MeshGeneratorDelegate(MeshGeneratorBuffers buffers);

	public struct MeshGeneratorBuffers
	{
		public int vertexCount;
		public Vector3[] vertexBuffer;
		public Vector2[] uvBuffer;
		public Color32[] colorBuffer;
		public MeshGenerator meshGenerator;
	}
}
