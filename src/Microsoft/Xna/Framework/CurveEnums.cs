/*
 * Three enumerations of curve options, covering continuity, loop type and tangent kind, each
 * numbered from zero in declaration order.
 */
namespace Microsoft.Xna.Framework
{
    public enum CurveContinuity
    {
        Smooth,
        Step,
    }

    public enum CurveLoopType
    {
        Constant,
        Cycle,
        CycleOffset,
        Oscillate,
        Linear,
    }

    public enum CurveTangent
    {
        Flat,
        Linear,
        Smooth,
    }
}
