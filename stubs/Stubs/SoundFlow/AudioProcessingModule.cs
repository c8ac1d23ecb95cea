// Stand-in for SoundFlow's WebRTC audio processing extension (SoundFlow.Extensions.WebRtc.Apm),
// not served (the served SoundFlow package has no such part): only the members WavConverter
// calls. It processes 10 ms frames of float samples in [-1,1]: a high-pass filter, a noise
// suppressor that follows the noise floor and lowers frames near it, and an adaptive digital
// gain towards a target level with a limiter.
namespace SoundFlow.Extensions.WebRtc.Apm
{
    public enum NoiseSuppressionLevel { High }

    public enum GainControlMode { AdaptiveDigital }

    public enum ApmError { NoError, BadDataLength }

    public class StreamConfig
    {
        public StreamConfig(int sampleRate, int numChannels)
        {
            SampleRate = sampleRate;
            NumChannels = numChannels;
        }

        public int SampleRate { get; }
        public int NumChannels { get; }
    }

    public class ApmConfig
    {
        internal bool NoiseSuppression;
        internal float NoiseMaxAttenuationDb;
        internal bool GainControl;
        internal float TargetLevelDbfs;
        internal float CompressionGainDb;
        internal bool Limiter;
        internal bool HighPassFilter;

        public void SetNoiseSuppression(bool enabled, NoiseSuppressionLevel level)
        {
            NoiseSuppression = enabled;
            NoiseMaxAttenuationDb = 18f; // High
        }

        public void SetGainController1(bool enabled, GainControlMode mode, int targetLevelDbfs, int compressionGainDb, bool enableLimiter)
        {
            GainControl = enabled;
            // The target is a level below full scale: 3 and -3 both mean -3 dBFS.
            TargetLevelDbfs = -Math.Abs(targetLevelDbfs);
            CompressionGainDb = compressionGainDb;
            Limiter = enableLimiter;
        }

        public void SetHighPassFilter(bool enabled) => HighPassFilter = enabled;
    }

    public class AudioProcessingModule : IDisposable
    {
        private const float HighPassHz = 80f;
        private ApmConfig config = new ApmConfig();
        private float[] hpPrevIn = [];
        private float[] hpPrevOut = [];
        private float noiseFloor = -1f;
        private float nsGain = 1f;
        private float agcGain = 1f;

        public void ApplyConfig(ApmConfig apmConfig) => config = apmConfig;

        public ApmError ProcessStream(float[][] src, StreamConfig inputConfig, StreamConfig outputConfig, float[][] dest)
        {
            int frame = inputConfig.SampleRate / 100;
            if (src == null || dest == null || inputConfig.SampleRate != outputConfig.SampleRate
                || src.Length != inputConfig.NumChannels || dest.Length != outputConfig.NumChannels
                || src.Length != dest.Length || src.Any(c => c.Length != frame) || dest.Any(c => c.Length != frame))
            {
                return ApmError.BadDataLength;
            }
            if (hpPrevIn.Length != src.Length)
            {
                hpPrevIn = new float[src.Length];
                hpPrevOut = new float[src.Length];
            }

            float rc = 1f / (2f * MathF.PI * HighPassHz);
            float alpha = rc / (rc + 1f / inputConfig.SampleRate);
            double energy = 0;
            for (int ch = 0; ch < src.Length; ch++)
            {
                for (int i = 0; i < frame; i++)
                {
                    float x = src[ch][i];
                    float y = x;
                    if (config.HighPassFilter)
                    {
                        y = alpha * (hpPrevOut[ch] + x - hpPrevIn[ch]);
                        hpPrevIn[ch] = x;
                        hpPrevOut[ch] = y;
                    }
                    dest[ch][i] = y;
                    energy += y * y;
                }
            }
            float rms = (float)Math.Sqrt(energy / (frame * src.Length)) + 1e-9f;

            // The noise floor drops at once to a quieter frame and otherwise rises slowly
            // (about 1.7 dB per second), so speech does not lift it.
            noiseFloor = noiseFloor < 0 || rms < noiseFloor ? rms : noiseFloor * 1.002f;
            bool speech = rms > noiseFloor * 2f;

            float startNs = nsGain;
            if (config.NoiseSuppression)
            {
                float minGain = MathF.Pow(10f, -config.NoiseMaxAttenuationDb / 20f);
                float snr = (rms * rms) / (noiseFloor * noiseFloor);
                nsGain = Math.Clamp(1f - 1f / snr, minGain, 1f);
            }

            float startAgc = agcGain;
            if (config.GainControl)
            {
                float peak = dest.Max(c => c.Max(MathF.Abs)) * nsGain + 1e-9f;
                float target = MathF.Pow(10f, config.TargetLevelDbfs / 20f);
                float maxGain = MathF.Pow(10f, config.CompressionGainDb / 20f);
                float wanted = speech ? Math.Clamp(target / peak, 1f, maxGain) : agcGain;
                // The gain falls at once for loud frames and rises by at most 0.5 dB per frame.
                agcGain = wanted < agcGain ? wanted : Math.Min(wanted, agcGain * 1.0593f);
            }

            for (int ch = 0; ch < dest.Length; ch++)
            {
                for (int i = 0; i < frame; i++)
                {
                    // Gains move linearly across the frame so a change does not click.
                    float t = (i + 1f) / frame;
                    float g = (startNs + (nsGain - startNs) * t) * (startAgc + (agcGain - startAgc) * t);
                    float y = dest[ch][i] * g;
                    dest[ch][i] = config.Limiter ? Math.Clamp(y, -1f, 1f) : y;
                }
            }
            return ApmError.NoError;
        }

        public void Dispose()
        {
        }
    }
}
