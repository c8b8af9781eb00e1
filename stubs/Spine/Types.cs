// Stands in for the Spine runtime types the first-commit Spine interfaces only name (no behaviour).
namespace Spine
{
	public class Skeleton { }
	public class Skin { }
	public class Slot { }
	public class ExposedList<T> { }
	public class AtlasPage { }
	public class RegionAttachment { }
	public class MeshAttachment { }
	public class WeightedMeshAttachment { }
	public class BoundingBoxAttachment { }
}

namespace Spine.Unity
{
	public class SubmeshedMeshInstructions { }
	public class SubmeshedMesh { }
}
