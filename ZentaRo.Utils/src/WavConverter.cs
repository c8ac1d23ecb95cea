/*
 * Static helpers for unsigned 8-bit PCM audio, in which byte 128 is silence. Each processing
 * method maps bytes to floats near [-1,1) with (b-128)/128, works on those floats, then maps them
 * back with v*128+128 clamped to 0..255. ProcessAudioWithWebRtc passes fixed 80-sample frames to a
 * WebRTC audio processing module. ProcessAudio instead runs its own chain in a fixed order: a
 * band-pass filter, FFT-based spectral subtraction, then gain with a soft limiter, all changing
 * one float array in place. ConvertPcmToWavDataUrl works on its own and wraps any PCM bytes in a
 * WAV header as a base64 data URL.
 */
using SkiaSharp;
using System;
using System.IO;
using System.Linq;
using System.Text;
using SoundFlow.Extensions.WebRtc.Apm;


namespace ZentaRo.Utils
{
    /// <summary>
    /// WAV转换器 - 用于将PCM数据转换为WAV格式
    /// </summary>
    public class WavConverter
    {
        /// <summary>
        /// 调整8位PCM音频数据的音量,按比例整体调整音量,不会改变波形的形状特征
        /// </summary>
        public static byte[] AdjustVolume8Bit(byte[] pcmData, float volumeFactor)
        {
            // The result is a new array of the same length and pcmData is left as it was; an empty
            // input gives an empty result.
            byte[] adjustedPcm = new byte[pcmData.Length];
            for (int i = 0; i < pcmData.Length; i++)
            {
                // 转换为带符号的浮动值，范围大概是 [-128, 127]
                int sample = (int)((pcmData[i] - 128) * volumeFactor + 128);

                // 限制在 0~255 之间
                if (sample > 255)
                {
                    // Example: byte 200 with factor 2 gives 72*2+128 = 272, which is cut to 255.
                    sample = 255;
                }
                else if (sample < 0)
                {
                    // Example: byte 20 with factor 2 gives -108*2+128 = -88, which is raised to 0.
                    sample = 0;
                }
                adjustedPcm[i] = (byte)sample;
            }
            return adjustedPcm;
        }



        /// <summary>
        /// 处理音频数据，应用降噪和增益效果
        /// </summary>
        /// <param name="inputBytes">输入的PCM音频数据</param>
        /// <param name="gainDb">增益值，单位为分贝</param>
        /// <returns>处理后的PCM音频数据</returns>
        public static byte[] ProcessAudioWithWebRtc(byte[] inputBytes, int gainDb = -3)
        {
            // Null or empty input returns an empty array instead of reaching the module.
            if (inputBytes == null || inputBytes.Length == 0)
            {
                return Array.Empty<byte>();
            }

            // The module is disposed when the method returns, so each call builds and configures a
            // new one and no processing state carries over between calls.
            using var apm = new AudioProcessingModule();

            // 1. 配置 APM
            var apmConfig = new ApmConfig();
            // 2. 配置噪音抑制

            apmConfig.SetNoiseSuppression(true, NoiseSuppressionLevel.High);
            // gainDb is passed as the third argument of the gain controller settings; the default
            // is -3 unless the caller gives another value.
            apmConfig.SetGainController1(true, GainControlMode.AdaptiveDigital, gainDb, 15, true);

            // 3. 开启高通滤波
            apmConfig.SetHighPassFilter(true);
            // 4. 应用配置
            apm.ApplyConfig(apmConfig);

            // 假设采样率还是 8000Hz，单声道
            const int sampleRate = 8000;

            //获取 WebRTC 要求的每次处理的帧大小（单位：采样数），即10ms对应的样本数量
            int samplesPerFrame = sampleRate / 100; // 8000/100 = 80

            // 创建发送流配置 (主音频流，从原始输入麦克风/远端音频中获取数据)
            var streamConfig = new StreamConfig(sampleRate, 1);
            // The input and reverse configs describe the same 8000 Hz mono format, and both are
            // passed to ProcessStream for every frame.
            var revStreamConfig = new StreamConfig(sampleRate, 1);

            // WebRTC APM 处理时用 [-1,1] 范围内的浮点数组
#pragma warning disable CS0618 // 类型或成员已过时
            float[][] nearEnd = new float[1][];
            // Only one channel array is allocated, matching the mono StreamConfig; each frame
            // overwrites all 80 entries, so the buffer is reused across frames.
            nearEnd[0] = new float[samplesPerFrame];

            // 创建输出数组
            float[][] nearEndOut = new float[1][];
            // The output buffer is reused too; each frame's samples are read back before the next
            // frame overwrites them.
            nearEndOut[0] = new float[samplesPerFrame];
#pragma warning restore CS0618 // 类型或成员已过时

            // 创建输出缓冲区
            byte[] outputBytes = new byte[inputBytes.Length];

            // 逐帧处理
            for (int i = 0; i <= inputBytes.Length - samplesPerFrame; i += samplesPerFrame)
            {
                // 把当前 80 个样本转换为 float[] 并填充到 nearEnd
                // 并把 byte 转成 -1~1 之间的 float
                for (int j = 0; j < samplesPerFrame; j++)
                {
                    // 8-bit -> [-128..127] -> float
                    nearEnd[0][j] = (inputBytes[i + j] - 128f) / 128f;
                }

                // 发送流处理 - 使用我们准备的输出缓冲区接收处理后的数据
                var apmError = apm.ProcessStream(nearEnd, streamConfig, revStreamConfig, nearEndOut);

                // When a frame fails, its original bytes are copied through unchanged and the loop
                // moves on, so one failed frame does not stop the rest.
                if (apmError != ApmError.NoError)
                {
                    // 发生错误则保留原始样本
                    Array.Copy(inputBytes, i, outputBytes, i, samplesPerFrame);
                    continue;
                }

                // 处理完成后，从输出数组中获取处理后的数据
                for (int j = 0; j < samplesPerFrame; j++)
                {
                    // This reverses the input mapping: 0.5 becomes 192, -1 becomes 0, and 1.0
                    // becomes 256, which the clamp below brings to 255.
                    int sample = (int)(nearEndOut[0][j] * 128 + 128);
                    // clamp [0..255]
                    if (sample > 255) sample = 255;
                    else if (sample < 0) sample = 0;

                    outputBytes[i + j] = (byte)sample;
                }
            }

            // 最后剩余不足 80 个样本的部分，复制原始数据，保证原样输出
            int remainder = inputBytes.Length % samplesPerFrame;
            // The loop covers only whole 80-sample frames. For 250 bytes it processes offsets 0,
            // 80 and 160, and the 10 bytes from 240 are copied here unchanged. Input shorter than
            // 80 bytes comes back fully unprocessed.
            if (remainder > 0)
            {
                int start = inputBytes.Length - remainder;
                Array.Copy(inputBytes, start, outputBytes, start, remainder);
            }

            return outputBytes;
        }



        /// <summary>
        /// 处理音频数据，应用降噪和增益效果
        /// </summary>
        /// <param name="inputBytes">输入的PCM音频数据</param>
        /// <param name="gainDb">增益值，单位为分贝</param>
        /// <returns>处理后的PCM音频数据</returns>
        public static byte[] ProcessAudio(byte[] inputBytes, float gainDb = 5)
        {
            // 将增益从dB转换为线性增益系数
            float gainFactor = (float)Math.Pow(10, gainDb / 20.0f);

            // 转换为float数组便于处理
            float[] samples = new float[inputBytes.Length];
            // An empty input passes through every stage and yields an empty array.
            for (int i = 0; i < inputBytes.Length; i++)
            {
                samples[i] = (inputBytes[i] - 128f) / 128f;
            }


            // 1. 频率滤波 - 通过带通滤波器提高语音清晰度
            ApplyBandpassFilter(samples, 8000f, 300f, 3400f);
            // 2. 高级频谱减法 - 去除背景噪音但保留语音内容
            ApplyAdvancedSpectralSubtraction(samples);

            // 3. 应用增益 - 提高音量
            for (int i = 0; i < samples.Length; i++)
            {
                // gainFactor is 10^(gainDb/20). The default 5 dB gives about 1.778, so a sample of
                // 0.5 becomes about 0.889 before limiting.
                float amplified = samples[i] * gainFactor;

                // 软限幅处理，防止爆音
                if (Math.Abs(amplified) > 0.8f)
                {
                    // 软限幅（减少削波失真）
                    amplified = Math.Sign(amplified) * (0.8f + 0.2f * (float)Math.Tanh((Math.Abs(amplified) - 0.8f) / 0.2f));
                }

                // Above 0.8 in magnitude, the excess is passed through tanh, so the output stays
                // at or below 1.0. For example, 0.889 becomes 0.8+0.2*tanh(0.445), about 0.884.
                samples[i] = amplified;
            }

            // 转回byte数组
            byte[] result = new byte[samples.Length];
            for (int i = 0; i < samples.Length; i++)
            {
                // A limited sample near 1.0 maps to about 256, so this clamp is still needed; -1.0
                // maps exactly to 0.
                int value = (int)(samples[i] * 128 + 128);
                if (value > 255) value = 255;
                if (value < 0) value = 0;
                result[i] = (byte)value;
            }

            return result;
        }

        /// <summary>
        /// 高级频谱减法，更有效地去除噪音
        /// </summary>
        /// <param name="samples">处理的音频样本</param>
        private static void ApplyAdvancedSpectralSubtraction(float[] samples)
        {
            // 估计噪声频谱
            int noiseFrames = 10;
            // Holds the averaged magnitude of bins 0..128 (FFT_SIZE/2+1 = 129 entries), which are
            // the only bins a real input needs.
            float[] noiseSpectrum = new float[FFT_SIZE / 2 + 1];

            // 使用前面几帧估计噪声频谱
            float[] real = new float[FFT_SIZE];
            float[] imag = new float[FFT_SIZE];

            // 确保有足够的样本用于噪声估计
            for (int i = 0; i < noiseFrames; i++)
            {
                int offset = i * (FFT_SIZE / 2);
                // The noise estimate treats the start of the buffer as noise. It uses up to 10
                // half-overlapping 256-sample frames, which needs 1408 samples. With fewer samples
                // the loop stops early, but each magnitude is still divided by 10, so the estimate
                // shrinks; below 256 samples it stays all zero.
                if (offset + FFT_SIZE > samples.Length) break;

                // 加窗
                for (int j = 0; j < FFT_SIZE; j++)
                {
                    real[j] = samples[offset + j] * GetHannWindow(j, FFT_SIZE);
                    imag[j] = 0;
                }

                // 简单FFT实现
                ComputeFFT(real, imag, false);

                // 更新噪声频谱估计
                for (int j = 0; j <= FFT_SIZE / 2; j++)
                {
                    float magnitude = (float)Math.Sqrt(real[j] * real[j] + imag[j] * imag[j]);
                    noiseSpectrum[j] += magnitude / noiseFrames;
                }
            }

            // 重叠相加频谱减法 (OLA)
            float[] outputBuffer = new float[samples.Length];
            // outputBuffer adds up the windowed inverse frames, and overlapBuffer adds up the
            // squared window weight at each position. Dividing one by the other later undoes the
            // effect of windowing both before and after the transform.
            float[] overlapBuffer = new float[samples.Length];

            // 帧移和窗口大小
            int frameShift = FFT_SIZE / 2;
            // Each bin loses twice its noise estimate but never falls below 3% of its own
            // magnitude. For example, magnitude 1.0 with noise 0.6 would drop to -0.2 and is
            // raised to 0.03.
            float overSubtractionFactor = 2.0f; // 过减因子
            float spectralFloor = 0.03f; // 频谱下限

            // 处理每一帧
            for (int i = 0; i <= samples.Length - FFT_SIZE; i += frameShift)
            {
                // 加窗
                for (int j = 0; j < FFT_SIZE; j++)
                {
                    real[j] = samples[i + j] * GetHannWindow(j, FFT_SIZE);
                    imag[j] = 0;
                }

                // FFT
                ComputeFFT(real, imag, false);

                // 频谱减法
                for (int j = 0; j <= FFT_SIZE / 2; j++)
                {
                    // 计算幅度和相位
                    float magnitude = (float)Math.Sqrt(real[j] * real[j] + imag[j] * imag[j]);
                    // The phase is kept; only the magnitude changes before the bin is rebuilt from
                    // polar form.
                    float phase = (float)Math.Atan2(imag[j], real[j]);

                    // 减去噪声频谱
                    float newMagnitude = magnitude - overSubtractionFactor * noiseSpectrum[j];

                    // 设置频谱下限，防止过度减弱信号
                    if (newMagnitude < spectralFloor * magnitude)
                    {
                        newMagnitude = spectralFloor * magnitude;
                    }

                    // 重建复数
                    real[j] = newMagnitude * (float)Math.Cos(phase);
                    imag[j] = newMagnitude * (float)Math.Sin(phase);

                    // 对称性恢复频率
                    if (j > 0 && j < FFT_SIZE / 2)
                    {
                        // Bins 1..127 are mirrored into 255..129 as complex conjugates. This gives
                        // a spectrum whose inverse is real, and the imaginary part is then
                        // ignored. Bins 0 and 128 have no mirror partner.
                        real[FFT_SIZE - j] = real[j];
                        imag[FFT_SIZE - j] = -imag[j];
                    }
                }

                // IFFT
                ComputeFFT(real, imag, true);

                // 重叠相加
                for (int j = 0; j < FFT_SIZE; j++)
                {
                    float window = GetHannWindow(j, FFT_SIZE);
                    outputBuffer[i + j] += real[j] * window;
                    overlapBuffer[i + j] += window * window;
                }
            }

            // 归一化重叠部分
            for (int i = 0; i < samples.Length; i++)
            {
                // Positions whose summed weight is 0.01 or less keep their band-passed values
                // instead of being divided by a near-zero number. These include index 0, where the
                // Hann weight is 0, and any tail after the last full frame.
                if (overlapBuffer[i] > 0.01f)
                {
                    samples[i] = outputBuffer[i] / overlapBuffer[i];
                }
            }
        }

        // 简易FFT实现
        private static void ComputeFFT(float[] real, float[] imag, bool invert)
        {
            int n = real.Length;
            // levels is log2(n), which is 8 for FFT_SIZE 256. The bit reversal and the butterflies
            // assume n is a power of two.
            int levels = (int)Math.Log(n, 2);

            // 位反转置换
            for (int i = 0; i < n; i++)
            {
                int j = 0;
                for (int k = 0; k < levels; k++)
                {
                    // Builds j as i with its lowest levels bits reversed; for n = 8, index 1 (001)
                    // pairs with 4 (100).
                    j |= (((i >> k) & 1) << (levels - 1 - k));
                }

                // Swapping only when j > i exchanges each pair once; a second swap at j < i would
                // undo the first.
                if (j > i)
                {
                    // 交换
                    float tempReal = real[i];
                    real[i] = real[j];
                    real[j] = tempReal;

                    float tempImag = imag[i];
                    imag[i] = imag[j];
                    imag[j] = tempImag;
                }
            }

            // 蝶形运算
            for (int size = 2; size <= n; size *= 2)
            {
                // The angle step is negative for the forward transform and positive for the
                // inverse; for size 4 it is -90 degrees forward.
                double angle = 2 * Math.PI / size * (invert ? 1 : -1);
                float wr = (float)Math.Cos(angle);
                float wi = (float)Math.Sin(angle);

                for (int i = 0; i < n; i += size)
                {
                    float curWr = 1.0f;
                    float curWi = 0.0f;

                    for (int j = 0; j < size / 2; j++)
                    {
                        int evenIndex = i + j;
                        int oddIndex = i + j + size / 2;

                        float tempReal = curWr * real[oddIndex] - curWi * imag[oddIndex];
                        float tempImag = curWr * imag[oddIndex] + curWi * real[oddIndex];

                        real[oddIndex] = real[evenIndex] - tempReal;
                        imag[oddIndex] = imag[evenIndex] - tempImag;

                        real[evenIndex] = real[evenIndex] + tempReal;
                        imag[evenIndex] = imag[evenIndex] + tempImag;

                        // 旋转因子
                        float nextWr = curWr * wr - curWi * wi;
                        // The twiddle factor is advanced by complex multiplication with (wr, wi)
                        // instead of calling Cos and Sin again for each j.
                        curWi = curWr * wi + curWi * wr;
                        curWr = nextWr;
                    }
                }
            }

            // 如果是反向FFT，需要除以N
            if (invert)
            {
                for (int i = 0; i < n; i++)
                {
                    // Dividing by n only on the inverse makes a forward then inverse pass return
                    // the original values.
                    real[i] /= n;
                    imag[i] /= n;
                }
            }
        }

        // 汉宁窗函数
        private static float GetHannWindow(int index, int size)
        {
            // The denominator is size - 1, so for size 256 the window is 0 at both index 0 and
            // index 255.
            return 0.5f * (1 - (float)Math.Cos(2 * Math.PI * index / (size - 1)));
        }

        /// <summary>
        /// Sets the frame length and the FFT length; ComputeFFT takes n from the array length and
        /// needs it to be a power of two.
        /// </summary>
        private const int FFT_SIZE = 256; // FFT点数

        // 带通滤波器实现 - 专注于语音频段
        private static void ApplyBandpassFilter(float[] samples, float sampleRate, float lowCut, float highCut)
        {
            // 计算系数
            float a1Low = (float)Math.Exp(-2.0 * Math.PI * lowCut / sampleRate);
            float a0Low = (1 + a1Low) / 2;
            // With ProcessAudio's values, a1Low = e^(-2π·300/8000), about 0.790. Because
            // a1HighComp equals -a0Low, the high-pass stage below computes a0Low·(x[n]-x[n-1]) +
            // a1Low·y[n-1].
            float a1HighComp = -(1 + a1Low) / 2;

            float a2High = (float)Math.Exp(-2.0 * Math.PI * highCut / sampleRate);
            // a2High = e^(-2π·3400/8000), about 0.069, so the low-pass stage (1-a2High)·x +
            // a2High·y[n-1] has unity gain at DC.
            float a0High = 1 - a2High;

            // 应用带通滤波
            float x1 = 0; // 高通滤波器的前一个样本
            float y1 = 0; // 低通滤波器的前一个样本
            // Filter state starts at zero on each call, so every buffer is filtered as if silence
            // came before it.
            float y2 = 0; // 最终输出的上一个样本

            for (int i = 0; i < samples.Length; i++)
            {
                float x0 = samples[i];

                // 应用高通滤波器
                float hp = a0Low * x0 + a1HighComp * x1 + a1Low * y1;
                x1 = x0;
                y1 = hp;

                // 应用低通滤波器
                float lp = a0High * hp + a2High * y2;
                y2 = lp;

                // 更新样本值
                samples[i] = lp;
            }
        }

        /// <summary>
        /// 将PCM数据转换为WAV格式的Data URL
        /// </summary>
        public static string ConvertPcmToWavDataUrl(byte[] pcmData, int sampleRate = 8000, short channels = 1, short bitsPerSample = 8)
        {
            // BinaryWriter writes ints and shorts little-endian, as WAV expects. The header is 44
            // bytes: 12 for RIFF and WAVE, 24 for the fmt chunk, and 8 for the data chunk header.
            // ChunkSize counts everything after its own field, hence 36 plus the data length.
            using (var wavStream = new MemoryStream())
            using (var writer = new BinaryWriter(wavStream))
            {
                // ChunkID "RIFF"
                writer.Write(Encoding.ASCII.GetBytes("RIFF"));
                // ChunkSize = 36 + PCM数据长度
                writer.Write(36 + pcmData.Length);
                // Format "WAVE"
                writer.Write(Encoding.ASCII.GetBytes("WAVE"));

                // Subchunk1ID "fmt "
                writer.Write(Encoding.ASCII.GetBytes("fmt "));
                // Subchunk1Size = 16
                writer.Write(16);
                // AudioFormat = 1 (PCM)
                writer.Write((short)1);
                // NumChannels
                writer.Write(channels);
                // SampleRate
                writer.Write(sampleRate);
                // ByteRate = SampleRate * NumChannels * BitsPerSample/8
                writer.Write(sampleRate * channels * bitsPerSample / 8);
                // BlockAlign = NumChannels * BitsPerSample/8
                writer.Write((short)(channels * bitsPerSample / 8));
                // BitsPerSample
                writer.Write(bitsPerSample);

                // Subchunk2ID "data"
                writer.Write(Encoding.ASCII.GetBytes("data"));
                // Subchunk2Size = PCM数据长度
                writer.Write(pcmData.Length);

                // 实际PCM数据
                writer.Write(pcmData);

                // Flushing before ToArray makes sure every written byte is in the stream.
                writer.Flush();

                // Example: 100 bytes of PCM make a 144-byte file, which becomes 192 base64
                // characters after the prefix.
                string base64 = Convert.ToBase64String(wavStream.ToArray());
                return "data:audio/wav;base64," + base64;
            }
        }
    }
}
