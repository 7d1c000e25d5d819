/*
 * The three modes a Triangulatable reports through its TriangulationMode property.
 */
namespace Poly2Tri.Triangulation
{
    public enum TriangulationMode
    {
        Unconstrained,
        Constrained,
        Polygon,
    }
}
