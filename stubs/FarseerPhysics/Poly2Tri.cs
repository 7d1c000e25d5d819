// Stands in for the triangulation library types the Triangulatable fragment names.
// Nothing here triangulates: no caller of Triangulatable exists.

namespace Poly2Tri.Triangulation
{
	// A polygon vertex handed to triangulation.
	public class TriangulationPoint
	{
	}

	// The state of one triangulation run (Triangulatable.PrepareTriangulation).
	public abstract class TriangulationContext
	{
	}
}

namespace Poly2Tri.Triangulation.Delaunay
{
	// One triangle produced by triangulation.
	public class DelaunayTriangle
	{
	}
}
