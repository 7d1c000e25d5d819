/*
 * Lists four limit states, numbered from zero in declaration order.
 */
#region Using directives

using FarseerPhysics.Common;
using Microsoft.Xna.Framework;


#endregion

namespace FarseerPhysics.Dynamics.Joints
{
    public enum LimitState
    {
        Inactive,
        AtLower,
        AtUpper,
        Equal,
    }

}
