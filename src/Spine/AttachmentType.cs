/*
 * Kinds of Spine attachment, matching the four AttachmentLoader factory methods.
 */
namespace Spine {
	public enum AttachmentType {
		region, boundingbox, mesh, weightedmesh
	}
}
