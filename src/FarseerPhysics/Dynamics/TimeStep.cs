namespace FarseerPhysics.Dynamics
{
    public struct TimeStep
    {
        public float dt; // time step
        public float dtRatio;
        /// <summary>
        /// Reciprocal of dt: a dt of 1/60 s gives an inv_dt of 60.
        /// </summary>
        public float inv_dt; // inverse time step
    }
}
