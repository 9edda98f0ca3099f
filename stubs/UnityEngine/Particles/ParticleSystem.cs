// Stand-in for Unity's ParticleSystem: holds whether it plays and its emission rate; no particles are made.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private MinMaxCurve rateOverTime = new MinMaxCurve(10f);

        public bool isPlaying { get; private set; }

        public EmissionModule emission { get { return new EmissionModule(this); } }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            isPlaying = false;
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxCurve rateOverTime
            {
                get { return system.rateOverTime; }
                set { system.rateOverTime = value; }
            }
        }

        /// <summary>
        /// Holds only a constant; Unity's MinMaxCurve also has curve and random-between modes,
        /// which this stub does not have.
        /// </summary>
        public struct MinMaxCurve
        {
            public float constant;

            public MinMaxCurve(float constant)
            {
                this.constant = constant;
            }

            public static implicit operator MinMaxCurve(float constant)
            {
                return new MinMaxCurve(constant);
            }
        }
    }
}
