/*
 * Contracts for building Unity meshes from a Spine skeleton: one generates directly, one fills a
 * mesh from a single submesh's instructions, and one first produces instructions, then builds the
 * submeshed mesh from them.
 */
using System.Collections.Generic;
using UnityEngine;
using Spine;

namespace Spine.Unity {
	public interface ISimpleMeshGenerator {
		float Scale { set; }
		Mesh GenerateMesh (Skeleton skeleton);
		Mesh LastGeneratedMesh { get; }
	}

	public interface ISingleSubmeshGenerator {
		void FillMesh (SubmeshInstructions instructions, Mesh meshToFill);
	}

	public interface ISubmeshedMeshGenerator {
		SubmeshedMeshInstructions GenerateInstructions (Skeleton skeleton);
		SubmeshedMesh GenerateMesh (SubmeshedMeshInstructions wholeMeshInstruction);
		List<Slot> Separators { get; }
	}

	public struct SubmeshInstructions {
		public Skeleton skeleton;
		public int startSlot, endSlot;
		public Material material;
		public int triangleCount, vertexCount, firstVertexIndex;
	}
}
